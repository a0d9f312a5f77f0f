using tellalix;

/// <summary>
/// Prop and text keys of an opponent on the grid (GameExpertCupPositionCarInfo). The player id is UNIQ_NO_1 (high) and
/// UNIQ_NO_2 (low).
/// </summary>
public enum GameExpertCupPositionCarInfoParamIndex : short
{
	CAR_NO = prop.car_no,
	CAR_LEVEL = prop.car_lv,
	DRIVER_NO = prop.driver_no,
	MECHANIC_NO = prop.mechanic_no,
	UNIQ_NO_1 = prop.player_no_high,
	UNIQ_NO_2 = prop.player_no_low,
	USER_NAME = prop.nickname,
}
