using Common;

/// <summary>
/// Results of the clan mission race start.
/// </summary>
public enum ClanMissionError
{
	COMPLETE_OR_SUCCESS = Def.SERVER_RESULT_SUCCESS,
	CLAN_BAN = 23510,
	END_MISSION = 23601,
}
