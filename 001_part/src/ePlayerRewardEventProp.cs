using tellalix;

/// <summary>
/// Text keys of the reward event requests.
/// </summary>
public enum ePlayerRewardEventProp : short
{
	COUPON_CODE = prop.coupon_code,
}
