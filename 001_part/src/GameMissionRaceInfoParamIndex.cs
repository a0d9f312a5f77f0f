using tellalix;

/// <summary>
/// Prop keys of a race's settings (GameMissionRaceInfo).
/// </summary>
public enum GameMissionRaceInfoParamIndex : short
{
	TRACK_NO = prop.track_no,
	LAP_COUNT = prop.lap,
	WEATHER = prop.weather,
	OBSTACLE = prop.hurdle,
	ISREVERSE_TRACK = prop.direction,
	RACE_MODE_NO = prop.mode_no,
}
