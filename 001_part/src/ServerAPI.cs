/// <summary>
/// Lobby answer results shared by several screens.
/// </summary>
public class ServerAPI
{
	public enum RESULT
	{
		/// <summary>
		/// The player is banned from clans (AAEnum.ResultCode.PLAYER_BANNED).
		/// </summary>
		RANK_BAN = 23510,
	}
}
