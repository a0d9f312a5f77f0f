/// <summary>
/// Prop keys of a player's car (player_car_info).
/// </summary>
public enum ePlayerCarSpecModelProp : short
{
	LEVEL = tellalix.protocol.player_car_info.info.level_decimal,
}
