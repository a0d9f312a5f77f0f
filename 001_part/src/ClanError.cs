using Common;

/// <summary>
/// Results of the clan match race starts.
/// </summary>
public enum ClanError
{
	COMPLETE_OR_SUCCESS = Def.SERVER_RESULT_SUCCESS,
	CLAN_BAN = 23510,
	/// <summary>
	/// The match is in another step (attack/defence).
	/// </summary>
	INVALID_STEP_NO = 23513,
	/// <summary>
	/// The record step is over.
	/// </summary>
	INVALID_RECORD_STEP_NO = 23521,
}
