// Values of the clan season as the clan answer gives them (prop clan_season_status and clan_match_result).
namespace ClanDefine
{
	/// <summary>
	/// clan_season_status. The enemy clan is sent only while the season is open (ClanManager reads it at 2).
	/// </summary>
	public enum CLAN_SEASONSTATUS
	{
		SEASON_READY = 0,
		PARTTRACTICE = 1,
		SEASON_OPEN = 2,
	}

	/// <summary>
	/// clan_match_result while the season gets ready (SEASON_READY, PARTTRACTICE): why the clan has no match.
	/// </summary>
	public enum SeasonReadyResult
	{
		OK = 0,
		GHOST_CLAN,
		RESIG_CLAN,
		NEW_CLAN,
	}

	/// <summary>
	/// clan_match_result while the season is open: OK, or why the clan cannot race.
	/// </summary>
	public enum BattleResult
	{
		OK = 0,
		ENEMY_PRACTICE_FINISH,
		NO_EXIST_CLAN,
		NO_PRACTICE,
		BANNED,
		INSUFFICIENT_MEMBER,
	}
}
