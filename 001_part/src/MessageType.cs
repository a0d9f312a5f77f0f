using tellalix.protocol;

/// <summary>
/// Mailbox message types (CmdTableIndex.TYPE).
/// </summary>
public enum MessageType
{
	NONE = 0,
	ITEM = 1,
	EVENT_ITEM = 2,
	/// <summary>
	/// Text only (MessageScrollList shows the text icon).
	/// </summary>
	TEXT = 3,
	CLANINVITE = 4,
	EXCHANGE = (int)ePlayer_MessageBox_Type.TYPE_EVENTACCUMULATIVERESULT,
	CLANREFUSE = 6,
	CLANKICK = 7,
}
