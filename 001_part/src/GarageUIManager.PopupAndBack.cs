using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The garage's wiring: the managers and lists it works with, the subscriptions that bring each server result
/// and each popup button to its handler, the back button, the title car, the sort panels and the end of the
/// tuning tutorial.
/// </summary>
public partial class GarageUIManager : MonoBehaviour
{
	/// <summary>
	/// Finds the managers and the two scroll lists, reads the engineer's and manager's bonuses of the crew team,
	/// selects every grade and track type in the filters, and subscribes the handlers.
	/// </summary>
	private void InitInstance()
	{
		playerMgrInstance = PlayerDataManager.instance;
		garageDataManager = GarageDataManager.instance;
		shopDataManager = ShopDataManager.instance;
		crewDataManager = CrewDataManager.instance;
		stageMgrInstance = StageManager.instance;
		leagueMgrInstance = LeagueManager.instance;
		cupMgrInstance = CupManager.instance;
		expertCupMgrInstance = ExpertCupManager.instance;

		UIPanel uiPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager = uiPanel.GetComponent<PopupUIManager>();

		garageScrollList = panelGarageScrollView.transform.Find("Grid").GetComponent<GarageScrollList>();
		playerCardScrollList = panelPlayerCardScrollView.transform.Find("Grid").GetComponent<GarageScrollList>();
		CloseSortingMenu();

		// The team of the crew set decides the team skill; the engineer and the manager give bonuses here.
		crewDataManager.setMyCrewNo();
		mEngineerStateInfo = GetCrewLevelStatInfo(prop.engineer_no);
		mManagerStateInfo = GetCrewLevelStatInfo(prop.manager_no);

		// The tuning tutorial runs once, in the garage before a race, after the first tutorial is done.
		GarageDataManager.isStartTuningTutorial = !GameManager.isGarageMode
			&& DataManager.instance.tutorial == (int)DataManager.TutorialProgress.Complete
			&& DataManager.instance.tutorialEx == 0;

		filterList.Clear();
		cardFilterList.Clear();
		for (int grade = 1; grade <= Common.Def.MAX_CAR_GRADE; grade++)
		{
			filterList.Add(grade);
			cardFilterList.Add(grade);
		}
		specList.Clear();
		cardSpecList.Clear();
		for (int spec = 1; spec <= 4; spec++)
		{
			specList.Add(spec);
			cardSpecList.Add(spec);
		}

		AddAllDelegate();
	}

	/// <summary>
	/// Level stats of the crew member in the team slot (driver_no .. manager_no of the crew set), at the
	/// member's level; null when the slot is empty or the tables lack the member.
	/// </summary>
	private game_crew_level_stat_info GetCrewLevelStatInfo(short slotKey)
	{
		short crewNo = (short)DataManager.instance.playerCrewSetInfo.GetPropTable(slotKey);
		player_crew_info crewInfo;
		game_crew_info gameCrewInfo;
		if (crewNo == 0
			|| !DataManager.instance.playerCrewInfo.TryGetValue(crewNo, out crewInfo)
			|| !DataManager.instance.gameCrewInfo.TryGetValue(crewNo, out gameCrewInfo))
		{
			return null;
		}

		game_crew_level_stat_info statInfo;
		gameCrewInfo.GetLevelStatTableInfo().GetLevelStatTable().TryGetValue((short)crewInfo.GetPropTable(prop.crew_lv), out statInfo);
		return statInfo;
	}

	private void AddAllDelegate()
	{
		garageDataManager.breakResultSuccess += ShowBreakResult;
		garageDataManager.overLimitResultSuccess += ShowOverLimitResult;
		garageDataManager.sellCardSuccess += ShowSellCardResult;
		garageDataManager.buildCardSuccess += ShowBuildCarResult;
		garageDataManager.chargeGasolineSuccess += ShowChargeGasolineResult;
		garageDataManager.tuningResultSuccess += ShowTuningResult;
		garageDataManager.compoundResultSuccess += ShowCompoundResult;
		garageDataManager.changeTitleCarSuccess += ShowChangeTitleCarResult;
		garageDataManager.errorResult += ShowErrorResult;

		shopDataManager.selectCarShopInfoSuccess += ShowSelectCarShopInfo;
		shopDataManager.buySlotResultSuccess += ShowBuySlotResultSuccess;

		popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;

		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}

	private void RemoveAllDelegate()
	{
		garageDataManager.breakResultSuccess -= ShowBreakResult;
		garageDataManager.overLimitResultSuccess -= ShowOverLimitResult;
		garageDataManager.sellCardSuccess -= ShowSellCardResult;
		garageDataManager.buildCardSuccess -= ShowBuildCarResult;
		garageDataManager.chargeGasolineSuccess -= ShowChargeGasolineResult;
		garageDataManager.tuningResultSuccess -= ShowTuningResult;
		garageDataManager.compoundResultSuccess -= ShowCompoundResult;
		garageDataManager.changeTitleCarSuccess -= ShowChangeTitleCarResult;
		garageDataManager.errorResult -= ShowErrorResult;

		shopDataManager.selectCarShopInfoSuccess -= ShowSelectCarShopInfo;
		shopDataManager.buySlotResultSuccess -= ShowBuySlotResultSuccess;

		popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;

		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
	}

	/// <summary>
	/// A garage destroyed without leaving it (a re-login reloads everything) stops listening too: the data
	/// managers outlive it.
	/// </summary>
	void OnDestroy()
	{
		RemoveAllDelegate();
	}

	/// <summary>
	/// Empties the car detail: name, stats, type icons and hint icons.
	/// </summary>
	private void InitCarValue()
	{
		foreach (UILabel label in labelCarInfo)
		{
			label.text = string.Empty;
		}
		foreach (UISlider slider in sliderCarInfo)
		{
			slider.value = 0f;
		}
		sliderCarAccel.value = 0f;
		sliderCarCornering.value = 0f;

		foreach (UISprite icon in spriteCarTypeIcon)
		{
			icon.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
		}
		foreach (UISprite icon in enableTuningIcon)
		{
			NGUITools.SetActive(icon.gameObject, false);
		}

		mMatchingIndex[0] = -1;
		mMatchingIndex[1] = -1;
	}

	#region popup
	/// <summary>
	/// The single button (OK) of a popup the garage opened. The slot popup's button buys the slot; the popups
	/// that refuse a race start leave the screen usable again; the end-of-mission and league-over popups go
	/// back to the main menu.
	/// </summary>
	private void PushSinglePopupBtn(int popupType)
	{
		switch (popupType)
		{
			case (int)ResponseActionID.BUY_RACEITEM_SLOT:
				RequestBuySlot();
				return;
			case (int)ResponseActionID.RE_LOGIN_APP:
				GameManager.isDirectReLogin = true;
				GameManager.instance.ReLogin();
				return;
			case (int)PopupUIManager.PopupID.Change_Mission:
			case (int)CloseID.LEAGUE_EXIT:
			case (int)CloseID.CLANMISSION_END_MISSION:
			case (int)CloseID.CLANMATCH_DEFENCE_NOT_ATTACKED:
			case (int)CloseID.CLANMATCH_DEFENCE_BANNED:
			case (int)CloseID.CLANMATCH_RECORD_INVALID_STEP:
			case (int)CloseID.CLANMATCH_RECORD_BANNED:
				RequestErrorHandler.instance.SetDisableScreen(false);
				ExitGarage();
				return;
		}

		RequestErrorHandler.instance.SetDisableScreen(false);
		mIsEnableKey = true;
	}

	/// <summary>
	/// The left button (cancel, or OK of the not-enough-coins popup).
	/// </summary>
	private void PushChoosePopupLeftBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	/// <summary>
	/// The right button: confirms the break, the limit break or the build.
	/// </summary>
	private void PushChoosePopupRightBtn(int popupType)
	{
		mIsEnableKey = true;

		switch (popupType)
		{
			case (int)PopupUIManager.PopupID.Break_Car:
				StartBreak();
				break;
			case (int)PopupUIManager.PopupID.Change_Limit:
				StartOverLimit();
				break;
			case 13:
				StartBuild();
				break;
		}
	}

	private void PushPopupCloseBtn(int popupType)
	{
		RequestErrorHandler.instance.SetDisableScreen(false);
		mIsEnableKey = true;
	}
	#endregion

	#region back
	/// <summary>
	/// The back button and the device back key: closes the sort panel or the open sub screen (tuning, card
	/// list, compound, evolve), and from the car list leaves the garage for the main menu.
	/// </summary>
	public void BackEvent()
	{
		if (!mIsEnableKey)
		{
			return;
		}

		if (panelSort.gameObject.activeSelf)
		{
			CloseSortingMenu();
			return;
		}

		switch (mGarageState)
		{
			case GarageState.STATE_GARAGE_TUNING:
				CloseTuning();
				break;
			case GarageState.STATE_GARAGE_TUNING_DETAIL:
				CloseTuningDetail();
				break;
			case GarageState.STATE_GARAGE_CARD_LIST:
				CloseCardList();
				break;
			case GarageState.STATE_GARAGE_COMPOUND:
				CloseCompoundMenu();
				break;
			case GarageState.STATE_GARAGE_COMPOUND_DETAIL:
				SelectCompoundCardComplete();
				break;
			case GarageState.STATE_GARAGE_EVOLVE:
				CloseEvolve();
				break;
			default:
				ExitGarage();
				break;
		}
	}

	/// <summary>
	/// Leaves tuning for the car list; the cards picked as material are put back.
	/// </summary>
	public void CloseTuning()
	{
		if (!mIsEnableKey)
		{
			return;
		}

		mSelectCardCountDic.Clear();
		mCost = 0;
		mTuningExp = 0;
		mExpectLevel = 0;
		NGUITools.SetActive(panelTuning.gameObject, false);
		InitMainView();
	}

	/// <summary>
	/// Back to the main menu: the garage stops listening and the main menu replaces it.
	/// </summary>
	private void ExitGarage()
	{
		mIsEnableKey = false;
		RemoveAllDelegate();
		garageScrollList.RemoveScrollList();
		playerCardScrollList.RemoveScrollList();
		StartCoroutine(LoadMenuManager.instance.LoadUI("UIMain", "Main", gameObject, atlasGarageV2));
	}
	#endregion

	#region title car
	/// <summary>
	/// The title car toggle: makes the selected car the player's title car.
	/// </summary>
	public void ChangeTitleCar()
	{
		if (!mIsEnableKey || mSelectCarNo <= 0 || mSelectCarNo == DataManager.instance.titleCarNo)
		{
			btnTitleCar.value = mSelectCarNo == DataManager.instance.titleCarNo;
			return;
		}

		mIsEnableKey = false;
		garageDataManager.RequestChangeTitleCar(mSelectCarNo);
	}

	private void ShowChangeTitleCarResult()
	{
		btnTitleCar.value = mSelectCarNo == DataManager.instance.titleCarNo;
		mIsEnableKey = true;
	}
	#endregion

	#region sort
	/// <summary>
	/// Opens the sort panel of the list shown: the card list's in the card list, else the car list's. Each
	/// grade and track type toggle shows whether it is in the filter.
	/// </summary>
	public void OpenSortingMenu()
	{
		if (!mIsEnableKey)
		{
			return;
		}

		bool isCardList = mGarageState == GarageState.STATE_GARAGE_CARD_LIST || mGarageState == GarageState.STATE_GARAGE_TUNING_DETAIL;
		NGUITools.SetActive(panelSort.gameObject, true);
		NGUITools.SetActive(carSorting, !isCardList);
		NGUITools.SetActive(cardSorting, isCardList);

		GameObject sorting = isCardList ? cardSorting : carSorting;
		List<int> grades = isCardList ? cardFilterList : filterList;
		List<int> specs = isCardList ? cardSpecList : specList;

		for (int i = 0; i < Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			UIToggle toggle = sorting.transform.Find(string.Format("Toggle-Grade{0}", i + 1)).GetComponent<UIToggle>();
			toggle.value = grades.Contains(i + 1);
		}
		for (int i = 0; i < 4; i++)
		{
			UIToggle toggle = sorting.transform.Find(string.Format("Toggle-Type{0}", i + 1)).GetComponent<UIToggle>();
			toggle.value = specs.Contains(i + 1);
		}
	}

	/// <summary>
	/// Takes the ticked grades and track types as the filter and shows the list again.
	/// </summary>
	public void SaveSorting()
	{
		bool isCardList = mGarageState == GarageState.STATE_GARAGE_CARD_LIST || mGarageState == GarageState.STATE_GARAGE_TUNING_DETAIL;
		GameObject sorting = isCardList ? cardSorting : carSorting;
		List<int> grades = isCardList ? cardFilterList : filterList;
		List<int> specs = isCardList ? cardSpecList : specList;

		grades.Clear();
		specs.Clear();
		for (int i = 0; i < Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			if (sorting.transform.Find(string.Format("Toggle-Grade{0}", i + 1)).GetComponent<UIToggle>().value)
			{
				grades.Add(i + 1);
			}
		}
		for (int i = 0; i < 4; i++)
		{
			if (sorting.transform.Find(string.Format("Toggle-Type{0}", i + 1)).GetComponent<UIToggle>().value)
			{
				specs.Add(i + 1);
			}
		}

		CloseSortingMenu();

		mIsEnableKey = false;
		if (isCardList)
		{
			List<short> cardList = garageDataManager.GetPlayerCardList(cardFilterList, cardSpecList);
			playerCardScrollList.scrollListComplete += CardScrollListComplete;
			playerCardScrollList.ShowCardScrollList(cardList, mSelectCardCountDic);
		}
		else
		{
			mSelectCarNo = 0;
			ResetList();
		}
	}

	public void CloseSortingMenu()
	{
		NGUITools.SetActive(panelSort.gameObject, false);
	}
	#endregion

	/// <summary>
	/// The server has the tuning tutorial done (or refused it): the tutorial ends and the car list comes back.
	/// </summary>
	private void ShowTuningTutorialComplete(int result)
	{
		GarageDataManager.isStartTuningTutorial = false;
		mIsTutorialEnableKey = false;
		mSelectCardCountDic.Clear();
		mCost = 0;
		mTuningExp = 0;
		mExpectLevel = 0;

		NGUITools.SetActive(panelTuning.gameObject, false);
		NGUITools.SetActive(panelCardList.gameObject, false);
		mIsEnableKey = true;
		InitMainView();
	}
}
