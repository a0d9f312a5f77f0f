using tellalix;

/// <summary>
/// Prop keys of the player's crew set (player_crew_set_info): the crew that drives with the car.
/// </summary>
public enum PlayerCrewSetInfoIndex : short
{
	EQUIP_1_SKILL_ID = prop.driver_no,
	EQUIP_2_SKILL_ID = prop.mechanic_no,
}
