using tellalix;

/// <summary>
/// Prop keys of one start slot of a stage or mission race (game_race_position_info).
/// </summary>
public enum GameRacePositionInfoParamIndex : short
{
	CAR_NO = prop.car_no,
	DRIVER_NO = prop.driver_no,
	MECHANIC_NO = prop.mechanic_no,
	LEVEL_PER = prop.car_lv_pct,
}
