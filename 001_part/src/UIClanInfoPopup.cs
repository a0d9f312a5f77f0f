using UnityEngine;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The inviting clan of a clan invitation mail (MessageUIManager): its name, welcome text, leader, members and
/// points. Joining accepts the invitation (ClanManager.RequestPlayerClanInviteReply); either way the mail
/// leaves the mailbox when the popup closes.
/// </summary>
public class UIClanInfoPopup : MonoBehaviour
{
	/// <summary>
	/// Set by the mailbox that opens the popup, with the clan and the mail (properties, so that they are not
	/// part of the prefab).
	/// </summary>
	public MessageUIManager uiMessageManager { get; set; }
	public clan_info clanInfo { get; set; }
	public int messageNo { get; set; }

	public UILabel labelClanName;
	public UILabel labelWelcome;
	public UILabel labelMaster;
	public UILabel labelMemberCount;
	public UILabel labelPoint;

	private bool enableClick = true;

	void Start()
	{
		labelClanName.text = clanInfo.GetTextTable(prop.clan_name);
		labelWelcome.text = clanInfo.GetTextTable(prop.clan_welcome);
		labelMaster.text = clanInfo.GetTextTable(prop.nickname);
		labelMemberCount.text = clanInfo.GetPropTable(prop.clan_member_count) + "/" + DataManager.instance.clanMaxPlayerCount;
		labelPoint.text = clanInfo.GetPropTable(prop.clan_point).ToString();
	}

	public void OnJoin()
	{
		if (!enableClick)
			return;
		enableClick = false;
		ClanManager.instance.RequestPlayerClanInviteReply(OnJoinComplete, messageNo, (int)ClanInviteResultCode.CLAN_INVITE_RESULT_CODE_ACCEPT);
	}

	public void OnClose()
	{
		if (!enableClick)
			return;
		NGUITools.Destroy(gameObject);
		uiMessageManager.OnClanInfoClose();
	}

	private void OnJoinComplete(int result, int clanJoinRemainTime, bool isJoinRequested)
	{
		NGUITools.Destroy(gameObject);
		if (result == 1)
			uiMessageManager.OnClanInfoClose();
		else
			uiMessageManager.ShowErrorResult(result);
	}
}
