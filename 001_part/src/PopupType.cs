/// <summary>
/// Popup types of the mailbox (MessageUIManager): what its popup buttons do next.
/// </summary>
public enum PopupType
{
	/// <summary>
	/// The mailbox is empty: closing the popup closes the mailbox.
	/// </summary>
	POPUP_MESSAGE_CLOSE = 500,
	/// <summary>
	/// Everything was claimed: the mailbox is asked for again.
	/// </summary>
	POPUP_MESSAGE_VALUE,
	/// <summary>
	/// One message was claimed: it leaves the list.
	/// </summary>
	POPUP_MESSAGE_LEADER_CHANGE,
	POPUP_ERROR,
	POPUP_CLAN_INVITEMESSAGE,
}
