using tellalix;

/// <summary>
/// Prop keys of a player car and of the game configuration as the compound screen reads them.
/// </summary>
public enum PropType : short
{
	CAR_PT_LEVEL = prop.car_lv,
	/// <summary>
	/// Compound cost by the base card's grade.
	/// </summary>
	AP_COMPOUND_P1_COST = prop.compound_cost1,
	AP_COMPOUND_P2_COST = prop.compound_cost2,
	AP_COMPOUND_P3_COST = prop.compound_cost3,
	AP_COMPOUND_P4_COST = prop.compound_cost4,
	AP_COMPOUND_P5_COST = prop.compound_cost5,
}
