using tellalix;

/// <summary>
/// Money keys the clan key chest can give besides cards and tickets (ClanManager.RequestPlayerBadgeGacha).
/// </summary>
public enum ITEM_NO
{
	/// <summary>
	/// Gacha points, shown as coupons.
	/// </summary>
	COUPON = prop.gacha_point,
	COUPON3 = prop.coin,
}
