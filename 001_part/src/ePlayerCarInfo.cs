using tellalix;

/// <summary>
/// Prop keys of a player car (player_car_info).
/// </summary>
public enum ePlayerCarInfo : short
{
	PLAYER_CAR_INFO_LEVEL = prop.car_lv,
	PLAYER_CAR_INFO_MAX_GASOLINE = prop.car_max_gasoline,
	PLAYER_CAR_INFO_CUR_GASOLINE = prop.car_gasoline,
}
