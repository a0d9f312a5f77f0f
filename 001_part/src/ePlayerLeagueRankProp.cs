using tellalix;

/// <summary>
/// Prop keys of a row of the league rank table (player_league_rank_info). The player number is split in two
/// halves: PLAYER_NO_0 is the high half, PLAYER_NO_1 the low half.
/// </summary>
public enum ePlayerLeagueRankProp : short
{
	PLAYER_NO_0 = prop.player_no_high,
	PLAYER_NO_1 = prop.player_no_low,
	PLAYER_POINT = prop.league_rank_point,
	LAP_CNT = prop.lap,
}
