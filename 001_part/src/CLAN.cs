/// <summary>
/// Clan member values (prop clan_authority).
/// </summary>
public class CLAN
{
	/// <summary>
	/// A member's rank in the clan; the texts are CLAN_MASTER, CLAN_SUBMASTER, CLAN_HIGHCLASS and CLAN_NORMALCLASS
	/// (ClanManager.GetClanAuthorityString).
	/// </summary>
	public enum AUTHORITY_CLASS
	{
		LEADER = 0,
		VICE_LEADER = 1,
		OFFICER = 2,
		MEMBER = 3,
	}
}
