using Common;

/// <summary>
/// Answer results of the clan invitation message (MessageUIManager.OnClanInviteMessage).
/// </summary>
public enum ResultCode
{
	SUCCESS = Def.SERVER_RESULT_SUCCESS,
	/// <summary>
	/// The player is already in the inviting clan.
	/// </summary>
	CLAN_ALREADY_JOIN_ME = 23534,
}
