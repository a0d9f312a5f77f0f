/// <summary>
/// The answer to a clan invitation (prop message_reply).
/// </summary>
public enum ClanInviteResultCode
{
	CLAN_INVITE_RESULT_CODE_ACCEPT = 0,
	CLAN_INVITE_RESULT_CODE_REJECT = 1,
}
