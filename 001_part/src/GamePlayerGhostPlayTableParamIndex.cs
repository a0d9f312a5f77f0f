using tellalix;

/// <summary>
/// Prop and text keys of a ghost run (player_ghost_play_table_info).
/// </summary>
public enum GamePlayerGhostPlayTableParamIndex : short
{
	CAR_NO = prop.car_no,
	DRIVER_NO = prop.driver_no,
	GHOST_POSITION = prop.position_no,
	USER_NAME = prop.nickname,
}
