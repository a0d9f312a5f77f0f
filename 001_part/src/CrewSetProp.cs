using tellalix;

/// <summary>
/// Prop keys of the crew team (player_crew_set_info) sent to the other player of a bluetooth race.
/// </summary>
public static class CrewSetProp
{
	public const short TEAM_CARD_NO = prop.driver_no;
	public const short TEAM_CARD_LEVEL = prop.driver_lv;
}
