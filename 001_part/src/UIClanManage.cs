using UnityEngine;

/// <summary>
/// The clan's settings popup over the clan screen: welcome text, public, aggressive and level limit; the
/// leader can also break the clan up or cancel the break-up. A change goes out through
/// ClanManager.RequestPlayerEditClan (only the fields that differ); the clan screen then reloads its data.
/// </summary>
public class UIClanManage : MonoBehaviour
{
	/// <summary>
	/// Set by the clan screen that opens the popup (a property, so that it is not part of the prefab).
	/// </summary>
	public UIClanner uiClanner { get; set; }
	public UIInput inputWelcome;
	public UIInput inputLimitLevel;
	public UIToggle togglePublic;
	public UIToggle toggleAggressive;
	public UILabel labelBreakUp;

	private bool enableClick = true;

	void Start()
	{
		ClanManager clanMgr = ClanManager.instance;
		inputWelcome.value = clanMgr.mClanWelcome;
		inputLimitLevel.value = clanMgr.mClanLimitLevel.ToString();
		togglePublic.value = clanMgr.mClanPublic == 1;
		toggleAggressive.value = clanMgr.mClanAggressive == 1;
		labelBreakUp.text = clanMgr.mClanBreakUpInSec > 0 ? clanMgr.mRemainBreakUpTime : string.Empty;
	}

	public void OnSave()
	{
		RequestEdit(false, false);
	}

	public void OnBreakUp()
	{
		RequestEdit(false, true);
	}

	public void OnCancelBreakUp()
	{
		RequestEdit(true, false);
	}

	public void OnClose()
	{
		if (!enableClick)
			return;
		Close(false);
	}

	private void RequestEdit(bool cancelBreakUp, bool breakUp)
	{
		if (!enableClick)
			return;
		enableClick = false;

		int limitLevel;
		if (!int.TryParse(inputLimitLevel.value, out limitLevel))
			limitLevel = ClanManager.instance.mClanLimitLevel;

		ClanManager.instance.RequestPlayerEditClan(OnEditComplete, inputWelcome.value,
			(short)(togglePublic.value ? 1 : 0), (short)(toggleAggressive.value ? 1 : 0), (short)limitLevel,
			cancelBreakUp, breakUp);
	}

	private void OnEditComplete(int result)
	{
		if (result == 1)
		{
			Close(true);
		}
		else
		{
			// The clan screen's error popup reloads the clan data when it is closed.
			NGUITools.Destroy(gameObject);
			uiClanner.ShowErrorResult(result);
		}
	}

	private void Close(bool reload)
	{
		NGUITools.Destroy(gameObject);
		uiClanner.OnClanManageClose(reload);
	}
}
