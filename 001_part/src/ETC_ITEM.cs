using tellalix;

/// <summary>
/// Item numbers of rewards that are not car cards. The EXP cards follow the car-card class rule: the thousands
/// digit is the class (EXP_CLASS4 is card 4998, the 10,000 EXP card).
/// </summary>
public enum ETC_ITEM
{
	STAR = prop.trophy,
	COIN = prop.coin,
	COUPON = prop.gacha_point,
	CLOVER = prop.clover,
	GASOLINE = prop.gasoline_tank,
	EXP_CLASS1 = prop.expcard500,
	EXP_CLASS2 = prop.expcard1000,
	EXP_CLASS3 = prop.expcard5000,
	EXP_CLASS4 = prop.expcard10000,
}
