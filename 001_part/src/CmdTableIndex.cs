using tellalix;

/// <summary>
/// Keys of a mailbox message (player_message_box_info prop and text tables).
/// </summary>
public static class CmdTableIndex
{
	public const short TYPE = prop.message_type_no;
	public const short SENDER = prop.sender_nickname;
	public const short CONTENTS = prop.message_contents;
	public const short ITEM_INDEX = prop.item_no;
	/// <summary>
	/// Seconds until the message expires.
	/// </summary>
	public const short REMAINDER_TIME = prop.expire_in_sec;
}
