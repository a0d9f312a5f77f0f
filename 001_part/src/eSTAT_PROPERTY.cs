using tellalix;

/// <summary>
/// Prop keys of a car's level and of its level stats (game_car_level_stat_info) as the tuning screen reads them.
/// </summary>
public enum eSTAT_PROPERTY : short
{
	EXP = prop.car_exp,
	LEVEL = prop.car_lv,
	MAX_LEVEL = prop.car_max_lv,
	/// <summary>
	/// Cornering (grip) at low, middle and high speed.
	/// </summary>
	FRONTAERO_AIR_RESISTANCE = prop.grip1,
	HALF_FRONTAERO_AIR_RESISTANCE = prop.grip2,
	REAR_FRONTAERO_AIR_RESISTANCE = prop.grip3,
	/// <summary>
	/// Acceleration at low, middle and high speed.
	/// </summary>
	FRONTAERO_DOWNFORCE = prop.accel1,
	HALF_FRONTAERO_DOWNFORCE = prop.accel2,
	REAR_FRONTAERO_DOWNFORCE = prop.accel3,
	MAX_SPEED_KMPS = prop.speed3,
	AERODINAMICS = prop.nitro,
}
