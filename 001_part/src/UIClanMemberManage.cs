using UnityEngine;
using tellalix.protocol;

/// <summary>
/// The popup where the leader or a vice leader changes a member's rank or removes the member
/// (ClanManager.RequestPlayerEidtClanMamber). The member is ClanManager.mSelectClanMemberNo, the row index in
/// mClanMemberList. After a change the member screen reloads its list.
/// </summary>
public class UIClanMemberManage : MonoBehaviour
{
	/// <summary>
	/// Set by the member screen that opens the popup (a property, so that it is not part of the prefab).
	/// </summary>
	public UIClanMember mClanMemer { get; set; }
	public UILabel labelName;
	public UILabel labelAuthority;

	private clan_member_info member;
	private bool enableClick = true;

	void Start()
	{
		ClanManager clanMgr = ClanManager.instance;
		member = clanMgr.mClanMemberList.GetClanMemberList()[clanMgr.mSelectClanMemberNo];
		labelName.text = member.GetTextTable((short)AAEnum.PlayerTextType.PLAYER_NICKNAME);
		labelAuthority.text = clanMgr.GetClanAuthorityString(Authority());
	}

	/// <summary>
	/// One rank up; only the leader names vice leaders.
	/// </summary>
	public void OnPromote()
	{
		int top = ClanManager.instance.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.LEADER
			? (int)CLAN.AUTHORITY_CLASS.VICE_LEADER : (int)CLAN.AUTHORITY_CLASS.OFFICER;
		if (Authority() - 1 >= top)
			Request(Authority() - 1, 0);
	}

	public void OnDemote()
	{
		if (Authority() < (int)CLAN.AUTHORITY_CLASS.MEMBER)
			Request(Authority() + 1, 0);
	}

	public void OnKick()
	{
		Request(-1, 1);
	}

	public void OnClose()
	{
		if (!enableClick)
			return;
		Close();
	}

	private int Authority()
	{
		return member.GetPropTable((short)AAEnum.PlayerPropType.CLAN_AUTHORITY);
	}

	private void Request(int authority, int forcedFire)
	{
		if (!enableClick)
			return;
		enableClick = false;
		ClanManager.instance.RequestPlayerEidtClanMamber(OnEditComplete, authority, forcedFire, member.GetPlayerNo());
	}

	private void OnEditComplete(int result)
	{
		Close();
		if (result == 1)
			mClanMemer.Reload();
		else
			mClanMemer.ShowErrorResult(result);
	}

	private void Close()
	{
		NGUITools.Destroy(gameObject);
		mClanMemer.OnClanMemberManageClose();
	}
}
