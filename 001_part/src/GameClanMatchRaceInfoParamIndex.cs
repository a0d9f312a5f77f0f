using tellalix;

/// <summary>
/// Prop keys of a clan match race's settings (game_clan_match_race_info).
/// </summary>
public enum GameClanMatchRaceInfoParamIndex : short
{
	TRACK_NO = prop.track_no,
	TRACK_NO_NEW = prop.track_uniq_no,
	LAP_COUNT = prop.lap,
	WEATHER = prop.weather,
	OBSTACLE = prop.hurdle,
	ISREVERSE_TRACK = prop.direction,
}
