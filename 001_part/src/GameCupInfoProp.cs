using tellalix;

/// <summary>
/// Prop keys of a cup (game_cup_info, game_expert_cup_info).
/// </summary>
public static class GameCupInfoProp
{
	public const short LEVEL = prop.recommend_level;
}
