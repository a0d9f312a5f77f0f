using tellalix;

/// <summary>
/// Keys of the game configuration (DataManager.gameConfigInfo) that the main menu reads.
/// </summary>
public enum eConfigPropIdx : short
{
	GAME_EVALUATE_REWARD_LEVEL = prop.review_page_open_lv,
	GAME_LEAGUE_OPEN_LEVEL = prop.league_open_lv,
	GAME_CUP_OPEN_LEVEL = prop.cup_open_lv,
	GAME_CLAN_OPEN_LEVEL = prop.clan_open_lv,
}
