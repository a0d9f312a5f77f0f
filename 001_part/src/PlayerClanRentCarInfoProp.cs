using tellalix;

/// <summary>
/// Prop keys of a clan rent car (player_clan_rent_car_info).
/// </summary>
public static class PlayerClanRentCarInfoProp
{
	public const short LEVEL = prop.car_lv;
}
