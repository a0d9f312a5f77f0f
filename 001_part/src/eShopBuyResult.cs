/// <summary>
/// Buy status of a shop purchase answer. 1 and 2 are paid purchases; the limited shop reads the same values.
/// </summary>
public enum eShopBuyResult
{
	/// <summary>
	/// The receipt was not taken (no purchase recorded).
	/// </summary>
	eSBR_SUCCESS_BUY = 0,
	eSBR_FAIL_ALREADY_BUY = 3,
	/// <summary>
	/// This and every higher status is a refusal.
	/// </summary>
	eSBR_COMPLETE_PRODUCT = 4,
	eSBR_FAIL_BUYDIA_IS_NOT_ENOUGH = 5,
}
