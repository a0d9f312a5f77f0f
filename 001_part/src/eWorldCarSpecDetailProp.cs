using tellalix.protocol;

/// <summary>
/// Track traits of a car (game_car_info): TR urban, F highway, R mountain, FF four-wheel.
/// </summary>
public enum eWorldCarSpecDetailProp : short
{
	TR = game_car_info.info.only_urban,
	F = game_car_info.info.only_highway,
	R = game_car_info.info.only_mountain,
	FF = game_car_info.info.four_wheel,
}
