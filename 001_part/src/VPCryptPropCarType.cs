using tellalix;

/// <summary>
/// Prop keys of a player car as the tuning card list reads them.
/// </summary>
public enum VPCryptPropCarType : short
{
	/// <summary>
	/// The car's level.
	/// </summary>
	PROP_CAR_TYPE_MINIG_NOW_SILL_NO1 = prop.car_lv,
	/// <summary>
	/// The level the car can reach now.
	/// </summary>
	PROP_CAR_TYPE_MINIG_MAX_SILL_NO1 = prop.car_max_lv,
}
