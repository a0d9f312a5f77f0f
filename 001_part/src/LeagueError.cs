using Common;

/// <summary>
/// Results of the league race start.
/// </summary>
public enum LeagueError
{
	COMPLETE_OR_SUCCESS = Def.SERVER_RESULT_SUCCESS,
	/// <summary>
	/// The league season is over.
	/// </summary>
	LEAGUE_END = 23402,
}
