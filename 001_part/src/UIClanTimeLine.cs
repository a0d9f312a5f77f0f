using UnityEngine;
using System.Text;

/// <summary>
/// The clan chat (timeline) over the clan screen. UIMain keeps the timeline session; its messages are in
/// ClanManager.msgList. OnChatOpen shows the chat with the messages, OnChatClose hides it and gives the clan
/// screen back its clicks.
/// </summary>
public class UIClanTimeLine : MonoBehaviour
{
	/// <summary>
	/// Set by the clan screen that opens the chat (a property, so that it is not part of the prefab).
	/// </summary>
	public UIClanner ownerClanner { get; set; }
	public GameObject goChat;
	public UILabel labelMessages;

	public bool isChatOpen = false;

	public void OnChatOpen()
	{
		isChatOpen = true;
		labelMessages.text = MessagesText();
		goChat.SetActive(true);
	}

	public void OnChatClose()
	{
		isChatOpen = false;
		goChat.SetActive(false);
		ownerClanner.OnTimeLineClose();
	}

	/// <summary>
	/// The clan screen is going: the chat goes with it.
	/// </summary>
	public void DestroyTimeLine()
	{
		isChatOpen = false;
		NGUITools.Destroy(gameObject);
	}

	/// <summary>
	/// One line per message, the newest MAX_CLAN_MSG_COUNT: "nickname: message (time ago)".
	/// </summary>
	private static string MessagesText()
	{
		StringBuilder text = new StringBuilder();
		int first = Mathf.Max(0, ClanManager.instance.msgList.Count - ClanManager.MAX_CLAN_MSG_COUNT);
		for (int i = first; i < ClanManager.instance.msgList.Count; i++)
		{
			ClanManager.TimeLineMsg msg = ClanManager.instance.msgList[i];
			if (text.Length > 0)
				text.Append("\n");
			text.AppendFormat("{0}: {1} ({2})", msg.nickname, msg.msg, ClanManager.CreateTimeToString(msg.createTime));
		}
		return text.ToString();
	}
}
