/// <summary>
/// Popup types of the clan screens: what their OK button does next (UIClanner.OnOkBtn; UIClanMember uses the
/// same numbers).
/// </summary>
public enum OpenPopupType
{
	/// <summary>
	/// Back to the clan screen (the phase changed).
	/// </summary>
	RETRY = 37,
	/// <summary>
	/// Back to the main menu (banned).
	/// </summary>
	RESTART = 38,
	NO_REWARD_SHORTAGE_CLAN_BADGE = 39,
	NO_REWARD_CLAN_BAN = 40,
}
