using tellalix.protocol;

/// <summary>
/// Prop keys of a car level limit step (game_car_level_limit_info).
/// </summary>
public enum GameCarLevelLimitInfoParamIndex : short
{
	JYUNI = game_car_level_limit_info.info.level_limit,
}
