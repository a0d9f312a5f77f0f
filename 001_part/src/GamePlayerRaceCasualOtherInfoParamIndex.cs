using tellalix;

/// <summary>
/// Prop and text keys of the quick-race rival (player_race_casual_other_info).
/// </summary>
public enum GamePlayerRaceCasualOtherInfoParamIndex : short
{
	CAR_NO = prop.car_no,
	CAR_LEVEL = prop.car_lv,
	DRIVER_NO = prop.driver_no,
	MECHANIC_NO = prop.mechanic_no,
	USER_NAME = prop.nickname,
	COUNTRY_CODE = prop.country_code,
}
