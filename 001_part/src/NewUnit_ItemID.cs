using tellalix;

/// <summary>
/// The exp cards (tuning material that is no car).
/// </summary>
public enum NewUnit_ItemID : short
{
	ItemID_Drive_Proficiency_None = prop.expcard100,
	ItemID_Speed_Proficiency_None = prop.expcard500,
	ItemID_Control_Proficiency_None = prop.expcard1000,
	ItemID_Grip_Proficiency_None = prop.expcard5000,
	ItemID_Ultimate_Proficiency_None = prop.expcard10000,
}
