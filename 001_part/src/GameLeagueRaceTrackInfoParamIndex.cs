using tellalix;

/// <summary>
/// Prop keys of a league race's track (game_league_race_track_info).
/// </summary>
public enum GameLeagueRaceTrackInfoParamIndex : short
{
	TRACK_NO = prop.track_no,
	TRACK_PIECE_NO = prop.track_uniq_no,
	LAP_COUNT = prop.lap,
	WEATHER = prop.weather,
	OBSTACLE = prop.hurdle,
	ISREVERSE_TRACK = prop.direction,
}
