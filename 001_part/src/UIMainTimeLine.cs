using UnityEngine;

/// <summary>
/// The clan chat timeline that slides out of the main menu's edge (prefab UIMain/MainTimeLine). The main menu
/// slides it and tells it when the chat opens or closes.
/// </summary>
public class UIMainTimeLine : MonoBehaviour
{
	/// <summary>
	/// The main menu that loaded it (set when loaded, not in the prefab).
	/// </summary>
	[System.NonSerialized]
	public UIMain owner;
	public int clanNo;

	/// <summary>
	/// Whether the chat is open now.
	/// </summary>
	public bool isChatOpen;

	public void OnChatOpen()
	{
		isChatOpen = true;
	}

	public void OnChatClose()
	{
		isChatOpen = false;
	}

	/// <summary>
	/// The main menu is being left: the timeline goes with it.
	/// </summary>
	public void DestroyTimeLine()
	{
		isChatOpen = false;
		NGUITools.Destroy(gameObject);
	}
}
