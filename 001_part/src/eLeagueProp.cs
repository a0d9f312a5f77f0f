using tellalix;

/// <summary>
/// Prop keys of the league info (LeagueManager.leagueInfo).
/// </summary>
public enum eLeagueProp : short
{
	LEAGUE_SEASON_NO = prop.season_no,
}
