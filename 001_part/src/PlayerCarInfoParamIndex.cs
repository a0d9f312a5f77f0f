using tellalix;

/// <summary>
/// Prop keys of a player's car (player_car_info).
/// </summary>
public enum PlayerCarInfoParamIndex : short
{
	CAR_LEVEL = prop.car_lv,
}
