using tellalix;

/// <summary>
/// Prop keys of the engineer crew's level stats, in 1/10000.
/// </summary>
public enum VPCryptPropEngineerDataType : short
{
	/// <summary>
	/// Share added to a card's sell price.
	/// </summary>
	PROP_CREW_LEVEL_STAT_INFO_SELL_SELLING_PRICE_BONUS = prop.card_sale_bonus,
}
