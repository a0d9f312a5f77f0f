using tellalix;

/// <summary>
/// Prop keys of a ghost record (player_ghost_play_table_info).
/// </summary>
public static class PlayerGhostPlayInfoProp
{
	public const short STEP_NO = prop.index;
	public const short RECORD_TIME = prop.race_time;
	public const short CAR_LEVEL = prop.car_lv;
	public const short CREW_LEVEL = prop.crew_lv;
}
