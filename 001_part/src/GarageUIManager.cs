/*
 * Runs the garage and pre-race car-selection screen and its scripted tutorial. Start loads the
 * garage atlas texture and only then builds the main view. That view is either the garage or the
 * race-entry panel, chosen by GameManager.isGarageMode. Opening the gacha screen removes delegates
 * and hides input; ResumeView re-adds them and refreshes whatever list the saved mGarageState
 * points at. The tutorial is a small state machine driven by GameManager.tutorialIndex and three
 * flags: ShowTutorialComment shows one localized line, and SkipTutorialComment either completes it
 * or moves on to the next index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GarageUIManager : MonoBehaviour {

	/// <summary>
	/// Manager references are static, so every instance of this class shares them once InitInstance
	/// has filled them; the main view reads them right after.
	/// </summary>
	private static PlayerDataManager playerMgrInstance;
	private static GarageDataManager garageDataManager;
	private static ShopUIManager shopUIManager;
	private static PopupUIManager popupUIManager;
	
	/// <summary>
	/// Selects what ResumeDetailView refreshes after returning from another screen; it is set to
	/// MAIN or RACE when the main view is built.
	/// </summary>
	private GarageState mGarageState = GarageState.STATE_GARAGE_MAIN;
	public UIAtlas atlasGarageV2;
	
	public UIPanel panelGarage;
	public UIPanel panelRaceCar;
	public UIPanel panelBottom;
	public UIPanel panelBuyItem;
	public UIPanel panelGarageInRace;
	public UIPanel panelGarageScrollView;
	public UIPanel panelSort;
	public UIPanel panelBreakResult;
	public UIPanel panelTuning;
	public UIPanel panelGasoline;
	public UIPanel panelCardList;
	public UIPanel panelPlayerCardScrollView;
	public UIPanel panelSkip;
	public UIPanel panelCompound;
	public UIPanel panelEvolve;
	public UIPanel panelEvolveBusterPopup;
	
	public UILabel[] labelEvolveType;
	
	public GameObject[] objBusterSlot;
	
	public GameObject goAutoDriveGroup;
	public GameObject goAutoDriveIcon;
	public GameObject goNormalDriveGroup;

	public GameObject uiGarageCarInfo;
	public GameObject uiHaveCard;
	public GameObject uiTuningCardInfo;
	
	public UILabel labelPlayerCoin;
	public UILabel labelPlayerCoinRace;
	
	public UILabel[] labelCarInfo;
	public UISlider sliderCarAccel;
	public UISlider sliderCarCornering;
	public UISlider[] sliderCarInfo;
	
	private static StageManager stageMgrInstance;
	private static LeagueManager leagueMgrInstance;
	private static CupManager cupMgrInstance;
	private static ExpertCupManager expertCupMgrInstance;
	
	public UIToggle btnTitleCar;
	
	public GameObject objCardInfo;
	
	private GarageScrollList garageScrollList;
	private GarageScrollList playerCardScrollList;
	
	public UISprite[] spriteCarTypeIcon;

	/// <summary>
	/// Car number shown in the tutorial level labels; TuningTutorialComplete resets it to 0.
	/// </summary>
	private short mSelectCarNo = 0;
	
	private long mSelectRentUserNo = 0;

	private int mCost = 0;
	
	public GameObject carSorting;
	public GameObject cardSorting;
	
	/// <summary>
	/// Master input gate: OpenGachaView ignores taps while false, and SuspendView and
	/// TuningTutorialComplete clear it.
	/// </summary>
	private bool mIsEnableKey = false;
	
	public UIPanel panelTutorial;
	public GameObject[] tutorialCharacter;
	public GameObject[] tutorialObject;
	public UILabel labelTutorial;
	public UIToggle[] toggleGarage;

	public GameObject m_goBackButton;
	public GameObject m_goManageCarButton;
	public UILabel m_lbBlueToothWait;

	private static ShopDataManager shopDataManager;
	
	private bool mIsNoMachingCar = false;

	private GarageUIManager garageUIManager;

	public UISprite tutorialDimBG;

	/// <summary>
	/// Set while a tutorial animation or fade is playing; ShowTutorialComment and
	/// SkipTutorialComment do nothing until it is cleared.
	/// </summary>
	private bool mIsTutorialEffect = false;
	/// <summary>
	/// Set when the tutorial waits for the player to tap a highlighted object; while true, no
	/// further comment is shown.
	/// </summary>
	private bool mIsTutorialEnableKey = false;
	/// <summary>
	/// True once the current tutorial line has been fully handled, so the next ShowTutorialComment
	/// may run; it starts true so the first comment can show.
	/// </summary>
	private bool mIsTutorialComplete = true;
	/// <summary>
	/// Marks that the current comment text was forced out in full; a second skip then advances to
	/// the next comment.
	/// </summary>
	private bool mIsTutorialSkip = false;

	/// <summary>
	/// Localized text of the current tutorial line, kept so that both LoadString and
	/// SkipTutorialComment can put the whole line into the label.
	/// </summary>
	private string fullComment = string.Empty;

	private static CrewDataManager crewDataManager;
	private tellalix.protocol.game_crew_level_stat_info mEngineerStateInfo;
	private tellalix.protocol.game_crew_level_stat_info mManagerStateInfo;
		
	public GameObject panelNoMatchCar;
	public UILabel labelNoMatchCar;
	
	private bool mIsEnableOverLimit = false;
		
	private bool mIsRentMode;
	public UIToggle[] toggleRent;
	public GameObject objRentInfo;
	public GameObject objRentOwnerInfo;
	public GameObject objMyInfo;
	public UILabel labelRentCount;
	public UILabel labelRentMaxCount;
	public UILabel labelRentUserLv;
	public UILabel labelRentUser;
	
	public UISprite[] enableTuningIcon;
	
	public UILabel labelEmptyCar;
	
	private int mEnableRentMaxCount;
	
	private int mEnableRentCount;

	/// <summary>
	/// Two slots that both start at -1.
	/// </summary>
	private int[] mMatchingIndex = new int[] {-1, -1};
	
	// sort UP
	public UIButton[] btnEvolve;
	public UILabel[] labelBtnEvolve;

	private int mSelectEvolveBusterItem = -1;
	
	private List<GameObject> mTableList = null;
	
	public GameObject resultItem;
	
	public UITable tableBreakResult;
	
	private bool mIsUniqueCard = false;

	private int tagetCarGrade;
	private bool mIsEvolveEffect = false;
	
	// gasoline

	public UISlider sliderGasolineBar;
	public UILabel labelSpendValue;
	public UILabel labelSpendCoin;
	public UILabel labelCurGasolineValue;
	public UIImageButton btnStartCharge;
	public UIToggle toggleGasolineTankStatus;
	public UILabel labelGasolineTankStatus;
	public UISprite[] spriteTangGage;
	
	private int mMaxGas;
	private int mCurGas;

	public UILabel labelGasSkip;
	
	// changeTuning
	public UILabel labelTuningPlayerCoin;
	public UILabel labelTuningCost;
	public UITexture textureTuningCar;
	public UILabel labelTuningCarLvl;
	public UILabel labelTuningCurLvl;
	
	public UILabel labelExpLvl;
	public UILabel labelExp;

	public UISlider sliderCurExp;
	public UISlider sliderNewExp;
	
	/// <summary>
	/// Upper bound for tuning-card selection.
	/// </summary>
	private static int MAX_SELECT_TUNING_CARD_COUNT = 8;
	
	public GameObject[] selectCardList;
	
	public UILabel labelCardListPlayerCoin;
	public UILabel labelDetailCurLvl;
	
	public UILabel labelDetailExpLvl;
	public UILabel labelDetailExp;
	
	public UISlider sliderDetailCurExp;
	public UISlider sliderDetailNewExp;
	
	private float mBeforeTuningSlideValue = 0;
	private float mAfterTuningSlideValue = 0;

	private int mSelectCarGrade = 0;
	
	private int mSelectCarTotalOverLimitCount;
	private int mSelectCarCurOverLimitCount;
	
	private int mTuningExp = 0;

	public UISlider[] expectTuningGage;
	
	/// <summary>
	/// Passed with the card list when the card scroll list is rebuilt on resume, so the counts kept
	/// here are handed back to the rebuilt list.
	/// </summary>
	private Dictionary<int, int> mSelectCardCountDic = new Dictionary<int, int>();
	
	private int dummyLevel = 1;
	private int dummyExp = 0;

	public UISprite[] tuningUpIcon;
	public UILabel[] tuningUpGage;
	
	private tellalix.protocol.player_car_info oldCarInfo;
	private tellalix.protocol.player_car_info newCarInfo;
	
	private int mBeforeLvl;
	private int mAfterLvl;
	private int mSelectCardNo;
	
	public UILabel labelTuningDetailCost;
	
	private bool mIsNewCard = false;
	
	// compound
	
	public GameObject[] compoundViewObj;
	public GameObject[] compoundObj;
	public GameObject[] compoundCardTypeObj;

	private string strCompoundAdventige;

	public GameObject percentObj;
	
	private int mSelectCardIndex;
	private short mSelectedCompoundCard;

	public UIPanel panelCompoundResult;
	public GameObject[] objCompoundType;

	private short mCompoundResultCardNo;
	
	private int mCompoundEffectCount = 0;

	private bool isAlphaEffectReverse = false;

	private bool isCompoundEffectSkip = false;

	public ParticleSystem compoundParticleObj;
	public Camera compoundEffectCamera;

	public Animation compoundAnimation;
	private GachaAnimationHandler compoundAniHandler;

	private Dictionary<int, int> mCompoundCardDic = new Dictionary<int, int>();
		
	/// <summary>
	/// Three-entry arrays; the car type starts at -1.
	/// </summary>
	private int[] compoundCardNoArray = new int[3];
	private int[] compoundTypeArray = new int[3];
	private int compoundDefaultCarType = -1;

	public GameObject[] selectDetailCardList;

	public UISprite[] spriteCompoundCardTypeIcon;
	
	public UILabel labelSellCardCost;

	public GameObject panelSellPopup;
	public UIInput inputObj;
	public UILabel labelPartsCount;
	public UILabel labelSellPrice;
	public UILabel labelSellCount;

	private int sellCount = 1;	

	// evolve
	public UIPanel panelEffect;
	public UITexture effectCarTexture;
	
	public GameObject[] uiEffectObj;
	public ParticleSystem particleObj;
	
	public UISprite[] uniqueIconEffect;
	public UISprite[] buildEffect;
	private bool mIsBuildEffect = false;
	
	public Animation shineAnimation;
	private GachaAnimationHandler shineAniHandler;
	private short targetEffectCardNo;

	public Camera effectCarmera;
	
	public UISprite[] effectCarTypeIcon;
	
	// CarInfo
	public UISlider[] sliderEffectCarInfo;
	public UILabel[] labelEffectCarInfo;
	
	private bool isRunAnimation;
	private bool mIsBuildAfterEvolve;
	private int mExpectLevel;
	
	//ChangeItem
	
	public UILabel labelPlayerItemCoin;
	
	private tellalix.protocol.game_stage_race_info mRaceInfo;
	private tellalix.protocol.game_mission_race_info mSpecialMissionRaceInfo;
	private tellalix.protocol.game_clan_mission_race_info mClanMissionRaceInfo;
	private tellalix.protocol.game_cup_info mCupInfo;
	private tellalix.protocol.game_expert_cup_info mExpertCupInfo;
	private tellalix.protocol.game_league_race_track_info mLeagueRaceInfo;
	private tellalix.protocol.game_clan_match_race_info mClanMatchRaceInfo;
	
	private int mChallengeLimitCarGrade;
	
	private List<short> mRaceItemList = new List<short>();
	public GameObject[] raceItemObj;
	public GameObject[] selectRaceItemObj;
	public UITable tableItemList;
	public UITable tableSelectItemList;
	
	public UILabel labelItemName;
	public UILabel labelItemDesc;
	
	public UILabel labelItemNameAutoDrive;
	public UILabel labelItemDescAutoDrive;
	
	public UILabel labelItemShopCurCoin;	
	
	public UISprite focusIcon;
	
	public GameObject[] lockedObj;
	
	private List<GameObject> mItemTableList;
	private List<GameObject> mItemSelectTableList;
	
	private int mSlotCount;
	
	private int mCurRemainGas;
	
	private bool isForceOpenGas = false;

	public GameObject disableTeamBuffItem;
	
	private bool isForceRace = false;

	#region UnityMethod
	
	private List<int> filterList = new List<int>();
	private List<int> specList = new List<int>();
	
	private List<int> cardFilterList = new List<int>();
	private List<int> cardSpecList = new List<int>();
	private List<int> mTrackTypeList = new List<int>();
		
	// Use this for initialization

	private float kpm_to_mph = 1f;

	/// <summary>
	/// Atlas loading runs as a coroutine, so the view is built later in LoadAtlas, not within
	/// Start.
	/// </summary>
	void Start () 
	{
            StartCoroutine(LoadAtlas());

		// The factor converts km/h readings for display; for example, 100 km/h shows as about 62.1
		// mph. It stays 1 when the MPH setting is off.
		if (GameSettings.instance.MPH)
			kpm_to_mph = 0.62137f;
	}

        void Update(){

		// Called every frame; the returned string is not stored here.
		BatteryManager.instance.GetRemainTimeString();
    }

    /// <summary>
    /// The texture must be in the atlas before InitDualGarageUIManager builds any sprites from it,
    /// which is why this wait comes first.
    /// </summary>
    private IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtalsTexture(atlasGarageV2, "DualGarageV2Atlas"));

		InitDualGarageUIManager();
		
		 yield return null;
	}

	/// <summary>
	/// Same load as LoadAtlas, but on resume it continues into ResumeDetailView instead of a fresh
	/// main view.
	/// </summary>
	private IEnumerator LoadResumeAtlas()
	{
		yield return StartCoroutine(LoadAtalsTexture(atlasGarageV2, "DualGarageV2Atlas"));

		ResumeDetailView();
		
		yield return null;
	}
	
	private IEnumerator LoadAtalsTexture(UIAtlas atlas, string fileName)
	{
		// Waits for the asset-bundle coroutine; the callback places the loaded texture on the
		// atlas material that every sprite of this atlas shares.
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, delegate(Texture2D texture)
			{
				atlas.spriteMaterial.mainTexture = texture;
			}));
	}
	
	private void InitDualGarageUIManager()
	{
		// Each garage entry starts in manual drive mode.
		GameManager.isAutoDrive = false;

		// InitInstance must run first, because InitMainView reads the static managers it fills.
		InitInstance();
		InitMainView();
	}
	public void OpenGachaView()
	{
		// Taps are ignored unless the screen accepts input; in any tutorial step, the tutorial
		// must also be waiting for a tap.
		if (!mIsEnableKey)
			return;
		
		if (DataManager.instance.tutorial != 0)
		{
			if (!mIsTutorialEnableKey)
				return;
		}
		// Turned off right away so a second tap cannot start the gacha load twice while it is in
		// progress.
		mIsEnableKey = false;
		
		if(DataManager.instance.tutorial ==1)
		{
			mIsTutorialEnableKey = false;
			
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);									
		}

		
		// Delegates are removed before this screen is hidden; ResumeDetailView re-adds them
		// through AddAllDelegate, so these two calls must stay paired.
		RemoveAllDelegate();									// 델리게이트 리스트 삭제
				
		StartCoroutine(SuspendUI());
	}

	private IEnumerator SuspendUI()
	{	
		// The static flag is raised before the gacha UI loads, and ResumeView lowers it again.
		GarageDataManager.isCollectionFromGarage = true;	//  from Collection or Gacha
		// This screen's game object is passed to the loader; ResumeView is the public way back in.
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UIGacha", "Gacha", gameObject, null, null));
	}
	
	public void ResumeView()
	{
		GarageDataManager.isCollectionFromGarage = false;
		NGUITools.SetActive(gameObject, true);	
		
		// The atlas texture can be missing on return (null), so it is reloaded before any view
		// refresh; otherwise the refresh runs right away.
		if (atlasGarageV2.spriteMaterial.mainTexture == null)
		{
                    StartCoroutine(LoadResumeAtlas());
		}
		else
		{
                    ResumeDetailView();
		}
	}
	
	private void ResumeDetailView()
	{
		AddAllDelegate();
		
		// The card list and tuning detail states rebuild the card scroll list with the current
		// filters and the kept selection counts. The other states re-enable input or redo the
		// compound selection, and any remaining state falls back to ResetList.
		if (mGarageState == GarageState.STATE_GARAGE_CARD_LIST || mGarageState == GarageState.STATE_GARAGE_TUNING_DETAIL)
		{
			mIsNewCard = false;
			
			List<short> cardList = garageDataManager.GetPlayerCardList(cardFilterList, cardSpecList);
			
			// The completion handler is attached before ShowCardScrollList so it is in place when
			// the list finishes.
			playerCardScrollList.scrollListComplete += CardScrollListComplete;// delegate set
			playerCardScrollList.ShowCardScrollList(cardList, mSelectCardCountDic);
			mIsEnableKey = true;
		}
		else if (mGarageState == GarageState.STATE_GARAGE_TUNING)
		{
			mIsEnableKey = true;
		}
		else if (mGarageState == GarageState.STATE_GARAGE_COMPOUND_DETAIL)
		{
			mIsEnableKey = true;
			
			SelectCompoundCardList();
		}
		else
		{
			ResetList();// complete event
		}

		// In tutorial step 1, coming back from gacha always resumes the script at comment 127,
		// with all highlighted objects hidden.
		if (DataManager.instance.tutorial == 1)
		{
			mIsEnableKey = true;
			
			NGUITools.SetActive(panelTutorial.gameObject, true);
			
			foreach(GameObject obj in tutorialObject)
			{
				NGUITools.SetActive(obj, false);
			}
			
			// Cleared key plus set complete flag are the exact preconditions ShowTutorialComment
			// needs to show the new comment.
			mIsTutorialEnableKey = false;
	
			mIsTutorialComplete = true;
			
			GameManager.tutorialIndex = 127;
			ShowTutorialComment();
		}
	}
	
	public void SuspendView()
	{
		mIsEnableKey = false;
		// Input is turned off before the object is hidden, so no queued tap is acted on while the
		// screen is suspended.
		NGUITools.SetActive(gameObject, false);
	}
			
	private void ShowTitleCarBtn(bool isShow)
	{
		NGUITools.SetActive(btnTitleCar.gameObject, isShow);
	}
		
	#endregion
	#region safdsaf	

	private void ShowPlayerCoin()
	{
		// The n0 format adds group separators and drops decimals, so 1234567 coins show as
		// "1,234,567" (the separator depends on culture). The same text goes to the garage and
		// race labels.
		labelPlayerCoin.text = labelPlayerCoinRace.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
	}
	
	private void InitRentToggleBtn()
	{
		// Each time the view opens, it starts on the player's own cars with the rent info hidden.
		mIsRentMode = false;
		
		NGUITools.SetActive(objRentInfo, false);
		NGUITools.SetActive(objMyInfo, true);
		
		// Rent toggles appear only in the mission, special mission and clan mission race modes,
		// and only when maxClanMissionNo is not -1. The first toggle starts selected.
		if (GameManager.raceMode == GameManager.RaceMode.RACE_MISSION || GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION || GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION)
		{
			if (PlayerDataManager.instance.maxClanMissionNo != -1)
			{
				NGUITools.SetActive(toggleRent[0].gameObject, true);
				NGUITools.SetActive(toggleRent[1].gameObject, true);

				toggleRent[0].value = true;
				toggleRent[1].value = false;
			}
			else
			{
				NGUITools.SetActive(toggleRent[0].gameObject, false);
				NGUITools.SetActive(toggleRent[1].gameObject, false);			
				
			}
		}
		else
		{
			NGUITools.SetActive(toggleRent[0].gameObject, false);
			NGUITools.SetActive(toggleRent[1].gameObject, false);			
		}
	}
	
	private void InitMainView()
	{
		InitCarValue();
		
		ShowPlayerCoin();
		
		ShowTitleCarBtn(true);
		
		if (GameManager.isGarageMode)
		{
			// Garage mode: the main garage panel with the first garage tab selected.
			mGarageState = GarageState.STATE_GARAGE_MAIN;
			toggleGarage[0].value = true;
			
			if (DataManager.instance.tutorial == 0)			// first garage entry event
	        {
	            PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_GARAGE_ENTER);
			}

			NGUITools.SetActive(panelGarage.gameObject, true);	
			ResetList();// complete event
			NGUITools.SetActive(panelBottom.gameObject, true);
			// The bottom panel's child objects are looked up by name, so renaming "UI-Default" or
			// "UI-CarType" in the scene breaks these lookups.
			GameObject btn = panelBottom.gameObject.transform.Find("UI-Default").gameObject;
			NGUITools.SetActive(btn, true);
			
			GameObject goCarType = panelBottom.gameObject.transform.Find("UI-CarType").gameObject;
			goCarType.transform.localPosition = new Vector3(178, 20, 0);

			// Tutorial step 3 starts its script at comment 110 in both garage and race modes.
			if(DataManager.instance.tutorial == 3)	// garage
			{
				NGUITools.SetActive(panelTutorial.gameObject, true);
						
				foreach(GameObject obj in tutorialObject)
				{
					NGUITools.SetActive(obj, false);
				}
						
				mIsTutorialEnableKey = false;
	
				mIsTutorialComplete = true;
						
				GameManager.tutorialIndex = 110;
				ShowTutorialComment();				
			}
		}
		else
		{
			// Race mode: race data is loaded before the race panel and the rent toggles are set
			// up.
			mGarageState = GarageState.STATE_GARAGE_RACE;
			
			InitRaceData();
			
			NGUITools.SetActive(panelRaceCar.gameObject, true);
			InitRentToggleBtn();
			ResetList();// complete event
			NGUITools.SetActive(panelBottom.gameObject, true);
			GameObject btn = panelBottom.gameObject.transform.Find("UI-Default").gameObject;
			NGUITools.SetActive(btn, true);
			
			GameObject goCarType = panelBottom.gameObject.transform.Find("UI-CarType").gameObject;
			goCarType.transform.localPosition = new Vector3(178, 20, 0);
									
			if(DataManager.instance.tutorial == 3)	// race
			{
				NGUITools.SetActive(panelTutorial.gameObject, true);
						
				foreach(GameObject obj in tutorialObject)
				{
					NGUITools.SetActive(obj, false);
				}
						
				mIsTutorialEnableKey = false;
	
				mIsTutorialComplete = true;
						
				GameManager.tutorialIndex = 110;
				ShowTutorialComment();				
			}
			else if(DataManager.instance.tutorial == 1)		// cardSelect// cardCompound
			{
				NGUITools.SetActive(panelTutorial.gameObject, true);
						
				foreach(GameObject obj in tutorialObject)
				{
					NGUITools.SetActive(obj, false);
				}
						
				mIsTutorialEnableKey = false;
	
				mIsTutorialComplete = true;
						
				GameManager.tutorialIndex = 128;
				ShowTutorialComment();				
			}

			// For Bluetooth races, the back button's collider is disabled and the manage-car
			// button is hidden, so the player cannot leave or change cars from here.
			if (GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH)
			{
				m_goBackButton.collider.enabled = false;
				m_goManageCarButton.SetActive(false);
			}
		}
	}	
		
	public void SelectTutorialCard()
	{
		// Only works while the tutorial is waiting on the dummy card object (tutorialObject[14],
		// shown at step 214).
		if (!mIsTutorialEnableKey)
			return;
		
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TAB);
		
		// The wait is cleared and the completion flag set before ShowTutorialComment, so the next
		// line can show right away.
		mIsTutorialEnableKey = false;
		
		NGUITools.SetActive(tutorialObject[14], false);
		
		SelectDummyCard();
		
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}
	
	private void ShowTuningTutorial()
	{
		// The effect flag blocks comments until the intro icon fade has run; ShowFirstTutorial
		// clears it.
		mIsTutorialEffect = true;
		
		NGUITools.SetActive(panelTutorial.gameObject, true);
		
		foreach(GameObject obj in tutorialObject)
		{
			NGUITools.SetActive(obj, false);
		}
		
		// The background starts fully opaque; step 203 later fades it through its TweenAlpha.
		UISprite bg = panelTutorial.gameObject.transform.Find("Background").GetComponent<UISprite>();
		bg.alpha = 1;
		
		NGUITools.SetActive(tutorialCharacter[0], true);
		NGUITools.SetActive(tutorialCharacter[1], false);
		
		// The tuning tutorial script starts at comment 201. Its bubble stays hidden until
		// ShowFirstTutorial shows it and renders that comment.
		GameManager.tutorialIndex = 201;
	
		UITexture icon = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
		UITexture icon2 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
		
		icon2.gameObject.SetActive(false);
		icon.gameObject.GetComponent<TweenAlpha>().Play(true);
		
		UISprite commentBG = tutorialCharacter[0].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
		
		NGUITools.SetActive(commentBG.gameObject, false);
	}
	
	public void ShowFirstTutorial()
	{
		UISprite commentBG = tutorialCharacter[0].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
		NGUITools.SetActive(commentBG.gameObject, true);
		
		mIsTutorialEffect = false;
		
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}
	
	/// <summary>
	/// Waits 0.5 s after the background animation event before the next comment is allowed.
	/// </summary>
	public void BrightOpenBG()	// called by Animation
	{
		Invoke("AfterBrightBG", 0.5f);
	}
	
	public void AfterBrightBG()
	{
		// Cancelling first stops a second pending call from showing the next comment twice.
		CancelInvoke("AfterBrightBG");
		
		mIsTutorialEffect = false;
		
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}
	
	public void TuningTutorialComplete()
	{
		NGUITools.SetActive(panelTutorial.gameObject, false);
		mIsEnableKey = false;
		mSelectCarNo = 0;
		// Sends the tutorial tuning request; ShowTuningTutorialComplete runs as its callback after
		// this screen has been locked.
		garageDataManager.RequestTutorialTuning(false, ShowTuningTutorialComplete);
	}
		
	private void ShowTutorialComment()
	{
		// Runs only when no animation is playing, no tap is awaited and the previous line was
		// finished; otherwise the call is ignored.
		if (mIsTutorialEffect || mIsTutorialEnableKey || !mIsTutorialComplete)
			return;
		
		mIsTutorialComplete = false;
		mIsTutorialSkip = false;
		
		NGUITools.SetActive(tutorialObject[0], false);

		// Each step's text comes from the localization key built from the index, for example
		// "TUTODIAL_110".
		string key = string.Format("TUTODIAL_{0}", GameManager.tutorialIndex);

		// Index 221 ends the tuning tutorial: no text is shown and the completion request goes out
		// instead.
		if (GameManager.tutorialIndex == 221)
		{
			mIsTutorialEnableKey = true;
			TuningTutorialComplete();
			return;
		}
		else if (GameManager.tutorialIndex == 201)
		{
			// Only comment 201 has a format slot, which is filled with the player's nickname.
			fullComment = string.Format(Localization.Localize(key), DataManager.instance.playerNickName);
		}
		else
		{
			fullComment = Localization.Localize(key);	
		}

		labelTutorial.text = string.Empty;		
				
		// The first group of indices uses the second guide character and the second group uses the
		// first. Both groups set dimming and hide objects that the previous step had shown.
		switch (GameManager.tutorialIndex)
		{
			case 110:
			case 112:
			case 118:
			case 119:
			case 127:
			case 128:
			case 129:
			case 204:
			case 209:
			case 210:
			case 211:
			case 213:
			case 214:
			case 215:
			case 219:
			case 220:
				{
					// These steps dim only lightly so the highlighted UI stays visible. The check
					// just below overrides it for 209, which ends at 0.7.
					if (GameManager.tutorialIndex == 112 || GameManager.tutorialIndex == 209 || GameManager.tutorialIndex == 213 || GameManager.tutorialIndex == 215 || GameManager.tutorialIndex == 210 || GameManager.tutorialIndex == 219)
						tutorialDimBG.alpha = 0.01f;
					
					if (GameManager.tutorialIndex == 118 || GameManager.tutorialIndex == 127 || GameManager.tutorialIndex == 214 || GameManager.tutorialIndex == 209)
						tutorialDimBG.alpha = 0.7f;
					
					if (GameManager.tutorialIndex == 119)
					{
						NGUITools.SetActive(tutorialObject[18], false);
						NGUITools.SetActive(tutorialObject[9], false);
					}
					else if (GameManager.tutorialIndex == 129)
					{
						UISprite arrowIcon = tutorialObject[7].transform.Find("ArrowIcon").GetComponent<UISprite>();
						arrowIcon.gameObject.SetActive(false);
					}
					else if(GameManager.tutorialIndex == 210)
					{
						NGUITools.SetActive(tutorialObject[17], false);
					}
					else if(GameManager.tutorialIndex == 213)
					{
						NGUITools.SetActive(tutorialObject[4], false);
					}
					
					// Only one of the two guide characters is visible at a time.
					NGUITools.SetActive(tutorialCharacter[0], false);
					NGUITools.SetActive(tutorialCharacter[1], true);
					
					UITexture icon = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
					UITexture icon2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
					
					icon.gameObject.SetActive(true);
					icon2.gameObject.SetActive(false);
				}
				break;
			case 111:
			case 113:
			case 130:
			case 131:
			case 201:
			case 202:
			case 203:
			case 205:
			case 206:
			case 207:
			case 208:
			case 212:
			case 216:
			case 217:
			case 218:
				{
					if (GameManager.tutorialIndex == 111)
					{
						NGUITools.SetActive(tutorialObject[18], false);
					}
					
					if (GameManager.tutorialIndex == 113 || GameManager.tutorialIndex == 205 || GameManager.tutorialIndex == 208 || GameManager.tutorialIndex == 212 || GameManager.tutorialIndex == 216)
						tutorialDimBG.alpha = 0.7f;
					
					if (GameManager.tutorialIndex == 130)
					{
						NGUITools.SetActive(tutorialObject[7], false);
						NGUITools.SetActive(tutorialObject[8], false);
					}
					else if (GameManager.tutorialIndex == 206)
					{
						tutorialDimBG.alpha = 0.01f;
						NGUITools.SetActive(tutorialObject[3], false);
					}
					else if (GameManager.tutorialIndex == 212)
					{
						NGUITools.SetActive(tutorialObject[11], false);
					}
					else if (GameManager.tutorialIndex == 217)
					{
						NGUITools.SetActive(tutorialObject[5], false);
					}
					else if (GameManager.tutorialIndex == 218)
					{
						NGUITools.SetActive(tutorialObject[15], false);
					}
					
					NGUITools.SetActive(tutorialCharacter[0], true);
					NGUITools.SetActive(tutorialCharacter[1], false);
					
					UITexture icon = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
					UITexture icon2 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
					
					icon.gameObject.SetActive(true);
					icon2.gameObject.SetActive(false);
				}
				break;
		}
		
		// The text is put in after 0.1 s, not at once; SkipTutorialComment cancels this if the
		// player taps first.
		Invoke("LoadString", 0.1f);
	}
	
	private void LoadString()
	{		
		// A pending LoadString does nothing if the player already skipped and the step finished.
		if (mIsTutorialSkip && mIsTutorialComplete)
			return;
		
		labelTutorial.text = fullComment;
		SkipTutorialComment();
	}
	
	public void SkipTutorialComment()
	{
		if (mIsTutorialEffect)
			return;
		
		// The first call for a line shows its full text, reveals that step's highlighted objects
		// and in most cases advances tutorialIndex by one. A second call for the same line moves
		// to the next comment.
		if (!mIsTutorialSkip)
		{
			mIsTutorialSkip = true;
			
			CancelInvoke("LoadString");
			
			labelTutorial.text = fullComment;
			
			switch (GameManager.tutorialIndex)
			{
				// Step 110 shows the car-info highlight with the selected car's level, then
				// advances to 111.
				case 110:
					{
						tutorialDimBG.alpha = 0.7f;
						NGUITools.SetActive(tutorialObject[18], true);
						
						UILabel level = tutorialObject[18].transform.Find("UI-CarInfo/Label-Level").GetComponent<UILabel>();
						level.text = string.Format("{0}", garageDataManager.GetCarLevel(mSelectCarNo));
						
						NGUITools.SetActive(tutorialObject[0], true);
						GameManager.tutorialIndex++;
					}
					break;
				case 204:
				case 210:
				case 213:
				case 215:
				case 219:
				case 220:
				case 112:
					NGUITools.SetActive(tutorialObject[0], true);
					GameManager.tutorialIndex++;
					break;
				case 209:
					NGUITools.SetActive(tutorialObject[0], true);
					NGUITools.SetActive(tutorialObject[17], true);
					GameManager.tutorialIndex++;
					break;
				case 211:
					NGUITools.SetActive(tutorialObject[0], true);
					NGUITools.SetActive(tutorialObject[11], true);
					GameManager.tutorialIndex++;
					break;
				case 118:
					NGUITools.SetActive(tutorialObject[0], true);
					NGUITools.SetActive(tutorialObject[18], true);
					NGUITools.SetActive(tutorialObject[9], true);
					GameManager.tutorialIndex++;
					break;
				case 128:
					{
						NGUITools.SetActive(tutorialObject[0], true);
						NGUITools.SetActive(tutorialObject[7], true);

						UILabel level = tutorialObject[7].transform.Find("CarItem1/UI-CarInfo/Label-Level").GetComponent<UILabel>();
						level.text = string.Format("{0}", garageDataManager.GetCarLevel(mSelectCarNo));
						
						GameManager.tutorialIndex++;
					}
					break;
				case 129:
					NGUITools.SetActive(tutorialObject[0], true);
					NGUITools.SetActive(tutorialObject[8], true);
					GameManager.tutorialIndex++;
					break;
				// These steps wait for a tap: they set the key flag, so no new comment shows until
				// the tapped handler clears it.
				case 111:
				case 130:
					NGUITools.SetActive(tutorialObject[1], true);
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				case 113:
				case 131:
					NGUITools.SetActive(tutorialObject[2], true);
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				case 214:
					NGUITools.SetActive(tutorialObject[14], true);	// card_dummy
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				// Step 119 sets the key flag but keeps its index, so the next comment after the
				// tap is decided outside this switch.
				case 119:
					NGUITools.SetActive(tutorialObject[10], true);	// tuning
					mIsTutorialEnableKey = true;
					break;
				case 201:
				case 202:
				case 203:
				case 206:
				case 207:
				case 217:
					NGUITools.SetActive(tutorialObject[0], true);
					
					if (GameManager.tutorialIndex == 217)
					{
						// enable skip
						NGUITools.SetActive(tutorialObject[15], true);
					}
					
					GameManager.tutorialIndex++;
					break;
				case 205:
					NGUITools.SetActive(tutorialObject[3], true);	// cardList
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				case 208:
					NGUITools.SetActive(tutorialObject[16], true);	// cardList
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				case 212:
					NGUITools.SetActive(tutorialObject[4], true);	// cardList
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				case 216:
					NGUITools.SetActive(tutorialObject[5], true);	// enhance
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
				case 218:
					NGUITools.SetActive(tutorialObject[6], true);	// change
					mIsTutorialEnableKey = true;
					GameManager.tutorialIndex++;
					break;
			}
			
			// Setting this lets the next skip or timer call reach ShowTutorialComment.
			mIsTutorialComplete = true;
		}
		else
		{
			// Once step 203's text has advanced the index to 204, a skip plays the background fade
			// instead of the timer. The animation then calls BrightOpenBG, and AfterBrightBG shows
			// comment 204.
			if (GameManager.tutorialIndex == 203)	// brightOpenBG
			{
				mIsTutorialEffect = true;
				UISprite bg = panelTutorial.gameObject.transform.Find("Background").GetComponent<UISprite>();
				bg.gameObject.GetComponent<TweenAlpha>().Play(true);
			}
			else
			{
				// Any other index waits 0.2 s before the next comment. For example, after 110 has
				// advanced to 111, this later shows comment 111.
				Invoke("TutorialCommentComplete", 0.2f);
			}
		}
	}

	private void TutorialCommentComplete()
	{
		// Ignored unless the current line was completed, which stops a stray timer from skipping a
		// step.
		if (!mIsTutorialComplete)
			return;
		
		CancelInvoke("TutorialCommentComplete");
		
		ShowTutorialComment();
	}
	#endregion
	

	
}
