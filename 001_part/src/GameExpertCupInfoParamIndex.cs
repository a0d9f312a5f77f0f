using tellalix;

/// <summary>
/// Prop keys of a race's settings (GameExpertCupInfo).
/// </summary>
public enum GameExpertCupInfoParamIndex : short
{
	TRACK_NO = prop.track_no,
	LAP_COUNT = prop.lap,
	WEATHER = prop.weather,
	OBSTACLE = prop.hurdle,
	ISREVERSE_TRACK = prop.direction,
}
