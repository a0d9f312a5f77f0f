/*
 * Runs the main lobby menu. Once the main atlas texture is loaded, it reveals the panels, binds
 * back-key, popup, shop and rewarded-video events, and asks LeagueManager for the league rank
 * summary. A successful summary sets up the league button and car race graphic, then sends the
 * player event poll. The poll's answer drives badges, pack offers, the attendance board, the
 * evaluation prompt, the clan timeline and the first-run tutorial. The private enableClick flag
 * gates most handlers: they clear it, usually wait 0.1 s, and load another menu through LoadUI,
 * which also drops the event bindings.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using tellalix;
using tellalix.protocol;
using WrtSoundEffect;

/// <summary>
/// Holds the lobby's scene references as inspector fields, plus the state shared between the
/// polling answer, the tutorial steps and the button handlers. Start reads transform.parent as the
/// object that loaded prefabs are added under.
/// </summary>
public class UIMain : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives this instance. InitInstance assigns it only while it is null, so
	/// later UIMain instances reuse the first shop manager found under Panel-Shop.
	/// </summary>
	private static ShopUIManager shopUIManager;
	/// <summary>
	/// Parent object captured in Start; LoadOption adds loaded prefabs under it.
	/// </summary>
	private GameObject goCamera;
	
	public GameObject m_goMissionButton;
	public GameObject goLeagueButton;
	public GameObject m_goLeagueLockButton;
	public GameObject goChallengeCup;
	public GameObject m_goChallengeCupLockButton;
	
	public GameObject m_goClanButton;
	public GameObject m_goClanButtonLock;

	/// <summary>
	/// The slide and dim covers swap visibility each time the mid-button tween finishes, in
	/// OnFinishButtonSliding. m_twMidButtons is played forward by OnClickSlideCover and back by
	/// OnClickDimmCover.
	/// </summary>
	public GameObject m_goSlideCover;
	public GameObject m_goDimmCover;
	public TweenPosition m_twMidButtons;

	/// <summary>
	/// Shown by OnMainEventPolling when GameManager.isNewArticle is set, and hidden again by
	/// BoardButtonClickEffect before the article page opens.
	/// </summary>
	public GameObject m_goBoardBtnBadge;

	public GameObject m_goGoogleLoginButton;
	public GameObject m_goAppleLoginButton;

	/// <summary>
	/// Group toggled by OnMoreButtonClicked, which also lays out the event, practice and bluetooth
	/// buttons and m_trMoreGroupBg. The options, event code and title car handlers close it first.
	/// </summary>
	public GameObject m_goMoreButtonGroup;
	public GameObject m_goCollectionButton;
	public GameObject m_goSubCollectionButton;
	public GameObject m_goPracticeButton;
	public GameObject m_goEventButton;
	public GameObject m_goBlueToothButton;
	public Transform m_trMoreGroupBg;

	/// <summary>
	/// The polling answer switches its Sprite_state_ing and Sprite_state_end children depending on
	/// whether DailyQuestManager reports a quest.
	/// </summary>
	public GameObject m_goDailyQuestMainButton;
	public UISprite m_spMessageBadge;
	public UILabel m_lbMessageBadgeCnt;
	public UISprite m_spAchieveBadge;

	public GameObject goCarList;
	public GameObject goRankIndicatorList;
	/// <summary>
	/// Rank number sprites set by CarTween at indexes 1 to 6 and faded in by StartShowRankNumber;
	/// index 0 is never written.
	/// </summary>
	GameObject[] goRankNumList = new GameObject[7];

	public UIAtlas atlasMain;

	public UILabel labelPlayerLv;
	public UISlider sliderPlayerExp;
	public UILabel labelPlayerGem;
	public UILabel labelPlayerCoin;
	public UILabel labelPlayerName;
	public UILabel labelParts;
	public UILabel labelMessage;
	public UILabel labelOption;
	public UILabel labelGarage;
	
	public GameObject m_goLeagueCloseAni;

	public GameObject m_goOperator_dalvotix;
	public GameObject m_goOperator_cylarix;
	public GameObject goOperatorToolTip;
	public UILabel labelToolTip;

	/// <summary>
	/// Input gate read by nearly every handler. It starts false, so the screen ignores taps until a
	/// step after polling sets it: ShowEvaluatePopup, ShowStarterPackForce or a closed popup. A
	/// handler that starts a transition clears it, so a second tap cannot start another one.
	/// </summary>
	private bool enableClick;

	private PopupUIManager popupUIManager;
	
	/// <summary>
	/// Cached from DataManager on the first InitInstance and kept static across instances; the
	/// player labels read level, stars and coins through it.
	/// </summary>
	private static PlayerDataManager playerMgrInstance = null;

	//daily reward
	public GameObject m_goPanelDailyReward;
	public GameObject m_goDayRewardInfoItem;
	public GameObject m_goDailyRewardBg;
	public UILabel m_lbDailyRewardTitle;

	public GameObject m_goDailyRewardPopup;
	public UILabel m_lbDailyRewardPopupTitle;
	public UILabel m_lbDailyRewardPopupDesc;

	//Evaluate
	public GameObject m_goEvaluationPopup;
	public GameObject m_goEvalAppleOkButton;
	public GameObject m_goEvalGoogleOkButton;

	/// <summary>
	/// Local positions of the attendance board cells, 4 rows by 7 columns, filled by
	/// InitDailyReward. Day n goes to row (n-1)/7, column (n-1)%7.
	/// </summary>
	private Vector3[,] m_vecDailyItemPosition = new Vector3[4,7];
	/// <summary>
	/// Attendance reward table, taken from the polling answer only when a day was counted and
	/// tutorial is 0. InitDailyReward adds no cells while it is null.
	/// </summary>
	private game_daily_reward_table_info m_dailyRewardTable;
	private game_daily_mission_info m_dailyQuestInfo;
	/// <summary>
	/// Stamp of the day counted in this session. InitDailyReward prepares it hidden with disabled
	/// tweens, and ShowDailyRewardStampAndPopup activates and plays it.
	/// </summary>
	private GameObject m_goDailyRewardStamp;

	//Event Code
	public UIPanel m_plEventCodePopup;
	public UIInput m_ipCodeInput_1;
	public UIInput m_ipCodeInput_2;
	public UIInput m_ipCodeInput_3;
	public UIInput m_ipCodeInput_4;
	public UILabel m_lbEventDesc;

	//Clan & TimeLine Info
	private int max_clan_mission_no = -1;
	/// <summary>
	/// Clan number from the poll. 0 makes InitClanTime close an existing timeline session, and the
	/// value is handed to the timeline object when it loads.
	/// </summary>
	private int mClanNo = 0;
	private int mClanNewbieCount = 0;

	private GameObject goTimeline;
	/// <summary>
	/// Closed and open x positions of the timeline, multiplied by PanelBG's x scale wherever they
	/// are used; with scale 1 the timeline slides from -945 to -256.
	/// </summary>
	private float timelinePosX = -945f;
	private float timelineToX = -256f;

	//Title Car & Lineup
	public UITexture m_txTitleCar;
	public UITexture m_txTitleCarOffLoadRain;
	public UITexture m_txTitleCarOffLoad;
	public UITexture m_txTitleCarOnLoad;
	public UITexture m_txTitleCarOnLoadRain;
	public MiniGestureRecognizer m_rotateMgr;
	public GameObject m_goQuickStart;
	public GameObject m_goCarInfoAndButtons;
	public GameObject m_goLineup;
	public LineupTrigger m_ltOn;
	public LineupTrigger m_ltOff;
	public LineupTrigger m_ltOnRain;
	public LineupTrigger m_ltOffRain;
	public GameObject m_goShortCarInfo;
	/// <summary>
	/// True while the lineup strip is open. SetShortCarInfo only fills the short info when it is
	/// false, and OnFinishLineupSliding reads it once the slide ends.
	/// </summary>
	private bool turnOnLinup;

	//Option Popup
	private GameObject goOptions;
	
	//Tutorial
	public UIPanel panelTutorial;
	public GameObject[] tutorialCharacter;
	public GameObject[] tutorialObject;
	public UISprite tutorialBackground;
	public UILabel labelTutorial;
	/// <summary>
	/// Localized text of the current tutorial step, built in ShowTutorialComment and written to
	/// labelTutorial by LoadString or SkipTutorialComment.
	/// </summary>
	string fullComment = string.Empty;

	/// <summary>
	/// mIsTutorialEffect makes ShowTutorialComment, SkipTutorialComment and TutorialCommentComplete
	/// return while an animation plays. mIsTutorialSkip marks that the step's full text is already
	/// shown, so the next tap advances. mIsTutorialComplete must be true before ShowTutorialComment
	/// starts another step.
	/// </summary>
	private bool mIsTutorialEffect = false;
	private bool mIsTutorialSkip = false;
	private bool mIsTutorialComplete = false;

	public UIPanel panelTutorialEx;
	public GameObject[] tutorialExObj;

	public UITexture operatorIcon;

	/// <summary>
	/// Rotation of the league tooltip. DisplayLeaueTooltip shows one kind per call and moves to the
	/// next member, wrapping from Normal3 back to Rank.
	/// </summary>
	enum TooltipState
	{
		Rank,
		Normal1,
		UpDown,
		Normal2,
		Remain,
		Normal3
	}

	/// <summary>
	/// Starts at Rank, the enum's first member and so the field's default value.
	/// </summary>
	TooltipState tooltipState;

	/// <summary>
	/// Localization keys. DisplayLeaueTooltip picks one at random from the list that matches the
	/// tooltip state and the player's rank or class rating.
	/// </summary>
	List<string> rank1TipList = new List<string>()
	{
		"MAIN_DIALOG_1ST_01"
		, "MAIN_DIALOG_1ST_02"
	};

	List<string> rankTipList = new List<string>()
	{
		"MAIN_DIALOG_NOT1ST_01"
		, "MAIN_DIALOG_NOT1ST_02"
	};

	List<string> upTipList = new List<string>()
	{
		"MAIN_DIALOG_UPG_01"
		, "MAIN_DIALOG_UPG_02"
		, "MAIN_DIALOG_UPG_03"
	};

	List<string> downTipList = new List<string>()
	{
		"MAIN_DIALOG_DOG_01"
		, "MAIN_DIALOG_DOG_02"
		, "MAIN_DIALOG_DOG_03"
	};

	List<string> stayTipList = new List<string>()
	{
		"MAIN_DIALOG_STA_01"
		, "MAIN_DIALOG_STA_02"
		, "MAIN_DIALOG_STA_03"
	};

	List<string> normalTipList = new List<string>()
	{
		"MAIN_DIALOG_GENERAL_01"
		, "MAIN_DIALOG_GENERAL_02"
		, "MAIN_DIALOG_GENERAL_03"
		, "MAIN_DIALOG_GENERAL_04"
		, "MAIN_DIALOG_GENERAL_05"
		, "MAIN_DIALOG_GENERAL_06"
		, "MAIN_DIALOG_GENERAL_07"
		, "MAIN_DIALOG_GENERAL_08"
		, "MAIN_DIALOG_GENERAL_09"
		, "MAIN_DIALOG_GENERAL_10"
		, "MAIN_DIALOG_GENERAL_11"
		, "MAIN_DIALOG_GENERAL_12"
		, "MAIN_DIALOG_GENERAL_13"
		, "MAIN_DIALOG_GENERAL_14"
		, "MAIN_DIALOG_GENERAL_15"
		, "MAIN_DIALOG_GENERAL_16"
		, "MAIN_DIALOG_GENERAL_17"
		, "MAIN_DIALOG_GENERAL_18"
		, "MAIN_DIALOG_GENERAL_19"
		, "MAIN_DIALOG_GENERAL_20"
		, "MAIN_DIALOG_GENERAL_21"
		, "MAIN_DIALOG_GENERAL_22"
		, "MAIN_DIALOG_GENERAL_23"
	};

	/// <summary>
	/// Set by the polling answer when a reachable cup is new. InitChallengeStatus, called after
	/// that answer, then lights the cup badge.
	/// </summary>
	private bool m_needCupNewBadge = false;

	private int packRemainTime;
	/// <summary>
	/// Remaining time of the current pack offer, read from the poll. It sets the starter pack close
	/// time and feeds the sand clock in ShowStarterPack.
	/// </summary>
	private int packExpiredTime;
	/// <summary>
	/// Slot 0 is the starter pack offer with its TimeIcon clock; slot 1 is the other offer.
	/// RefreshPackInfo and PackEventClose show one slot and hide the other.
	/// </summary>
	public GameObject[] packItemObject;
	/// <summary>
	/// Clock of the running starter pack offer. RefreshPackInfo, PackEventClose and
	/// RemovePopupDelegate each unhook its closeTimeEvent and close it before clearing the field.
	/// </summary>
	private RemainTimeClockManager mRemainSandClock;
	
	//Super Sonic
	private bool mIsBeforeBgmMute;
	/// <summary>
	/// Mirrors the ad SDK's availability event; ShowFreeTrophyAd also asks Supersonic.Agent
	/// directly before showing a video.
	/// </summary>
	private bool rewardedVideoAvailability = false;
	
	void Awake()
	{

	}// Awake()

	// Use this for initialization
	void Start()
	{
		// The parent object is kept as goCamera so LoadOption can add prefabs beside this menu.
		goCamera = transform.parent.gameObject;
		// Starts the rewarded-video SDK with the player's ID as the user identifier; the matching
		// events are subscribed later, in AddPopupDelegate.
		Supersonic.Agent.initRewardedVideo("YOUR_SUPERSONIC_APP_KEY", AuthConnector.playerID.ToString());
		
		// Everything else waits for the atlas: LoadAtlas reveals the panels and only then calls
		// InitInstance.
		StartCoroutine(LoadAtlas());
	}// Start()

	/// <summary>
	/// Set while the options popup is open so CloseGameOption can unsubscribe from it; cleared to
	/// null there.
	/// </summary>
	private GameOptionsUIManager gameOptionUIManager;

	/// <summary>
	/// Second stage of startup, run from LoadAtlas once the panels are visible. It caches the
	/// managers, binds events and sets first-run shines, then starts the garage load and the league
	/// request that leads to polling.
	/// </summary>
	private void InitInstance()
	{
	    if (playerMgrInstance == null)
	    {
	        playerMgrInstance = DataManager.instance.playerManager;
	    }

	    // Panel-Shop is looked up on every call, but its manager is only taken while the static
	    // field is still null.
	    UIPanel shopPanel = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();
	    if (shopUIManager == null)
	    {
	        shopUIManager = shopPanel.GetComponent<ShopUIManager>();
	    }

	    UIPanel goPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
	    // The popup manager is refreshed on every call, unlike the shop manager.
	    popupUIManager = goPanel.GetComponent<PopupUIManager>();

	    // Must follow the two lookups above, since it subscribes to events on both managers.
	    AddPopupDelegate();

	    //first time shines
	    if(Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_MISSION_ENTER))
	    {
	        // Once the first mission entry is recorded, the shine is hidden. Before that, the
	        // shine and badge are shown only at tutorial 0.
	        m_goMissionButton.transform.Find("shine").gameObject.SetActive(false);
	    }
	    else
	    {
	        if (DataManager.instance.tutorial == 0)
	        {
	            m_goMissionButton.transform.Find("shine").gameObject.SetActive(true);
	            m_goMissionButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
	        }
	    }

	    // RankData drops its practice data each time the lobby initialises.
	    RankData.instance.UnloadPracticeData();

	    // Runs as its own coroutine, so the car textures load while the steps below continue.
	    StartCoroutine(InitMainGarage());
	    InitPlayerValue();
	    // Only sends the request; the rest of the league setup and the event poll happen in
	    // OnLeagueRaceRankSummary.
	    InitLeagueStatus();
	    InitClanStatus();

	    // m_goAppleLoginButton starts hidden, and Update keeps it hidden whenever the login type
	    // is not 1.
	    m_goGoogleLoginButton.SetActive(true);
	    m_goAppleLoginButton.SetActive(false);
		
		m_spAchieveBadge.gameObject.SetActive(false);
	    m_spMessageBadge.gameObject.SetActive(false);

	    // The event popup is requested only at tutorial 0 and while GameManager.isShowEventPopup
	    // is false.
	    if (DataManager.instance.tutorial == 0 && GameManager.isShowEventPopup == false)
	    {
	        WRTCylarixHubListener.instance.ShowEventPopup();
	    }
	}

	/// <summary>
	/// Loads the four lineup car icons one after another, for the ON, OFF, ONRAIN and OFFRAIN
	/// slots. It then marks slots with no car, selects the last picked slot and refreshes the short
	/// car info.
	/// </summary>
	IEnumerator InitMainGarage()
	{
	    yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", LineupManager.instance.onload_carNo.ToString(),
			(texture) =>
			{
                if (m_txTitleCarOnLoad != null)
                {
                    // Each icon gets its own new material with the Unlit/Transparent Colored
                    // shader before the texture is assigned.
                    m_txTitleCarOnLoad.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    m_txTitleCarOnLoad.mainTexture = texture;
                    NGUITools.SetActive(m_txTitleCarOnLoad.gameObject, true);
                }
			}));

		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", LineupManager.instance.offload_carNo.ToString(),
			(texture) =>
			{
                if (m_txTitleCarOffLoad != null)
                {
                    m_txTitleCarOffLoad.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    m_txTitleCarOffLoad.mainTexture = texture;
                    NGUITools.SetActive(m_txTitleCarOffLoad.gameObject, true);
                }
			}));

		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", LineupManager.instance.onload_rain_carNo.ToString(),
			(texture) =>
			{
                if (m_txTitleCarOnLoadRain != null)
                {
                    m_txTitleCarOnLoadRain.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    m_txTitleCarOnLoadRain.mainTexture = texture;
                    NGUITools.SetActive(m_txTitleCarOnLoadRain.gameObject, true);
                }
			}));

		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", LineupManager.instance.offload_rain_carNo.ToString(),
			(texture) =>
			{
                if (m_txTitleCarOffLoadRain != null)
                {
                    m_txTitleCarOffLoadRain.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    m_txTitleCarOffLoadRain.mainTexture = texture;
                    NGUITools.SetActive(m_txTitleCarOffLoadRain.gameObject, true);
                }
			}));

		// Every empty marker is hidden first. The checks below turn it back on only for slots
		// whose LineupTrigger rejects the car number.
		m_txTitleCarOnLoad.transform.Find("Sprite_empty").gameObject.SetActive(false);
		m_txTitleCarOffLoad.transform.Find("Sprite_empty").gameObject.SetActive(false);
		m_txTitleCarOnLoadRain.transform.Find("Sprite_empty").gameObject.SetActive(false);
		m_txTitleCarOffLoadRain.transform.Find("Sprite_empty").gameObject.SetActive(false);

        // When SetCarInfo returns false, the texture is disabled and the slot's empty marker shows
        // in its place.
        if (m_ltOn.SetCarInfo(LineupManager.instance.onload_carNo, LineupManager.roadType.ON) == false)
        {
        	m_txTitleCarOnLoad.enabled = false;
	        m_txTitleCarOnLoad.transform.Find("Sprite_empty").gameObject.SetActive(true);
        }

        if (m_ltOff.SetCarInfo(LineupManager.instance.offload_carNo, LineupManager.roadType.OFF) == false)
        {
        	m_txTitleCarOffLoad.enabled = false;
	        m_txTitleCarOffLoad.transform.Find("Sprite_empty").gameObject.SetActive(true);
        }

        if (m_ltOnRain.SetCarInfo(LineupManager.instance.onload_rain_carNo, LineupManager.roadType.ONRAIN) == false)
        {
        	m_txTitleCarOnLoadRain.enabled = false;
	        m_txTitleCarOnLoadRain.transform.Find("Sprite_empty").gameObject.SetActive(true);
        }

        if (m_ltOffRain.SetCarInfo(LineupManager.instance.offload_rain_carNo, LineupManager.roadType.OFFRAIN) == false)
        {
        	m_txTitleCarOffLoadRain.enabled = false;
	        m_txTitleCarOffLoadRain.transform.Find("Sprite_empty").gameObject.SetActive(true);
        }

		yield return new WaitForSeconds(0.1f);

		// Turns on the toggle matching LineupManager.last_pick_type after a 0.1 s pause; any other
		// value falls back to the ON slot.
		switch(LineupManager.instance.last_pick_type)
		{
			case LineupManager.roadType.ON:
				m_ltOn.GetComponent<UIToggle>().value = true;
				break;
			case LineupManager.roadType.OFF:
				m_ltOff.GetComponent<UIToggle>().value = true;
				break;
			case LineupManager.roadType.ONRAIN:
				m_ltOnRain.GetComponent<UIToggle>().value = true;
				break;
			case LineupManager.roadType.OFFRAIN:
				m_ltOffRain.GetComponent<UIToggle>().value = true;
				break;
			default:
				m_ltOn.GetComponent<UIToggle>().value = true;
				break;
		}

        // Runs last, so the short info reflects the selected slot after the toggles are set.
        SetShortCarInfo();

	}

	/// <summary>
	/// Resumes the tutorial at its first step. It shows the speech background that
	/// OnMainEventPolling hid, clears the effect flag, and marks the previous step complete so
	/// ShowTutorialComment proceeds.
	/// </summary>
	public void ShowFirstTutorial()
	{
		UISprite tutorialBG = tutorialCharacter[1].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
        NGUITools.SetActive(tutorialBG.gameObject, true);

        mIsTutorialEffect = false;
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}

	/// <summary>
	/// Waits 0.5 s via Invoke before AfterBrightBG resumes the tutorial. In the sequence traced at
	/// SkipTutorialComment, this follows the background tween started at index 105.
	/// </summary>
	public void BrightOpenBG()
	{
		Invoke("AfterBrightBG", 0.5f);
	}

	/// <summary>
	/// Cancels any other pending call, clears the effect flag and shows the comment for the current
	/// tutorialIndex.
	/// </summary>
	public void AfterBrightBG()
	{
		CancelInvoke("AfterBrightBG");

		mIsTutorialEffect = false;
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}

	/// <summary>
	/// Starts one tutorial step. It does nothing while an effect plays or before the previous step
	/// is complete. Otherwise it clears both flags, looks up the text for
	/// GameManager.tutorialIndex, picks the guide character and schedules LoadString 0.1 s later.
	/// </summary>
	private void ShowTutorialComment()
	{
		if (mIsTutorialEffect == true || mIsTutorialComplete == false)
			return;
		
		mIsTutorialComplete = false;
        mIsTutorialSkip = false;

        NGUITools.SetActive(tutorialObject[0], false);
        // The key is TUTODIAL_ followed by the index, for example TUTODIAL_105.
        string key = string.Format("TUTODIAL_{0}", GameManager.tutorialIndex);
		fullComment = Localization.Localize(key);
        labelTutorial.text = string.Empty;

		// Step 101 uses the second character; steps 105 and 106 use the first. Each shows
		// GuideIcon and hides GuideIcon2, and other indexes leave the characters as they were.
		switch(GameManager.tutorialIndex)
		{
		    case 101:
		        NGUITools.SetActive(tutorialCharacter[0], false);
		        NGUITools.SetActive(tutorialCharacter[1], true);
		        
				UITexture textureIcon = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
		        UITexture textureIcon2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
		        textureIcon.gameObject.SetActive(true);
		        textureIcon2.gameObject.SetActive(false);
		        break;
		    case 105:
			case 106:
				NGUITools.SetActive(tutorialCharacter[0], true);
		        NGUITools.SetActive(tutorialCharacter[1], false);
		        
				UITexture textureIconA = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
		        UITexture textureIconA2 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
		        textureIconA.gameObject.SetActive(true);
		        textureIconA2.gameObject.SetActive(false);
		        break;
		}

		// A tap within this delay runs SkipTutorialComment first, which cancels this Invoke.
		Invoke("LoadString", 0.1f);
	}

	void LoadString()
	{
		// Stops when a tap already showed this step's text and finished it.
		if (mIsTutorialSkip && mIsTutorialComplete)
            return;

		labelTutorial.text = fullComment;
		// Goes through the same path as a tap, so the step advances whether or not the player
		// taps.
		SkipTutorialComment();
	}

	/// <summary>
	/// Two-phase tap handler. The first call per step shows the full text and advances the index:
	/// 101 becomes 105, 105 becomes 106, and at 106 it dims the background to 0.7, slides the mid
	/// buttons and sets the effect flag. A second call at index 105 plays the background alpha
	/// tween; at other indexes it runs TutorialCommentComplete after 0.2 s. Trace: after step 101
	/// the index is 105, so a tap plays the tween; after step 105 the index is 106, so a tap waits
	/// 0.2 s and shows step 106.
	/// </summary>
	public void SkipTutorialComment()
	{
		if (mIsTutorialEffect == true)
			return;

		// The background is looked up on each call; it is dimmed at step 106 and its TweenAlpha is
		// played in the second phase at index 105.
		UISprite didmBackground = panelTutorial.gameObject.transform.Find("Background").GetComponent<UISprite>();
		
		if (mIsTutorialSkip == false)
		{
			mIsTutorialSkip = true;

			// Stops a pending LoadString from writing the text a second time.
			CancelInvoke("LoadString");
		
			labelTutorial.text = fullComment;
			switch(GameManager.tutorialIndex)
			{
				case 101:
					NGUITools.SetActive(tutorialObject[0], true);
					GameManager.tutorialIndex = 105;
					break;
				case 105:
					NGUITools.SetActive(tutorialObject[0], true);
					GameManager.tutorialIndex++;
					break;
				case 106:
					didmBackground.alpha = 0.7f;
					// OnClickSlideCover returns early while enableClick is false, so the slide
					// happens only when input is enabled at this point.
					OnClickSlideCover();

					NGUITools.SetActive(tutorialObject[1], true);
					mIsTutorialEffect = true;
					break;
			}
			
			// Marks the step finished, so the next ShowTutorialComment is allowed to run.
			mIsTutorialComplete = true;
		}
		else
		{
			// Index 105 here means step 101 has just finished, because the first phase already
			// advanced the index.
			if (GameManager.tutorialIndex == 105)
			{
				mIsTutorialEffect = true;
				didmBackground.gameObject.GetComponent<TweenAlpha>().Play(true);
			}
			else
			{
				// Steps other than the one before 105 continue on their own after 0.2 s.
				Invoke("TutorialCommentComplete", 0.2f);
			}
		}
	}

	/// <summary>
	/// Reveals the arrow on tutorial object 1, which step 106 made visible.
	/// </summary>
	public void SlideTutorialMissionButtonComplete()
	{
		GameObject goArrow = tutorialObject[1].transform.Find("ArrowIcon").gameObject;
		goArrow.SetActive(true);
	}

	/// <summary>
	/// Checks the same two flags as ShowTutorialComment, cancels duplicates of itself, then starts
	/// the next step.
	/// </summary>
	private void TutorialCommentComplete()
	{
		if (mIsTutorialEffect == true || mIsTutorialComplete == false)
			return;
	
		CancelInvoke("TutorialCommentComplete");
	
		ShowTutorialComment();
	}

	/// <summary>
	/// Shows extra tutorial object 0 and blocks input until CloseTutorialEx. Both callers set
	/// isExTutorial1 and the ExTutorial1 preference first, so it runs only while that flag is
	/// false.
	/// </summary>
	private void ShowTutorialEx1()
	{
		enableClick = false;
		panelTutorialEx.gameObject.SetActive(true);

		tutorialExObj[0].SetActive(true);
		tutorialExObj[1].SetActive(false);

		UITexture helpIcon = panelTutorialEx.gameObject.transform.Find("UI-Default/GuideIcon").GetComponent<UITexture>();
        UITexture helpIcon2 = panelTutorialEx.gameObject.transform.Find("UI-Default/GuideIcon2").GetComponent<UITexture>();
        helpIcon2.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides either extra tutorial panel and gives input back.
	/// </summary>
	public void CloseTutorialEx()
	{
		panelTutorialEx.gameObject.SetActive(false);
		enableClick = true;
	}

	/// <summary>
	/// Same as ShowTutorialEx1 but with object 1. OnClickTitleCar calls it on the first title car
	/// tap, guarded by isExTutorial2.
	/// </summary>
	private void ShowTutorialEx2()
	{
		enableClick = false;
		panelTutorialEx.gameObject.SetActive(true);

		tutorialExObj[0].SetActive(false);
		tutorialExObj[1].SetActive(true);

		UITexture helpIcon = panelTutorialEx.gameObject.transform.Find("UI-Default/GuideIcon").GetComponent<UITexture>();
        UITexture helpIcon2 = panelTutorialEx.gameObject.transform.Find("UI-Default/GuideIcon2").GetComponent<UITexture>();
        helpIcon2.gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits for the main atlas texture before activating the panels, so sprites from that atlas
	/// first appear with a texture, and only then runs InitInstance.
	/// </summary>
	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtalsTexture(atlasMain, "MainAtlas"));
	
		transform.Find("PanelBot").gameObject.SetActive(true);
		transform.Find("PanelMid").gameObject.SetActive(true);
		transform.Find("PanelButtons").gameObject.SetActive(true);
		m_goCollectionButton.SetActive(true);
		transform.Find("PanelBG").gameObject.SetActive(true);
		transform.Find("PanelTop").gameObject.SetActive(true);
	
	    WRTCylarixHubListener.instance.HasNewArticle();
	    InitInstance();
	    yield return null;
	}

	/// <summary>
	/// Loads the texture from the UIAtlasTexture bundle and puts it on the atlas's sprite material.
	/// </summary>
	IEnumerator LoadAtalsTexture(UIAtlas atlas, string fileName)
	{
	    yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (texture) =>
	    {
	        atlas.spriteMaterial.mainTexture = texture;
	    }));
	}
	
	/// <summary>
	/// Checked every frame: whenever the login type is not 1, m_goAppleLoginButton is hidden.
	/// </summary>
	void Update()
	{
	    if (CylarixHubPlugin.GetLoginType() != 1)
	    {
	        if (m_goAppleLoginButton.activeSelf == true)
	        {
	            m_goAppleLoginButton.SetActive(false);
	        }
	    }
	}
	
	/// <summary>
	/// Back key handler bound in AddPopupDelegate. It does nothing while input is blocked or while
	/// a single or choose popup is open. Otherwise it closes the first open overlay in this order:
	/// evaluation, event code, open timeline, shop, daily reward popup, attendance board, daily
	/// quest. An open options popup swallows the press, and with nothing open it asks to quit.
	/// </summary>
	void OnBackKey()
	{
		if (!enableClick)
			return;
	
	    if (popupUIManager != null)
	    {
	        if (popupUIManager.choosePopup.activeInHierarchy)
	        {
	            return;
	        }

	        if (popupUIManager.singlePopup.activeInHierarchy)
	        {
	            return;
	        }
	    }

		// An open pack item makes an open shop or pack offer close. The chain still continues below,
		// and stops at the shop check if one was open before this press.
		bool wasShopOpen = shopUIManager.isOpenShop || shopUIManager.uiStarterPack.activeSelf || shopUIManager.uiMonthlyPack.activeSelf;
		for(int i=0; i<packItemObject.Length; i++)
		{
			if (wasShopOpen && packItemObject[i].activeSelf == true)
			{
				shopUIManager.CloseShop();
				break;
			}
		}

	    // From here, the first open overlay found is closed and the handler returns, so one press
	    // closes one thing.
	    if (m_goEvaluationPopup.activeInHierarchy == true)
	    {
	        OnEvaluateCloseButton();
	        return;
	    }

		if (m_plEventCodePopup.gameObject.activeInHierarchy == true)
		{
			OnEventCloseButtonClicked();
			return;
		}

		// An open timeline is closed by sending OnClick to its handle. That runs whichever
		// one-shot delegate is registered there, which is OnHandleClose while the timeline is
		// open.
		if (goTimeline.transform.Find("BgPanel").gameObject.activeInHierarchy == true)
		{
			UIEventTrigger triggerHandle = NGUITools.AddMissingComponent<UIEventTrigger> (goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").gameObject);
			triggerHandle.SendMessage("OnClick");
			return;
		}

		// A shop that was open at the press consumes it here, after the overlays above.
		if (wasShopOpen)
			return;

	    if (m_goDailyRewardPopup.activeInHierarchy == true)
	    {
	        OnDailyRewardPopupButton();
	        return;
	    }

		if (m_goPanelDailyReward.activeInHierarchy == true)
		{
			DailyRewardClose();
			return;
		}

	    // The daily quest panel is hidden directly rather than through UIDailyQuest.
	    if (m_dqDailyQuest.gameObject.activeInHierarchy == true)
	    {
	        m_dqDailyQuest.gameObject.SetActive(false);

	        return;
	    }

		// While the options popup is active, the press is ignored.
		if (goOptions != null)
		{
		    if (goOptions.activeInHierarchy)
		    {
		        return;
		    }
		}
		
		// Nothing else is open, so it asks to quit; OnRightBtn calls Application.Quit for this
		// popup type.
		popupUIManager.OpenChoosePopup(Localization.Localize("QUIT_TITLE"), Localization.Localize("QUIT_DESC"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_BACKKEY_APP_QUIT);
	}

	#region Daily Reward
	/// <summary>
	/// Builds the attendance board. rewardCnt is the number of days counted: earlier days get a
	/// stamp and dim, the day equal to it gets a hidden, pre-set stamp animation, and later days
	/// get neither. Each cell shows the item count, the day number and an icon chosen by item
	/// number.
	/// </summary>
	void InitDailyReward(int rewardCnt)
	{
		int i,j;

		for (i=0; i<4; i++)
		{
			for (j=0; j<7; j++)
			{
				// Cell (i, j) sits at x = -388 + 129j, y = 172 - 92i. For day 9, row 1 column 1,
				// that is (-259, 80). The grid holds days 1 to 28.
				m_vecDailyItemPosition[i,j] = new Vector3(-388+129*j, 172+-92*i, 0); 
			}	
		}

		// Server-adjusted current time, using the gap set from the polling answer's DIFF_TIMEGAP.
		long curDateTime = Common.Util.GetCurTime();

		curDateTime += Common.Util.timeGap;

		// The title puts the month of that time into the ATTENDENCE_TITLE text.
		m_lbDailyRewardTitle.text = string.Format(Localization.Localize("ATTENDENCE_TITLE"), Common.Util.TimeFormatStringMonth(curDateTime));

		if (m_dailyRewardTable != null)
		{
			// One board cell per day entry; the table key is the day number.
			foreach( KeyValuePair<short, game_item_info> curItem in m_dailyRewardTable.GetItemTable() )
			{
				int dayNumber = curItem.Key;

				int itemNo = 0;
				int itemCnt = 0;

				// Only the last pair in the day's item table is kept, so each cell shows one item.
				foreach( KeyValuePair<short, int> vPair in curItem.Value.GetItemTable() )
				{
					itemNo = vPair.Key;
					itemCnt = vPair.Value;
				}

				// Each call adds new cells under the board.
				GameObject goItem = NGUITools.AddChild(m_goPanelDailyReward, m_goDayRewardInfoItem);

				UILabel rewardCntLabel = goItem.transform.Find("Label_reward_cnt").GetComponent<UILabel>();
				UILabel dayCntLabel = goItem.transform.Find("Label_day_cnt").GetComponent<UILabel>();

				GameObject goDailyReward = goItem.transform.Find("Rewards").gameObject;

				GameObject goRewardStamp = goItem.transform.Find("Sprite_reward_stamp").gameObject;
				GameObject goRewardDim = goItem.transform.Find("Sprite_dim").gameObject;

				UITexture textureCarIcon = goDailyReward.transform.Find("Texture_car_icon").GetComponent<UITexture>();

				textureCarIcon.gameObject.SetActive(false);

				// Example with rewardCnt 5: days 1 to 4 get stamp and dim, day 5 gets the animated
				// stamp, and day 6 onward gets neither.
				if (rewardCnt > dayNumber)
				{
					goRewardStamp.SetActive(true);
					goRewardDim.SetActive(true);
				}
				else
				{
					if (rewardCnt == dayNumber)
					{
						// The stamp starts 12 times larger and transparent. After a 0.3 s delay it
						// shrinks to scale 1 and fades in, each over 0.3 s.
						goRewardStamp.transform.localScale = new Vector3(12f,12f,12f);
						TweenScale twStamp = NGUITools.AddMissingComponent<TweenScale>(goRewardStamp);
						twStamp.from = new Vector3(12f,12f,12f);
						twStamp.to = new Vector3(1f,1f,1f);
						twStamp.duration = 0.3f;
						twStamp.delay = 0.3f;

						TweenAlpha twAlpha = NGUITools.AddMissingComponent<TweenAlpha>(goRewardStamp);
						twAlpha.from = 0.0f;
						twAlpha.to = 1f;
						twAlpha.duration = 0.3f;
						twAlpha.delay = 0.3f;

						// Plays the RANK_PANEL sound when the stamp's scale tween ends.
						EventDelegate.Add(twStamp.onFinished, EndOfStampAni);

						// The tweens stay disabled and the stamp inactive until
						// ShowDailyRewardStampAndPopup turns them on.
						twAlpha.enabled = false;
						twStamp.enabled = false;

						goRewardStamp.GetComponent<UISprite>().alpha = 0.0f;
		
						m_goDailyRewardStamp = goRewardStamp;

						// The current day is dimmed at once, before its stamp appears.
						goRewardDim.SetActive(true);
						goRewardStamp.SetActive(false);
					}
					else
						goRewardStamp.SetActive(false);
				}

				rewardCntLabel.text = "x" + itemCnt.ToString();
				rewardCntLabel.gameObject.SetActive(true);

				dayCntLabel.text = dayNumber.ToString();
				dayCntLabel.gameObject.SetActive(true);

				// EXP_CLASS4 to EXP_CLASS1 map to sprites comm_class_c3 down to comm_class_c0; any
				// other item number is checked as a car card.
				switch (itemNo)
				{
					case (int)ETC_ITEM.COIN:
						goDailyReward.transform.Find("Sprite_reward_coin").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.STAR:
						goDailyReward.transform.Find("Sprite_reward_trophy").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.CLOVER:
						goDailyReward.transform.Find("Sprite_reward_clover").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.GASOLINE:
						goDailyReward.transform.Find("Sprite_reward_gasoline").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.COUPON:
						goDailyReward.transform.Find("Sprite_reward_coupon").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.EXP_CLASS4:
						goDailyReward.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c3";
						goDailyReward.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.EXP_CLASS3:
						goDailyReward.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c2";
						goDailyReward.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.EXP_CLASS2:
						goDailyReward.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c1";
						goDailyReward.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					case (int)ETC_ITEM.EXP_CLASS1:
						goDailyReward.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c0";
						goDailyReward.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					default:
						// A car card shows an icon only when its item number ends in 1 or 2;
						// others keep the icon hidden.
						if (GarageDataManager.instance.IsValidCarCard((short)itemNo))
						{
							if (itemNo % 10 == 1 || itemNo % 10 == 2)
							{
								StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_"+itemNo.ToString(),(texture) =>
								{
								    textureCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
								    textureCarIcon.mainTexture = texture;
								    textureCarIcon.gameObject.SetActive(true);

									// Class is the thousands part of the item number: for item
									// 3021 that is 3, so the grade sprite is popup_c2.
									int carClass = itemNo / 1000;
									textureCarIcon.transform.Find("Sprite_grade").GetComponent<UISprite>().spriteName = "popup_c" + (carClass-1).ToString();
								}));
							}
						}
					
						break;
				}

            	// Example, day 15: row 14/7 = 2 and column 14%7 = 0, giving position (-388, -12).
            	goItem.transform.localPosition = m_vecDailyItemPosition[(dayNumber-1) / 7, (dayNumber-1) % 7];

            	goItem.SetActive(true);
			}
		}

        m_goPanelDailyReward.SetActive(true);
	}

	/// <summary>
	/// Tween finish callback added to the current day's stamp in InitDailyReward.
	/// </summary>
	void EndOfStampAni()
	{
		UISoundEffectPlayer.PlayClip(EffectName.RANK_PANEL);
	}

	void OnDailyRewardCloseButtonClicked()
	{
		StartCoroutine(DailyRewardCloseButtonEffect());
	}

	/// <summary>
	/// Closes the board after 0.1 s.
	/// </summary>
	IEnumerator DailyRewardCloseButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
	
		DailyRewardClose();
	}
	
	/// <summary>
	/// Closing the board continues to the starter pack offer or the first extra tutorial, through
	/// ShowStarterPackForce.
	/// </summary>
	void DailyRewardClose()
	{
		m_goPanelDailyReward.SetActive(false);
		ShowStarterPackForce();
	}
	#endregion

	#region DialyQuest
	public UIDailyQuest m_dqDailyQuest;

	/// <summary>
	/// Delegates to UIDailyQuest; OnBackKey hides its object directly.
	/// </summary>
	public void OnDailyQuestButtonClicked()
	{
		if (!enableClick)
			return;
		
		m_dqDailyQuest.ShowDailyQuest();

	}
	#endregion

	/// <summary>
	/// Blocks input and opens the trophy shop after 0.1 s; input comes back through
	/// ShopCloseButtonClicked.
	/// </summary>
	public void OpenGemShop()
	{
		if (!enableClick)
			return;
		
		enableClick = false;
		
		StartCoroutine(TrophyButtonEffect());
	}

	IEnumerator TrophyButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		// Clearing isBuyPack makes a purchase here only refresh the labels in ShopBuyCompleted,
		// without re-polling.
		ShopDataManager.isBuyPack = false;
		
		shopUIManager.OpenTrophyShop();
	}

	/// <summary>
	/// Formats stars and coins with group separators and no decimals, for example 12345 as 12,345
	/// under an English culture.
	/// </summary>
	public void RefreshPlayerInfo()
	{
		labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
	}

	/// <summary>
	/// Same label refresh as RefreshPlayerInfo, plus re-enabling input.
	/// </summary>
	private void OnShopResult()
	{
		enableClick = true;
		
		labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		
	}
	
	/// <summary>
	/// A pack purchase re-runs the whole event poll, so pack state and rewards come from the
	/// server; other purchases only refresh the labels.
	/// </summary>
	private void ShopBuyCompleted()
	{
		if (ShopDataManager.isBuyPack)
		{
			ShopDataManager.isBuyPack = false;
			
			RequestMainEventPolling(OnMainEventPolling);
		}
		else
		{
			RefreshPlayerInfo();
		}
	}

	/// <summary>
	/// Restores input. The first time the shop closes at tutorial 0, it sets isExTutorial1 and the
	/// ExTutorial1 preference, then shows the first extra tutorial.
	/// </summary>
	private void ShopCloseButtonClicked()
	{
		RefreshPlayerInfo();
		enableClick = true;

		if (GameSettings.instance.isExTutorial1 == false && DataManager.instance.tutorial == 0)
		{
		    GameSettings.instance.isExTutorial1 = true;
		    PlayerPrefs.SetInt("ExTutorial1", 1);
		    ShowTutorialEx1();
		}
	}

	
	/// <summary>
	/// Clan progress 0 shows the lock with the configured opening level, so a level of 10 reads
	/// LV.10. Otherwise the button shows, with shine and badge until the first clan entry is
	/// recorded.
	/// </summary>
	void InitClanStatus()
    {
        if (PlayerDataManager.instance.game_clan_progress == 0)
        {
			m_goClanButton.gameObject.SetActive(false);
			m_goClanButtonLock.SetActive(true);
			int levelLimit = DataManager.instance.gameConfigInfo.GetPropTable((short)eConfigPropIdx.GAME_CLAN_OPEN_LEVEL);
			m_goClanButtonLock.transform.Find("Label_openLv").GetComponent<UILabel>().text = "LV." + levelLimit.ToString();
		}
		else
		{
			if(Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_CLAN_ENTER))
	    	{
	        	m_goClanButton.transform.Find("shine").gameObject.SetActive(false);
	    	}
	    	else
	    	{
		        m_goClanButton.transform.Find("shine").gameObject.SetActive(true);
				m_goClanButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}
			
			m_goClanButton.gameObject.SetActive(true);
			m_goClanButtonLock.SetActive(false);
		}
    }

    /// <summary>
    /// Same pattern for the challenge cup, plus the badge forced on when polling found a new cup;
    /// it runs from OnMainEventPolling after that flag is set.
    /// </summary>
    void InitChallengeStatus()
    {
        if (PlayerDataManager.instance.game_cup_progress == 0)
        {
            goChallengeCup.gameObject.SetActive(false);
            m_goChallengeCupLockButton.SetActive(true);
			int levelLimit = DataManager.instance.gameConfigInfo.GetPropTable((short)eConfigPropIdx.GAME_CUP_OPEN_LEVEL);
			m_goChallengeCupLockButton.transform.Find("Label_openLv").GetComponent<UILabel>().text = "LV." + levelLimit.ToString();
		}
		else
		{
			if(Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_CUP_ENTER))
	    	{
	        	goChallengeCup.transform.Find("shine").gameObject.SetActive(false);
	    	}
	    	else
	    	{
		        goChallengeCup.transform.Find("shine").gameObject.SetActive(true);
				goChallengeCup.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}

			if (m_needCupNewBadge == true)
			{
				goChallengeCup.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}

			goChallengeCup.gameObject.SetActive(true);
			m_goChallengeCupLockButton.SetActive(false);
		}
    }

    /// <summary>
    /// Asks for the rank summary; OnLeagueRaceRankSummary continues the startup.
    /// </summary>
    void InitLeagueStatus()
	{
		LeagueManager.instance.RequestPlayerLeagueRaceRankSummary(OnLeagueRaceRankSummary);
	}

	/// <summary>
	/// Branches on the player's league unlock (game_league_progress) and on
	/// LeagueManager.LeagueProgress. For an unlocked player, values 0 and 3 show a plain button; 2
	/// and 1 show the car race graphic, and 1 adds the season and reward badges. Only a successful
	/// answer leads on to the event poll. A league class error reloads the league data and retries;
	/// other errors show a popup whose OK reloads the main menu.
	/// </summary>
	void OnLeagueRaceRankSummary(int result)
	{
		if (result == (int)eResultCode.RESULT_OK)
		{
			// Locked case: game_league_progress 0 with LeagueProgress 0 or 3 hides the race
			// graphic and shows the level lock.
			if ((PlayerDataManager.instance.game_league_progress == 0 && (LeagueManager.instance.LeagueProgress == 0 || LeagueManager.instance.LeagueProgress == 3)))
			{
				goCarList.SetActive(false);
				goRankIndicatorList.SetActive(false);
				// Its tween is stopped as well, so the indicators do not slide in.
				goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = false;
				goLeagueButton.SetActive(false);
				m_goLeagueLockButton.SetActive(true);
				int levelLimit = DataManager.instance.gameConfigInfo.GetPropTable((short)eConfigPropIdx.GAME_LEAGUE_OPEN_LEVEL);
				m_goLeagueLockButton.transform.Find("Label_openLv").GetComponent<UILabel>().text = "LV." + levelLimit.ToString();
				DisplayLeaueTooltipDefault();
			}
			else if(PlayerDataManager.instance.game_league_progress != 0 && (LeagueManager.instance.LeagueProgress == 0 || LeagueManager.instance.LeagueProgress == 3))
			{
				goCarList.SetActive(false);
				goRankIndicatorList.SetActive(false);
				goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = false;
				goLeagueButton.SetActive(true);
				m_goLeagueLockButton.SetActive(false);
				goLeagueButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
				DisplayLeaueTooltipDefault2();
                //첫시작 표시 구간
			    if(Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_LEAGUE_MAIN_ENTER))
			    {
			        goLeagueButton.transform.Find("shine").gameObject.SetActive(false); 
			    }
			    else
			    {
			        goLeagueButton.transform.Find("shine").gameObject.SetActive(true); 
			    }

			}
			else if(PlayerDataManager.instance.game_league_progress != 0 && LeagueManager.instance.LeagueProgress == 2)
			{
                //아마추어
				goLeagueButton.SetActive(true);
				m_goLeagueLockButton.SetActive(false);
				CarTween();
				DisplayLeaueTooltip();
			}
			else if(PlayerDataManager.instance.game_league_progress != 0 && LeagueManager.instance.LeagueProgress == 1)
			{ 
                //리그일때
				int seasonNo = LeagueManager.instance.leagueInfo.GetPropTable((short)eLeagueProp.LEAGUE_SEASON_NO);

				// A new season number lights the badge and resets the entry stamps.
				if (RankData.instance.IsLeagueButtonNew(seasonNo))
				{
					goLeagueButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
					
					RankData.instance.ResetEnterStamp();
				}

				// Whole days left: 50.5 hours gives day 2, while zero or negative hours give day
				// 0.
				float fHour = LeagueManager.instance.RemainHourFloat;
				int iDay = 0;

				if (fHour > 0)
				{					
					iDay = (int)(fHour / 24);
				}

				// The reward badge is decided only when the player has a race time.
				bool isRaceTime = !Common.Util.IsEmptyRaceTime(LeagueManager.instance.leagueRaceTime);

				if (isRaceTime)
				{
					// No entry stamp for that day index means the reward badge shows.
					bool stamp = RankData.instance.GetEnterStamp(iDay);

					if (!stamp)
					{
						goLeagueButton.transform.Find("Sprite_badge_reward").gameObject.SetActive(true);
					}
					else
					{
						goLeagueButton.transform.Find("Sprite_badge_reward").gameObject.SetActive(false);
					}
				}

				goLeagueButton.SetActive(true);
				m_goLeagueLockButton.SetActive(false);
				CarTween();
				DisplayLeaueTooltip();
			}
			
			// Polling starts only after a successful summary, so the lobby's input stays blocked
			// until then.
			RequestMainEventPolling(OnMainEventPolling);

			RequestErrorHandler.instance.SetDisableScreen(false);
		}
		else if (result == (int)eResultCode.RESULT_ERROR_LEAGUE_CLASS_ID)
		{
			// Retries the summary with the same callback once the league data is reloaded.
			StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnLeagueRaceRankSummary));
		}
		else
		{
			// isBack true selects POPUP_BACKKEY_MAIN_RETRY, whose OK reloads the main menu.
			ShowErrorResult(result, true);
		}
	}

	/// <summary>
	/// Sets the tooltip label to the MAIN_DIALOG_DEFAULT text and leaves the tooltip object hidden.
	/// </summary>
	void DisplayLeaueTooltipDefault()
	{
		string key = string.Empty;
		string value = string.Empty;
		
		key = "MAIN_DIALOG_DEFAULT";
		value = Localization.Localize(key);
		labelToolTip.text = value;
		if (DataManager.instance.tutorial == 0)
		{
			goOperatorToolTip.SetActive(false);
		}
		else
		{
			goOperatorToolTip.SetActive(false);
		}
	}

	/// <summary>
	/// LeagueProgress 3 picks MAIN_DIALOG_DEFAULT3; anything else picks MAIN_DIALOG_DEFAULT2.
	/// </summary>
	void DisplayLeaueTooltipDefault2()
	{
		string key = string.Empty;
		string value = string.Empty;
		
		if (LeagueManager.instance.LeagueProgress == 3)
			key = "MAIN_DIALOG_DEFAULT3";
		else
			key = "MAIN_DIALOG_DEFAULT2";
		value = Localization.Localize(key);
		labelToolTip.text = value;
		if (DataManager.instance.tutorial == 0)
		{
			goOperatorToolTip.SetActive(false);
		}
		else
		{
			goOperatorToolTip.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the tooltip with one message per call. A locked league, or LeagueProgress 0 or 3, uses
	/// the default texts. No race time shows MAIN_DIALOG_NOTRECORD_01. Otherwise tooltipState picks
	/// the kind of message and then advances by one.
	/// </summary>
	public void DisplayLeaueTooltip()
	{
		string key = string.Empty;
		string value = string.Empty;
	
		{
		    if (PlayerDataManager.instance.game_league_progress == 0)
		    {
		        DisplayLeaueTooltipDefault();
		        return;
		    }
		    
			if (LeagueManager.instance.LeagueProgress == 0 || LeagueManager.instance.LeagueProgress == 3)
			{
        	    DisplayLeaueTooltipDefault2();
			    return;
			}
			
		    if (Common.Util.IsEmptyRaceTime(LeagueManager.instance.leagueRaceTime))
		    {
		        key = "MAIN_DIALOG_NOTRECORD_01";
		        value = Localization.Localize(key);
		    }
		    else
		    {
				System.Random rand = new System.Random();
		        switch(tooltipState)
		        {
		            case TooltipState.Rank:
		                if (LeagueManager.instance.leagueRank == 1)
		                {
							// First place gets one of two keys at random. MAIN_DIALOG_1ST_01 is
							// formatted with the lead over rank 2, so 30 points against 24 gives
							// 6.
							key = rank1TipList[rand.Next(rank1TipList.Count)];
							
		                    if (key == "MAIN_DIALOG_1ST_01")
		                    {
		                        tellalix.protocol.player_league_rank_info rankInfo = null;
		                        if (LeagueManager.instance.league_rank_table.GetLeagueRankTable((short)2, out rankInfo))
		                        {
		                            int prevRankPoint = rankInfo.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_POINT);
		                            value = string.Format(Localization.Localize(key), LeagueManager.instance.leaguePoint - prevRankPoint);
		                        }
		                    }
		                    else
		                    {
								value = Localization.Localize(key);
							}
		                }
		                else
		                {
		                    // Other ranks use the gap to the rank above, or 0 if that rank is
		                    // missing. At rank 3 with 20 points against 26, NOT1ST_01 is formatted
		                    // with 2 and 6.
		                    key = rankTipList[rand.Next(rankTipList.Count)];
		                    int prevRankPoint = 0;
		                    tellalix.protocol.player_league_rank_info rankInfo = null;
		                    if (LeagueManager.instance.league_rank_table.GetLeagueRankTable((short)(LeagueManager.instance.leagueRank - 1), out rankInfo))
		                    {
		                        prevRankPoint = rankInfo.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_POINT);
		                    }
							
		                    int subFalsh = prevRankPoint - LeagueManager.instance.leaguePoint;
		                    if (key == "MAIN_DIALOG_NOT1ST_01")
		                    {
		                        value = string.Format(Localization.Localize(key), (LeagueManager.instance.leagueRank - 1), subFalsh);
		                    }
		                    else if (key == "MAIN_DIALOG_NOT1ST_02")
		                    {
		                        // NOT1ST_02 shows at least 1, so a tie reads as 1.
		                        if (subFalsh == 0)
								{
		                            subFalsh = 1;
		                        }
		                        value = string.Format(Localization.Localize(key), subFalsh);
		                    }
		                }
		                break;
		            case TooltipState.Normal1:
		            case TooltipState.Normal2:
		            case TooltipState.Normal3:
		                // Next(Count + 1) returns 0 to 23 for the 23 general keys. A roll of 23,
		                // one in 24, skips to the next state and calls this method again, so
		                // Normal1 can end up showing an UpDown tip.
		                int sequence = rand.Next(normalTipList.Count + 1);
		                if (sequence >= normalTipList.Count)
		                {
							// Advancing before the recursive call means the state advance at the
							// end of this call is never reached for the skipped state.
							tooltipState = tooltipState + 1;
							// round robin
		                    if (tooltipState > TooltipState.Normal3)
		                    {
		                        tooltipState = TooltipState.Rank;
		                    }
		                    DisplayLeaueTooltip();
		                    return;
		                }
		                key = normalTipList[sequence];                    
		                value = Localization.Localize(key);
		                break;
		            case TooltipState.UpDown:
		                // Class rating 1, 0 and -1 choose the up, stay and down lists.
		                if (LeagueManager.instance.classRating == 1)
		                {
		                    key = upTipList[rand.Next(upTipList.Count)];
		                }
		                else if (LeagueManager.instance.classRating == 0)
		                {
		                    key = stayTipList[rand.Next(stayTipList.Count)];
		                }
		                else if (LeagueManager.instance.classRating == -1)
		                {
		                    key = downTipList[rand.Next(downTipList.Count)];
		                }
		                value = Localization.Localize(key);
		                break;
		            case TooltipState.Remain:
		                key = "MAIN_DIALOG_TIMELIMIT_01";
		                // Formats the remaining league time string into the message.
		                value = string.Format(Localization.Localize(key), LeagueManager.instance.LeagueRemainString);
		                break;
		            default:
		                break;
		        }
				// round robin
		        tooltipState = tooltipState + 1;
		        // States run Rank, Normal1, UpDown, Normal2, Remain, Normal3, then back to Rank.
		        if (tooltipState > TooltipState.Normal3)
		        {
		            tooltipState = TooltipState.Rank;
		        }
		    }
		}
		
		labelToolTip.text = value;
	}

    /// <summary>
    /// CarTween calls this after setting up the car tweens, with a delay of 1.8 s when cars animate
    /// and 0 when they jump.
    /// </summary>
    public void OnCarTweenPosFinished(float delay)
    {
        StartCoroutine(StartShowRankNumber(delay));
    }

    /// <summary>
    /// After the delay it slides in the rank indicator list, waits 0.31 s, then fades in each rank
    /// number from slot 1 to 6 over 0.3 s.
    /// </summary>
    IEnumerator StartShowRankNumber(float delay)
    {
        yield return new WaitForSeconds(delay);

        goRankIndicatorList.gameObject.SetActive(true);
        goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = true;
        goRankIndicatorList.gameObject.GetComponent<TweenPosition>().PlayForward();

        yield return new WaitForSeconds(0.01f);

        yield return new WaitForSeconds(0.3f);

        for (int i = 1;i < 7;i++)
        {
            // Slots whose FG sprite CarTween cleared for a missing race time stay hidden.
            bool needRankNum = goRankNumList[i].GetComponent<UISprite>().spriteName == string.Empty ? false : true;
            if (needRankNum)
            {
                goRankNumList[i].SetActive(true);
                // Each run adds another TweenAlpha to the sprite rather than reusing one.
                TweenAlpha twAlpha = goRankNumList[i].AddComponent<TweenAlpha>();
                twAlpha.duration = 0.3f;
                twAlpha.from = 0.0f;
                twAlpha.to = 1f;
                twAlpha.PlayForward();
            }

            // After the last slot it waits 0.3 s and hides the operator tooltip.
            if (i == 6)
            {
                yield return new WaitForSeconds(0.3f);
                if (DataManager.instance.tutorial == 0)
				{
					goOperatorToolTip.SetActive(false);
				}
				else
				{
					goOperatorToolTip.SetActive(false);
				}
            }
        }
    }
    
    // for new packet
    #region polling

    private void RequestMainEventPolling(Action<int, tellalix.protocol.game_item_info,int> OnComplete)
    {
        // Sends the player event poll. Input is blocked from here; the follow-up to the answer
        // (evaluation prompt, starter pack or retry popup) turns it back on. On success the answer
        // updates the time gap, pack offer, counters, clan fields, daily quests, attendance
        // rewards and cup badges before OnComplete runs.
        enableClick = false;

	    int isNewbie = 0;

		// Invited users are reported with NEWBIE 1, everyone else with 0.
		if (AuthConnector.isInvitedUser == true)
		{
			isNewbie = 1;
		}
		else
		{
			isNewbie = 0;
		}

        NetSender<gc_ls_player_event_polling_v2_req, gc_ls_player_event_polling_v2_ans> playerEventSender = new NetSender<gc_ls_player_event_polling_v2_req, gc_ls_player_event_polling_v2_ans>();

        // The player number list is sent empty.
        List<long> playerList = new List<long>();

        playerEventSender.GetReq().SetPlayerNoList(playerList.ToArray());
        playerEventSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.NEWBIE, isNewbie);

		playerEventSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.COUNTRY, IABManager.shopLocale);

        playerEventSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.MENU_TYPE, (int)GameSettings.instance.viewMode);

        playerEventSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        // The clan member visit time is sent only when it is positive.
        if (RankData.instance.ClanMemberLastVisitedTime > 0)
            playerEventSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.MEMBER_LAST_VISITED_TIME, RankData.instance.ClanMemberLastVisitedTime);
        // Marks the request for the new table protocol with 1.
        playerEventSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.IS_NEW_TABLE_PROTOCOL, 1);

        playerEventSender.Send((answer) =>
        {
            var info = answer;
            int result = info.GetResult();
    		
			// Defaults passed to OnComplete when the result is not OK: zero counts and a null
			// reward.
			int messageCnt = 0;
			int achieveCnt = 0;
			int dailyRewardCnt = 0;

			game_item_info resultItemInfo = null;

			game_cup_no_table_info cupInfo = null;

            if (result == (int)eResultCode.RESULT_OK)
            {
		        // Sets Common.Util's time gap from DIFF_TIMEGAP; InitDailyReward and the reward
		        // popup add this gap to the current time.
		        int currentTime = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.DIFF_TIMEGAP);
                Common.Util.SetTimeGap(currentTime);

				ShopDataManager.packType = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.PACK_TYPE);
				packExpiredTime = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.PACK_EXPIRED_TIME);
				
				// Only a starter pack offer turns the remaining time into a close time.
				if (ShopDataManager.packType == (int)eFirstPackType.PACK_TYPE_START_PACK)
				{
					ShopDataManager.starterPackCloseTime = Common.Util.GetCloseTimeFromRemainTime(packExpiredTime);
				}
				
		        dailyRewardCnt = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.DAILY_SERIAL_COUNT);
		        achieveCnt = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.ACHIEVE_CNT);
		        messageCnt = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.MESSAGE_CNT);
		        
				max_clan_mission_no = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.PLAYER_MAX_CLAN_MISSION_NO);
				mClanNo = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.CLAN_NO);
				mClanNewbieCount = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.CLAN_NEWBIE_COUNT);
				
				PlayerDataManager.instance.maxClanMissionNo = max_clan_mission_no;
				cupInfo = new game_cup_no_table_info(info.GetCupNoInfo());

		        // New clan members light the clan button's shine and badge, in addition to what
		        // InitClanStatus set.
		        if (mClanNewbieCount > 0)
				{
		            m_goClanButton.transform.Find("shine").gameObject.SetActive(true);
		            m_goClanButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
		        }

				CupManager.instance.t1CouponAcquireCnt = info.GetAnswerInfo().GetPropTable((short)ePlayerInit.T1_COUPON_ACQUIRE_COUNT);

		        DailyQuestManager.instance.SetQuestTable(info.GetDailyQuestTableInfo());

		        bool isExist = DailyQuestManager.instance.IsQuestExist();

		        // A quest still running shows the in-progress sprite; no quest shows the finished
		        // one.
		        if (isExist)
		        {
		            m_goDailyQuestMainButton.transform.Find("Sprite_state_end").gameObject.SetActive(false);
		            m_goDailyQuestMainButton.transform.Find("Sprite_state_ing").gameObject.SetActive(true);
		        }
		        else
		        {
		            m_goDailyQuestMainButton.transform.Find("Sprite_state_end").gameObject.SetActive(true);
		            m_goDailyQuestMainButton.transform.Find("Sprite_state_ing").gameObject.SetActive(false);
		        }

				// Only a counted attendance day at tutorial 0 loads the reward table, updates
				// money and cards, and builds the reward item. A non-null reward item is what
				// makes OnMainEventPolling show the board.
				if (dailyRewardCnt > 0 && DataManager.instance.tutorial == 0)
				{
					m_dailyRewardTable = new game_daily_reward_table_info(info.GetDailyRewardTable());
					DataManager.instance.UpdatePlayerMoneyInfo(info.GetMoneyInfo().GetPropTable());
					DataManager.instance.UpdatePlayerCardInfoDic(info.GetCardTableInfo().GetCardTable());
					resultItemInfo = new game_item_info( info.GetObtainedRewards() );
				}
		        if (achieveCnt > 0)
		        {
					m_spAchieveBadge.gameObject.SetActive(true);
		        }
		        else
				{
					m_spAchieveBadge.gameObject.SetActive(false);
				}

                if (messageCnt > 0)
                {
                    m_spMessageBadge.gameObject.SetActive(true);
                    m_lbMessageBadgeCnt.text = messageCnt.ToString();
                }
                else
                {
                    m_spMessageBadge.gameObject.SetActive(false);
                }
        		
	            // For each cup, T1 is skipped once the player reaches the soul level, and T1 soul
	            // is skipped below it. A cup whose level limit is reached and that RankData
	            // reports as new sets m_needCupNewBadge. A cup missing from LimitLv gets limit 0
	            // and so counts as reached.
	            foreach (var kPair in cupInfo.GetCupNoTable())
	            {
					int limitLV = 0;
					CupManager.instance.LimitLv.TryGetValue(kPair.Key, out limitLV);

					int levelLimitSoul = 0;
					CupManager.instance.LimitLv.TryGetValue((int)eCupClassType.SOUL, out levelLimitSoul);

					int chalengeLV = PlayerDataManager.instance.GetPlayerLevel();

	                if (kPair.Key == (int)eCupClassType.CLASS_T1 && chalengeLV >= levelLimitSoul)
	                {
	                    continue;
	                }
	                
	                if (kPair.Key == (int)eCupClassType.CLASS_T1_SOUL && chalengeLV < levelLimitSoul)
	                {
	                    continue;
	                }
	                
	                if (chalengeLV >= limitLV)
	                {
	                    if (RankData.instance.IsCupButtonNew(kPair.Key, kPair.Value))
	                    {
	                        m_needCupNewBadge = true;
	                    }
	                }
	            }
            }

            // Called on every answer, with the defaults when the result is not OK.
            OnComplete(dailyRewardCnt, resultItemInfo, result);
        });

    }

	/// <summary>
	/// Drops any running sand clock, then shows either the starter pack slot with a new clock or
	/// the other slot.
	/// </summary>
	void RefreshPackInfo()
	{
		if (mRemainSandClock != null)
		{
			mRemainSandClock.closeTimeEvent -= PackEventClose;
			mRemainSandClock.CloseTimeObject();
			mRemainSandClock = null;
		}

		if (ShopDataManager.packType == (int)eFirstPackType.PACK_TYPE_START_PACK)
		{
			packItemObject[0].SetActive(true);
			packItemObject[1].SetActive(false);
			
			ShowStarterPack();
		}
		else
		{
			packItemObject[0].SetActive(false);
			packItemObject[1].SetActive(true);
		}
	}

	/// <summary>
	/// Next step after the attendance board or the evaluation prompt. A pending starter pack offer
	/// at tutorial 0 opens once, clearing GameManager.isShowStarterPack. Otherwise input returns
	/// and the first extra tutorial may show.
	/// </summary>
	private void ShowStarterPackForce()
	{
		if (ShopDataManager.packType == (int)eFirstPackType.PACK_TYPE_START_PACK && GameManager.isShowStarterPack == true && DataManager.instance.tutorial == 0)
		{
			GameManager.isShowStarterPack = false;
			// Input is enabled before BuyStarterPack because that method returns early while it is
			// false.
			enableClick = true;
			BuyStarterPack();
		}
		else
		{
			enableClick = true;

			if (GameSettings.instance.isExTutorial1 == false && DataManager.instance.tutorial == 0)
			{
			    GameSettings.instance.isExTutorial1 = true;
			    PlayerPrefs.SetInt("ExTutorial1", 1);
			    ShowTutorialEx1();
			}
		}
	}

	/// <summary>
	/// Clock expiry: unhooks and closes the clock, marks the pack type done and swaps to the other
	/// slot.
	/// </summary>
	void PackEventClose()
	{
		if (mRemainSandClock != null)
		{
			mRemainSandClock.closeTimeEvent -= PackEventClose;
			mRemainSandClock.CloseTimeObject();
			mRemainSandClock = null;
		}

		ShopDataManager.packType = (int)eFirstPackType.PACK_TYPE_DONE;
		
		packItemObject[0].SetActive(false);
		packItemObject[1].SetActive(true);
	}

	/// <summary>
	/// Hooks PackEventClose to the clock on the TimeIcon and starts it with packExpiredTime.
	/// </summary>
	void ShowStarterPack()
	{
		UISprite remainTimeIcon = packItemObject[0].transform.Find("TimeIcon").GetComponent<UISprite>();
		mRemainSandClock = remainTimeIcon.gameObject.GetComponent<RemainTimeClockManager>();

		mRemainSandClock.closeTimeEvent += PackEventClose;

		StartCoroutine(mRemainSandClock.StartRemainClockAnimation(packExpiredTime, true));
	}
	
	/// <summary>
	/// Blocks input and opens the starter pack shop. isBuyPack makes the purchase re-poll in
	/// ShopBuyCompleted.
	/// </summary>
	public void BuyStarterPack()
	{
		if (!enableClick)
			return;
		
		enableClick = false;

		ShopDataManager.isBuyPack = true;

        shopUIManager.OpenPackShop((int)ShopType.New_Pack_Start);
	}

	/// <summary>
	/// Shows a rewarded video only when the availability event reported one and the SDK agrees.
	/// Music is muted for the ad if it was on, with the earlier state remembered so
	/// RewardedVideoAdClosedEvent can restore it. Otherwise an ad-disabled popup opens and blocks
	/// input.
	/// </summary>
	public void ShowFreeTrophyAd()
	{
		if (rewardedVideoAvailability && Supersonic.Agent.isRewardedVideoAvailable())
		{
			mIsBeforeBgmMute = GameSettings.instance.bgmMute;

			if (mIsBeforeBgmMute == false)
			{
				GameSettings.instance.bgmMute = true;
				GameObject bgmPlayer = GameObject.Find("BGMPlayer");
				if (bgmPlayer != null)
				{
					bgmPlayer.GetComponent<UIBGMPlayer>().ChangeVolume();
				}
			}
		    Supersonic.Agent.showRewardedVideo();
		}
		else
		{
			enableClick = false;

			popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), Localization.Localize("POPUP_DESC_AD_DISABLE"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_AD_DISABLE);
		}
	}

	void RewardedVideoInitSuccessEvent()
	{
	}

	void RewardedVideoInitFailEvent(SupersonicError error)
	{
	}

	void RewardedVideoAdOpenedEvent()
	{
	}

	/// <summary>
	/// Reward granted: blocks input and shows the free trophy popup.
	/// </summary>
	void RewardedVideoAdRewardedEvent(SupersonicPlacement placement)
	{
		enableClick = false;

		popupUIManager.OpenSinglePopup(Localization.Localize("MSG_TITLE_0"), Localization.Localize("POPUP_DESC_AD_REWARD"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_FREE_TROPHY);
	}

	/// <summary>
	/// Restores the mute state saved in ShowFreeTrophyAd and reapplies the music volume if a
	/// BGMPlayer exists.
	/// </summary>
	void RewardedVideoAdClosedEvent()
	{
		GameSettings.instance.bgmMute = mIsBeforeBgmMute;

		GameObject bgmPlayer = GameObject.Find("BGMPlayer");
		if (bgmPlayer != null)
		{
			bgmPlayer.GetComponent<UIBGMPlayer>().ChangeVolume();
		}
	}

	void VideoAvailabilityChangedEvent(bool available)
	{
		rewardedVideoAvailability = available;
	}

	void VideoStartEvent()
	{
	}

	void VideoEndEvent()
	{
	}
	#endregion

	/// <summary>
	/// Handles the poll answer. On success it refreshes the pack slot and shows the attendance
	/// board and stamp when a reward came. It also schedules the evaluation prompt, updates the cup
	/// button, clears the previous menu and starts the clan timeline; at tutorial 3 it starts the
	/// tutorial at step 101. Failure blocks input behind a retry popup whose OK polls again.
	/// </summary>
	private void OnMainEventPolling(int dailyRewardCnt, game_item_info reward,int result)
	{
	    if (result == (int)eResultCode.RESULT_OK)
		{	
			RefreshPackInfo();

			// reward is filled in polling only when attendance was counted and the tutorial is 0.
			if(reward != null)
			{
				// The board is built before the stamp coroutine, which needs the stamp object that
				// InitDailyReward stores.
				InitDailyReward(dailyRewardCnt);

				int itemNo = 0;
				int itemCnt = 0;

				// Keeps the last item of the reward, as the board does.
				foreach (var item in reward.GetItemTable())
				{
					itemNo = item.Key;
					itemCnt = item.Value;
				}
					
				StartCoroutine(ShowDailyRewardStampAndPopup(itemNo, itemCnt));
			}

			// Runs whether or not a reward came. With a reward it only enables input, and closing
			// the board leads on to ShowStarterPackForce.
			StartCoroutine(ShowEvaluatePopup(dailyRewardCnt));
			
	        // Runs after the poll, so the new cup badge flag is already set.
	        InitChallengeStatus();

	        if (DataManager.instance.tutorial == 0)
			{
				m_goOperator_dalvotix.SetActive(false);
				m_goOperator_cylarix.SetActive(false);
			}
			else
			{
				m_goOperator_dalvotix.SetActive(false);
				m_goOperator_cylarix.SetActive(false);
			}

			// Asks LoadMenuManager to destroy the previous menu, passing the lobby atlas name.
			LoadMenuManager.instance.DestroyBeforeMenu(atlasMain.name);
			InitClanTime();

			if (GameManager.isNewArticle)
			{
				m_goBoardBtnBadge.SetActive(true);
			}
			
			PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_TUTORIAL_START);
			
			// Tutorial 3 starts the guided steps: it sets the effect flag, hides the operators,
			// shows the tutorial panel with only the second character and sets step 101.
			if (DataManager.instance.tutorial == 3)
			{
				mIsTutorialEffect = true;
			    NGUITools.SetActive(operatorIcon.gameObject, false);
				m_goOperator_dalvotix.SetActive(false);
				m_goOperator_cylarix.SetActive(false);
			
				NGUITools.SetActive(panelTutorial.gameObject, true);
				foreach (var obj in tutorialObject)
				{
					NGUITools.SetActive(obj, false);
				}

				NGUITools.SetActive(tutorialCharacter[0], false);
				NGUITools.SetActive(tutorialCharacter[1], true);
				
				GameManager.tutorialIndex = 101;

				UITexture textureIcon = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
	            UITexture textureIcon2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
	            
				textureIcon2.gameObject.SetActive(false);
	            
	            // The guide icon fades in, while the comment background stays hidden until
	            // ShowFirstTutorial shows it.
	            TweenAlpha twAlpha = textureIcon.gameObject.GetComponent<TweenAlpha>();
	            twAlpha.Play(true);
				
				UISprite tutorialBG = tutorialCharacter[1].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
                NGUITools.SetActive(tutorialBG.gameObject, false);
			}

			// A retried race comes back here once the lobby has its answers; a quick race starts again
			// from its own button.
			if (GameManager.isRaceRetry)
			{
				// Cleared first, so a later poll does not start the race again.
				GameManager.isRaceRetry = false;
				if (GameManager.isPlayQuickRace)
					m_goQuickStart.GetComponent<UIMainQuickRace>().OnStartQuickRace();
			}
		}
	    else
	    {
	        // Keeps input blocked; OnOkBtn re-sends the poll for this popup type.
	        enableClick = false;
	        string title = Localization.Localize("ERROR_POPUP_TITLE");
	        string desc = Localization.Localize("POPUP_MAIN_EVENT_POLLING_ERROR");
	        popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_RETRY_MAIN_EVENT_POLLING);
	        return;
	    }
	}

    /// <summary>
    /// Opens a timeline session for a clan that has none yet, closes one when the player has no
    /// clan, then loads the timeline object. The initializing flag keeps a second call from opening
    /// another session.
    /// </summary>
    private void InitClanTime()
    {
        if (mClanNo > 0 && !ClanManager.instance.timeLineInitialized && !ClanManager.instance.timeLineInitializing)
        {
            CylarixHubPlugin.InitTimelineSession(mClanNo.ToString());
            ClanManager.instance.timeLineInitializing = true;
        }
        else if (mClanNo == 0 && ClanManager.instance.timeLineInitialized)
        {
            CylarixHubPlugin.DestroyTimelineSession();
            ClanManager.instance.timeLineInitialized = false;
        }
        
        StartCoroutine(LoadTimeline());
    }
	
	/// <summary>
	/// Waits 1 s, plays the stamp tweens, waits another 1 s, then fills and shows the reward popup,
	/// about 2 s after the call.
	/// </summary>
	IEnumerator ShowDailyRewardStampAndPopup(int itemNo, int itemCnt)
	{
		yield return new WaitForSeconds(1f);

		m_goDailyRewardStamp.SetActive(true);
		m_goDailyRewardStamp.GetComponent<TweenScale>().enabled = true;
		m_goDailyRewardStamp.GetComponent<TweenAlpha>().enabled = true;
		m_goDailyRewardStamp.GetComponent<TweenScale>().PlayForward();
		m_goDailyRewardStamp.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitForSeconds(1f);

		long curDateTime = Common.Util.GetCurTime();

		curDateTime += Common.Util.timeGap;

		// Set Title
		string title = string.Format(Localization.Localize("ATTENDENCE_TITLE"), Common.Util.TimeFormatStringMonth(curDateTime));

		// Set Message
		string msg = string.Empty;
		string itemName = string.Empty;
		// Names the reward: fixed keys for the five currencies, the car name for a car card, and
		// the experience card name otherwise.
		switch (itemNo)
		{
		    case (int)ETC_ITEM.COIN:
		        
				itemName = Localization.Localize("COIN");
		        break;
		    case (int)ETC_ITEM.STAR:
		        
				itemName = Localization.Localize("GOODS_NAME_GEM");
		        break;
		    case (int)ETC_ITEM.CLOVER:
		        
				itemName = Localization.Localize("GOODS_NAME_CLOVER");
		        break;
		    case (int)ETC_ITEM.GASOLINE:
		        
				itemName = Localization.Localize("GOODS_NAME_GASOLINE");
		        break;
		    case (int)ETC_ITEM.COUPON:
		        
				itemName = Localization.Localize("GOODS_NAME_COUPON");
		        break;
			default:
				if (GarageDataManager.instance.IsValidCarCard((short)itemNo))
		        {
		            itemName = Localization.Localize(GarageDataManager.GetCarName((short)itemNo));
				}
				else if (GarageDataManager.IsExpCard((short)itemNo))
					itemName = GarageDataManager.GetExpName((short)itemNo);
		        break;
		}

		// MAIN_DAILY_POPUP_DETAIL receives the item name and the count.
		msg = string.Format(Localization.Localize("MAIN_DAILY_POPUP_DETAIL"), itemName, itemCnt.ToString());

		m_lbDailyRewardPopupTitle.text = title;
		m_lbDailyRewardPopupDesc.text = msg;

		m_goDailyRewardPopup.SetActive(true);

	}

	/// <summary>
	/// Closing the popup refreshes stars and coins so they include the reward.
	/// </summary>
	public void OnDailyRewardPopupButton()
	{
		RefreshPlayerInfo();
		m_goDailyRewardPopup.SetActive(false);
	}

	/// <summary>
	/// Fades in indicators 1 to 6 over 0.5 s, each with a newly added TweenAlpha.
	/// </summary>
	void RankTween()
	{
		for (int i = 0;i < 6;i++)
		{
			GameObject goIndicator = goRankIndicatorList.transform.Find((i+1).ToString()).gameObject;
			TweenAlpha twAlpha = goIndicator.AddComponent<TweenAlpha>();
			twAlpha.from = 0f;
			twAlpha.to = 1f;
			twAlpha.duration = 0.5f;
			twAlpha.PlayForward();
		}
	}

	/// <summary>
	/// Lays out the league race graphic: each ranked player is a car whose height and size follow
	/// league points. The player's car is Car_04; the others take Car_01, 02, 03, 05 and 06 in
	/// player-number order, each with a rank sprite for its place. Tweens move the cars from a
	/// start point to their points, then StartShowRankNumber reveals the numbers.
	/// </summary>
	void CarTween()
	{
		// Sorted by player number, not by rank, so the car slots follow player numbers.
		SortedDictionary<long, player_league_rank_info> rankDic = new SortedDictionary<long, player_league_rank_info>();		

		// Player number by rank, stored at index rank - 1.
		long[] rankArray = new long[6];

		int count = 1;
        string target = string.Empty;
        
		bool posChange = true; //first enter :true

        // Full score is 6 points per race in LeagueProgress 1 or 2, and MAX_LEAGUE_POINT
        // otherwise; points are scaled against it, so with 4 races the full score is 24.
        int totalPoint = 0;
        if (LeagueManager.instance.LeagueProgress == 1)
        {
            totalPoint = LeagueManager.instance.leagueRaceInfo.Count * 6;
        }
        else if (LeagueManager.instance.LeagueProgress == 2)
        {
            totalPoint = LeagueManager.instance.leagueRaceInfo.Count * 6;
        }
        else
        {
            totalPoint = LeagueManager.MAX_LEAGUE_POINT;
        }
		foreach (var kPair in LeagueManager.instance.league_rank_table.GetLeagueRankTable())
		{
		    uint piFirstIndex = (uint)kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_NO_0);
            uint piSecondIndex = (uint)kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_NO_1);

            // Player number built from two 32-bit halves: high 1 and low 5 make 4294967301.
            long playerNoIndex = (long)piFirstIndex << 32 | piSecondIndex;
            rankArray[kPair.Key - 1] = playerNoIndex;
			
			rankDic.Add(playerNoIndex, kPair.Value);

            // In LeagueProgress 1, RankData is asked whether this player's point changed for the
            // season and class.
            if (LeagueManager.instance.LeagueProgress == 1)
            {
                int sessionStartTime = LeagueManager.instance.leagueInfo.GetPropTable((short)eLeagueProp.LEAGUE_SEASON_NO);
                int classNo = LeagueManager.instance.classNo;
                float playerFinalPoint = (float)kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_POINT);
                int playerRank = (int)playerFinalPoint;

                bool iData =  RankData.instance.IsPointChangedForMain(sessionStartTime, classNo, playerNoIndex, playerRank);
                if (iData)
                    posChange = true;
            }
		}

		int tag = 0;

		foreach (var kPair in rankDic)
		{
		    uint piFirstIndex = (uint)kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_NO_0);
            uint piSecondIndex = (uint)kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_NO_1);

            long playerNoIndex = (long)piFirstIndex << 32 | piSecondIndex;
            
			bool isMe = (playerNoIndex == AuthConnector.playerID);

			tag = 0;

			// tag is the player's rank, found by matching rankArray.
			for (int i = 0;i < 6;i++)
			{
				if (rankArray[i] == playerNoIndex)
				{
					tag = i + 1;
					break;
				}
			}

			int lapCnt = kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.LAP_CNT);
			// Scales the point to MAX_LEAGUE_POINT; with a full score of 24, 12 points become half
			// of MAX_LEAGUE_POINT.
			float playerPoint = kPair.Value.GetPropTable((short)ePlayerLeagueRankProp.PLAYER_POINT)*LeagueManager.MAX_LEAGUE_POINT/totalPoint;
			
			float lastPlayerPoint = 0f;
            long targetPlayerNoIndex = playerNoIndex;
            int curTag = tag;
			int tempOutRank = (int)(playerPoint);
			int outRank = 0;
			int deltaPoint = 0;
            if (LeagueManager.instance.LeagueProgress == 1)
            {
                int sessionStartTime = LeagueManager.instance.leagueInfo.GetPropTable((short)eLeagueProp.LEAGUE_SEASON_NO);
                int classNo = LeagueManager.instance.classNo;
                // RankData stores the shown point per season, class and player and returns
                // deltaPoint; the data is serialized straight after.
                RankData.instance.LeagueRankForMain(sessionStartTime, classNo, targetPlayerNoIndex, curTag, tempOutRank, out outRank, out deltaPoint);
                RankData.instance.SerializeLeagueRankForMain();

            }
            else if (LeagueManager.instance.LeagueProgress == 2)
            {                
                RankData.instance.AmateurLeagueRankForMain(targetPlayerNoIndex, tempOutRank, out deltaPoint);
                RankData.instance.SerializeAmateurLeagueRankForMain();
            }

			// Cars start from point 0 when posChange is set, and from deltaPoint otherwise.
			if (posChange)
			{
				lastPlayerPoint = 0f;				
			}
			else
			{
				lastPlayerPoint = deltaPoint;
			}

			float lastposX = 0;
			float posX = 0;

			// Height is y = 179 - 11.16667 p. lastposY is the end height for the current point and
			// posY the start height. Point 0 gives y 179 and point 24 gives about -89, a span of
			// 268.
			float lastposY = -11.16667f*playerPoint+179;
			float posY = -11.16667f*lastPlayerPoint+179;

            // Scale grows geometrically with points: 0.194 at 0 and about 1.0 at 24. The second
            // axis, 0.14 times 1.08537 to the power p, also reaches about 1.0 at 24.
            float scaleX = 0.194f * Mathf.Pow(1.070718f, playerPoint);
            float scaleY = 0.194f * Mathf.Pow(1.070718f, lastPlayerPoint);

            float scaleX2 = 0.14f * Mathf.Pow(1.08537f, playerPoint);
            float scaleY2 = 0.14f * Mathf.Pow(1.08537f, lastPlayerPoint);

            // Tween time in seconds is p/24, so 12 points take 0.5 s.
            float speed = 1f / 24f * playerPoint;
			if (isMe)
			{
				target = "Car_04";
				// The player's lane leans with height, x = (271.125 - y) * 32 / 268, so y 179
				// gives x 11 and y -89 gives x 43.
				lastposX = (271.125f - lastposY) * 32f / 268f;
				posX = (271.125f - posY) * 32f / 268f;

				goCarList.transform.Find(target).transform.localScale = new Vector3(scaleY, scaleY2, 1f);
                goCarList.transform.Find(target).transform.localPosition = new Vector3(posX, posY, 0);

                goCarList.transform.Find(target).GetComponent<TweenPosition>().from = new Vector3(posX, posY, 0);
                goCarList.transform.Find(target).GetComponent<TweenScale>().from = new Vector3(scaleY, scaleY2, 1f);

				goCarList.transform.Find(target).GetComponent<TweenPosition>().to = new Vector3(lastposX, lastposY, 0);
				goCarList.transform.Find(target).GetComponent<TweenScale>().to = new Vector3(scaleX, scaleX2, 1f);

				// With posChange the tween waits 1 s and lasts the point-based time; otherwise a
				// duration of 0 puts the car straight at its end point.
				if (posChange)
				{
					goCarList.transform.Find(target).GetComponent<TweenPosition>().delay = 1f;
					goCarList.transform.Find(target).GetComponent<TweenScale>().delay = 1f;
					goCarList.transform.Find(target).GetComponent<TweenPosition>().duration = speed;
					goCarList.transform.Find(target).GetComponent<TweenScale>().duration = speed;
				}
				else
				{
					goCarList.transform.Find(target).GetComponent<TweenPosition>().duration = 0f;
					goCarList.transform.Find(target).GetComponent<TweenScale>().duration = 0f;
				}

				// No lap count: the rank sprite is cleared and hidden, which StartShowRankNumber
				// reads as no number.
				if (Common.Util.IsEmptyRaceTime(lapCnt))
				{
					goRankIndicatorList.transform.Find("4").transform.Find("FG").GetComponent<UISprite>().spriteName = string.Empty;
                    goRankNumList[4] = goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject;
					goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject.SetActive(false);
					goRankIndicatorList.transform.Find("4").transform.Find("BG").gameObject.SetActive(false);
				}
				else
				{
					// The rank sprite name comes from the tag, for example ranking_03_01 for rank
					// 3, tinted orange for the player.
					goRankIndicatorList.transform.Find("4").transform.Find("FG").GetComponent<UISprite>().spriteName = "ranking_0" + tag.ToString() + "_01";
					goRankIndicatorList.transform.Find("4").transform.Find("FG").GetComponent<UISprite>().color = new Color(1f, 0.31764705f, 0.07450980f);

					goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject.SetActive(false);

                    goRankNumList[4] = goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject;

					goRankIndicatorList.transform.Find("4").transform.Find("BG").gameObject.SetActive(true);
				}                
			}
			else
			{
				// Lanes of the other cars by slot; each maps height to x with its own anchor and
				// slope over 268. Slot 4 belongs to the player, so case 4 moves the count to 5 and
				// uses the fifth lane.
				switch (count)
				{
					case 1:
						lastposX = (lastposY - 240.2f) * 162f / 268f;
						posX = (posY - 240.2f) * 162f / 268f;
						break;
					case 2:
						lastposX = (lastposY - 236.02127f) * 94f / 268f;
						posX = (posY - 236.02127f) * 94f / 268f;
						break;
					case 3:
						lastposX = (lastposY - 222.22580f) * 31f / 268f;
						posX = (posY - 222.22580f) * 31f / 268f;
						break;
					case 4:
						count++;
						lastposX = (254.375f - lastposY) * 96f / 268f;
						posX = (254.375f - posY) * 96f / 268f;
						break;
					case 5:
						lastposX = (254.375f - lastposY) * 96f / 268f;
						posX = (254.375f - posY) * 96f / 268f;
						break;
					case 6:
						lastposX = (249.35f - lastposY) * 160f / 268f;
						posX = (249.35f - posY) * 160f / 268f;
						break;
				}

				// count 1 to 6 gives Car_01 to Car_06.
				target = "Car_0" + count.ToString();

				goCarList.transform.Find(target).transform.localScale = new Vector3(scaleY, scaleY2, 1f);
                goCarList.transform.Find(target).transform.localPosition = new Vector3(posX, posY, 0);

                goCarList.transform.Find(target).GetComponent<TweenPosition>().from = new Vector3(posX, posY, 0);
                goCarList.transform.Find(target).GetComponent<TweenScale>().from = new Vector3(scaleY, scaleY2, 1f);

				goCarList.transform.Find(target).GetComponent<TweenPosition>().to = new Vector3(lastposX, lastposY, 0);
				goCarList.transform.Find(target).GetComponent<TweenScale>().to = new Vector3(scaleX, scaleX2, 1f);

				if (posChange)
				{
					goCarList.transform.Find(target).GetComponent<TweenPosition>().delay = 1f;
					goCarList.transform.Find(target).GetComponent<TweenScale>().delay = 1f;
					goCarList.transform.Find(target).GetComponent<TweenPosition>().duration = speed;
					goCarList.transform.Find(target).GetComponent<TweenScale>().duration = speed;
				}
				else
				{
					goCarList.transform.Find(target).GetComponent<TweenPosition>().duration = 0f;
					goCarList.transform.Find(target).GetComponent<TweenScale>().duration = 0f;
				}

				if (Common.Util.IsEmptyRaceTime(lapCnt))
				{
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").GetComponent<UISprite>().spriteName = string.Empty;
                    goRankNumList[count] = goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").gameObject;
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").gameObject.SetActive(false);
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("BG").gameObject.SetActive(false);
				}
				else
				{
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").GetComponent<UISprite>().spriteName = "ranking_0" + tag.ToString() + "_01";
					// Other players' numbers are tinted green.
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").GetComponent<UISprite>().color = new Color(0.1764706f, 1f, 0.6f);

                    goRankNumList[count] = goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").gameObject;
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("FG").gameObject.SetActive(false);
					goRankIndicatorList.transform.Find(count.ToString()).transform.Find("BG").gameObject.SetActive(true);

				}
				
				count++;
			}
		}

		// The indicators are hidden again until StartShowRankNumber slides them in.
		goRankIndicatorList.gameObject.SetActive(false);
        goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = false;
		// Rank numbers wait 1.8 s when the cars animate, and appear without delay when the cars
		// jump.
		if (posChange)
		{
		    OnCarTweenPosFinished(1.8f);
		}
		else
		{
		    OnCarTweenPosFinished(0f);
		}
	}

	/// <summary>
	/// Fills level, stars, coins, exp bar and nickname; ChangePlayerInfo reruns it after the
	/// options change player data.
	/// </summary>
	void InitPlayerValue()
	{
		labelPlayerLv.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerLevel());
		labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		sliderPlayerExp.value = playerMgrInstance.GetPlayerExpSlider();
		labelPlayerName.text = DataManager.instance.playerNickName;
	}

	/// <summary>
	/// Co-mission: resets StageManager.clanMissionNo to 0 before loading the clan mission menu.
	/// </summary>
	public void onCooperationButtonClicked()
	{
		if (!enableClick)
			return;
		
		enableClick = false;

		StartCoroutine(CoMissionButtonEffect());
	}

	IEnumerator CoMissionButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StageManager.instance.clanMissionNo = 0;
		StartCoroutine(LoadUI("UIClanMission", "ClanMission"));
	}

	/// <summary>
	/// The menu buttons share one pattern: ignore the tap while input is blocked, block input, then
	/// load the menu through LoadUI, mostly after a 0.1 s button effect delay.
	/// </summary>
	public void onMissionButtonClicked()
	{
		if (!enableClick)
			return;

		enableClick = false;

		StartCoroutine(MissionButtonEffect());
	}

	/// <summary>
	/// Practice and bluetooth load at once, without the delay.
	/// </summary>
	public void onPracticeButtonClicked()
    {
        if (!enableClick)
            return;

        enableClick = false;
        StartCoroutine(LoadUI("UIPractice", "Practice"));
    }

	public void onBlueToothButtonClicked()
	{
		if (!enableClick)
            return;

        enableClick = false;
        StartCoroutine(LoadUI("UIBlueTooth", "BlueTooth"));
	}

	IEnumerator MissionButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UIMission", "Mission"));
	}
	
	/// <summary>
	/// Opens the dual garage straight at car info with no delay, while onGarageButtonClicked opens
	/// it with DEFAULT_PATH_MAIN.
	/// </summary>
	public void OpenGarageTuningMenu()
	{
		if (!enableClick)
			return;
		enableClick = false;
		
		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN_CAR_INFO;
		
		GameManager.isGarageMode = true;
		
		StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));
	}

	public void onGarageButtonClicked()
	{
		if (!enableClick)
			return;

		enableClick = false;
		
		StartCoroutine(GarageButtonEffect());
	}

	IEnumerator GarageButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		
		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
		
		GameManager.isGarageMode = true;
		
		StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));
	}

	/// <summary>
	/// LeagueProgress 0 asks to join the amateur league first; the OK answer in OnRightBtn runs
	/// LeagueButtonEffect.
	/// </summary>
	public void onLeagueGoButtonClicked()
	{
		if (!enableClick)
			return;

		enableClick = false;

		if (LeagueManager.instance.LeagueProgress == 0)
		{
			popupUIManager.OpenChoosePopup(Localization.Localize("TITLE_LEAGUE"), Localization.Localize("MUI_LEAGUEJOIN_AMA"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_LEAGUE_GO_MIGRATION);
		}
		else
		{
			StartCoroutine(LeagueButtonEffect());
		}
	}

	IEnumerator LeagueButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		// LeagueProgress 1 loads the League asset; anything else loads LeagueAmateur.
		if (LeagueManager.instance.LeagueProgress == 1)
		{
			StartCoroutine(LoadUI("UILeague", "League"));
		}
		else
		{
			StartCoroutine(LoadUI("UILeague", "LeagueAmateur"));
		}
	}
	
	public void onCupButtonClicked()
	{
		if (!enableClick)
            return;

        enableClick = false;
        StartCoroutine(CupButtonEffect());
	}
	
	IEnumerator CupButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UICup", "UIChallengeCup"));
	}

	public void onCrewButtonClicked()
	{
		if (!enableClick)
			return;

		enableClick = false;
		
		StartCoroutine(CrewButtonEffect());
	}

	IEnumerator CrewButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		
		StartCoroutine(LoadUI("UICrewSystem", "CrewSystemMain"));
	}

	public void onAchievementButtonClicked()
	{
		if (!enableClick)
			return;
		
		enableClick = false;
		
		StartCoroutine(AchievementButtonEffect());
	}

	IEnumerator AchievementButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		
		StartCoroutine(LoadUI("UIAchievement", "Achievement"));
	}
	
	public void OnClanClick()
	{
		if (!enableClick)
            return;

        enableClick = false;
		
        StartCoroutine(ClanButtonEffect());
	}

    IEnumerator ClanButtonEffect()
    {
        yield return new WaitForSeconds(0.1f);

		// max_clan_mission_no starts at -1 and is set by a successful poll; 0 or more opens
		// Clanner, otherwise NonClanner.
		if (max_clan_mission_no >= 0)
		{
	        StartCoroutine(LoadUI("UIClan", "Clanner"));
	    }
	    else
	    {
	        StartCoroutine(LoadUI("UIClan", "NonClanner"));
	    }
    }

	public void onPartsButtonClicked()
	{
		if (!enableClick)
			return;

		enableClick = false;
		StartCoroutine(PartsButtonEffect());
	}

	IEnumerator PartsButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

	    // The gacha and message menus get the main default path and purchase path before loading.
	    GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
		
	    GameManager.purchasePathMode = GameManager.PurchasePath.PATH_MAIN;
	    StartCoroutine(LoadUI("UIGacha", "Gacha"));
	}

	public void onMessageButtonClicked()
	{
	    if (!enableClick)
	        return;

	    enableClick = false;
	    StartCoroutine(MessageButtonEffect());
	}

	IEnumerator MessageButtonEffect()
	{
	    yield return new WaitForSeconds(0.1f);

	    GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
		
	    GameManager.purchasePathMode = GameManager.PurchasePath.PATH_MAIN;
	    StartCoroutine(LoadUI("Message", "Message"));
	}

	/// <summary>
	/// Does not block input. Without a Google Play Games connection it shows the login guide;
	/// otherwise it shows the achievements.
	/// </summary>
	public void OnGoogleLogInButtonClicked()
	{
	    if (!enableClick)
	        return;

	    UISoundEffectPlayer.PlayClip(EffectName.BASIC);

	    bool isConnectG = CylarixHubPlugin.IsConnectGooglePlayGames();
	    if (!isConnectG)
	    {
	        WRTCylarixHubListener.instance.ShowLogInGuidePage(true);
	    }
	    else
	    {
	        GooglePlayServiceHelper.ShowAchieveMents();
	    }
	}

	/// <summary>
	/// Logout asks first; OnRightBtn then logs out and keeps input blocked.
	/// </summary>
	public void OnGoogleLogOutButtonClicked()
	{
		if (!enableClick)
            return;

        enableClick = false;
		
        popupUIManager.OpenChoosePopup(Localization.Localize("MAIN_ACCOUNT_LOGOUT_TITLE"), Localization.Localize("MAIN_ACCOUNT_LOGOUT"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_LOGOUT);
	}

	public void onOptionButtonClicked()
	{
		if (!enableClick)
			return;
	
		enableClick = false;
	
		StartCoroutine(OptionButtonEffect());
	}

	/// <summary>
	/// Closes the more group and finds the GameOptions object under the parent on first use. It
	/// subscribes to the options events and unhooks ShopCloseButtonClicked while options are open;
	/// CloseGameOption reverses both.
	/// </summary>
	IEnumerator OptionButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

	    if (m_goMoreButtonGroup.activeSelf == true)
	    {
	        m_goMoreButtonGroup.SetActive(false);
	    }

		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;

		if (goOptions == null)
		{
        goOptions = transform.parent.Find("GameOptions").gameObject;
    	}
		
        gameOptionUIManager = goOptions.GetComponent<GameOptionsUIManager>();

		if (gameOptionUIManager != null)
		{
		    gameOptionUIManager.changePlayerInfo += ChangePlayerInfo;
            gameOptionUIManager.closeGameOptionPopup += CloseGameOption;
            shopUIManager.shopCloseButtnClicked -= ShopCloseButtonClicked;
		}

        goOptions.SetActive(true);
		// Input stays enabled under the options popup, and OnBackKey ignores presses while it is
		// active.
		enableClick = true;
	}

	/// <summary>
	/// Rehooks the shop close handler and unsubscribes from the options manager.
	/// </summary>
	void CloseGameOption()
	{
        shopUIManager.shopCloseButtnClicked += ShopCloseButtonClicked;
		if (gameOptionUIManager != null)
		{
		    gameOptionUIManager.changePlayerInfo -= ChangePlayerInfo;
            gameOptionUIManager.closeGameOptionPopup -= CloseGameOption;
            gameOptionUIManager = null;
		}
	}

	void ChangePlayerInfo()
	{
		InitPlayerValue();
	}

	/// <summary>
	/// Lock buttons are told apart by the clicked object's parent name; an unknown name re-enables
	/// input and shows nothing. The notice popup's OK or close re-enables input.
	/// </summary>
	public void LockedButtonClicked(GameObject target)
	{
		if (!enableClick)
	        return;

	    enableClick = false;

		string targetName = target.transform.parent.name;
		string strTitle = string.Empty;
		string strDesc = string.Empty;
		
		if (targetName.Equals("Co-Mission_lock"))
		{
			strTitle = Localization.Localize("COMISSION_TITLE");
			strDesc = Localization.Localize("MSG_MAIN_CLANMISSIONCLS");
		}
		else if (targetName.Equals("Cup_lock"))
		{
			strTitle = Localization.Localize("TITLE_CHALLENGE_CUP");
			strDesc = Localization.Localize("MSG_MAIN_CUPCLS");
		}
		else if (targetName.Equals("League_lock"))
		{
			strTitle = Localization.Localize("TITLE_LEAGUE");
			strDesc = Localization.Localize("MSG_MAIN_LEAGUECLS");
		}
		else if (targetName.Equals("Clan_lock"))
		{
			strTitle = Localization.Localize("CLAN_CLAN");
			strDesc = Localization.Localize("MSG_MAIN_CLANCLS");
		}
		else
		{
			enableClick = true;
			return;
		}

		popupUIManager.OpenSinglePopup(strTitle, strDesc, Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_NOTICE);
	}

	/// <summary>
	/// Loads a prefab from a bundle and, when found, adds it under the parent object.
	/// </summary>
	IEnumerator LoadOption(string bundleName, string assetName)
	{
		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName,
			(result) =>
			{
				pref = result;
			}));

		if(pref != null)
		{
		    NGUITools.AddChild(goCamera, pref);
		}
	}

	#region PopupUI Event Handler
	/// <summary>
	/// Binds the back key, popup buttons, shop results and rewarded-video events to this instance;
	/// RemovePopupDelegate removes each of them.
	/// </summary>
	private void AddPopupDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushPopupCloseBtn += OnCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn += OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += OnRightBtn;		
		
		shopUIManager.shopBuyItemResult += ShopBuyCompleted;
		shopUIManager.shopCloseButtnClicked += ShopCloseButtonClicked;

		//Super Sonic
		SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent += VideoStartEvent;
		SupersonicEvents.onVideoEndEvent += VideoEndEvent;
	}

    void OnDestroy()
    {
        //이벤트 받은 클래스가 Delegate 해재를 안하는 경우 다음 씬이 붙으면 인스턴스가 맞지 않아 이벤트가 서로 충돌하게 됨.
        RemovePopupDelegate();
    }

	/// <summary>
	/// Mirrors AddPopupDelegate and also stops the pack clock. It runs from OnDestroy, from LoadUI
	/// and before the main reload, so it can run more than once; removing a handler that is not
	/// attached has no effect on a C# event.
	/// </summary>
	private void RemovePopupDelegate()
	{	
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushPopupCloseBtn -= OnCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
		shopUIManager.shopBuyItemResult -= ShopBuyCompleted;
		shopUIManager.shopCloseButtnClicked -= ShopCloseButtonClicked;

		//Super Sonic
		SupersonicEvents.onRewardedVideoInitSuccessEvent -= RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent -= RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent -= VideoStartEvent;
		SupersonicEvents.onVideoEndEvent -= VideoEndEvent;

		if (mRemainSandClock != null)
		{
			mRemainSandClock.closeTimeEvent -= PackEventClose;
			mRemainSandClock.CloseTimeObject();
			mRemainSandClock = null;
		}
	}

	/// <summary>
	/// Closing any popup gives input back.
	/// </summary>
	public void OnCloseBtn(int popupType)
	{
	    enableClick = true;
	}

	/// <summary>
	/// OK of a single popup, by type. Main retry reloads the lobby and destroys this object,
	/// unloading its atlas texture. Store link refreshes the labels. Poll retry sends the poll
	/// again with input still blocked. Every other type re-enables input.
	/// </summary>
	public void OnOkBtn(int popupType)
    {
        if (popupType == (int)PopupUIManager.PopupType.POPUP_BACKKEY_MAIN_RETRY)
        {
            MainMenuManager mainManager = GameObject.Find("UI Root").GetComponent<MainMenuManager>();
            mainManager.OnMainReloading();

			// Events are dropped before the destroy, so this object gets no further popup
			// callbacks.
			RemovePopupDelegate();

            NGUITools.Destroy(gameObject);
            // Unloads the atlas texture and clears it from the material, then frees unused assets.
            Resources.UnloadAsset(atlasMain.spriteMaterial.mainTexture);
            atlasMain.spriteMaterial.mainTexture = null;
            Resources.UnloadUnusedAssets();
            return;
        }
        else if (popupType == (int)PopupUIManager.PopupType.POPUP_STORE_LINK)
        {
			labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
			labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        }
        else if (popupType == (int)PopupUIManager.PopupType.POPUP_RETRY_MAIN_EVENT_POLLING)
        {
            RequestMainEventPolling(OnMainEventPolling);
            return;
        }
        enableClick = true;

    }

    public void OnLeftBtn(int popupType)
    {
        enableClick = true;
    }

    /// <summary>
    /// Right button of a choose popup, by type. Logout and the crew login-failed path keep input
    /// blocked. League migration continues to LeagueButtonEffect, quit closes the app, and the
    /// garage point confirm starts UIMainCarInfo's over-limit step.
    /// </summary>
    public void OnRightBtn(int popupType)
    {
        if (popupType == (int)PopupUIManager.PopupType.POPUP_LOGOUT)
        {
            enableClick = false;
            
            CylarixHubPlugin.Logout();
        }
        else if (popupType == (int)PopupUIManager.PopupType.POPUP_LEAGUE_GO_MIGRATION)
        {
            StartCoroutine(LeagueButtonEffect());
        }
        else if (popupType == (int)PopupUIManager.PopupType.POPUP_BACKKEY_APP_QUIT)
        {
            Application.Quit();
        }
        else if (popupType == (int)PopupUIManager.PopupType.POPUP_LOGIN_FAILED)
        {
            StartCoroutine(LoadUI("UICrewSystem", "CrewSystemMain"));
            return;
        }
        else if (popupType == (int)PopupUIManager.PopupType.POPUP_GARAGE_POINT_CONFIRM)
        {
            m_goCarInfoAndButtons.GetComponentInChildren<UIMainCarInfo>().StartOverLimit();
            enableClick = true;
        }
        else
        {
            enableClick = true;
        }
    }

	/// <summary>
	/// Shows the error code in a popup; isBack chooses the main retry type over a plain notice.
	/// </summary>
	public void ShowErrorResult(int resultCode, bool isBack)
    {
        string title = Localization.Localize("ERROR_POPUP_TITLE");
        string desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
        if(isBack)
        {
            popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_BACKKEY_MAIN_RETRY);
        }
        else
        {
            popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_NOTICE);
        }
    }

	/// <summary>
	/// Loads the timeline prefab once, places it closed off to the left and hands it this owner and
	/// the clan number. After 0.2 s it hooks OnHandleOpen to the handle as a one-shot delegate.
	/// </summary>
	IEnumerator LoadTimeline()
	{
		if (goTimeline != null)
			yield break;

	    string bundleName = "UIMain";
		string assetName = "MainTimeLine";

        GameObject pref = null;
        yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName,
			(result) =>
			{
				pref = result;
                if (pref != null)
                {
                    goTimeline = NGUITools.AddChild(gameObject, pref);
					// With PanelBG scale 1, the timeline sits at x -945 with BgPanel at +256
					// inside it, so once the timeline is at -256 the panel is at 0.
					goTimeline.transform.localPosition = new Vector3(timelinePosX*transform.Find("PanelBG").localScale.x, 0, 0);
					goTimeline.transform.Find("BgPanel").localPosition = new Vector3(-timelineToX*transform.Find("PanelBG").localScale.x, 0, 0);
					goTimeline.GetComponent<UIMainTimeLine>().owner = this;
					goTimeline.GetComponent<UIMainTimeLine>().clanNo = mClanNo;
                }
			}));

		yield return new WaitForSeconds(0.2f);

		UIEventTrigger triggerHandle = NGUITools.AddMissingComponent<UIEventTrigger> (goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").gameObject);
		// One-shot: each open or close re-adds the opposite handler when its tween ends.
		EventDelegate.Add(triggerHandle.onClick, OnHandleOpen, true);
	}

	public void ShowArticlePage()
	{
		if (!enableClick)
			return;

		enableClick = false;
	
	    StartCoroutine(BoardButtonClickEffect());
	}

	/// <summary>
	/// Destroys the timeline, loads the next menu as a child of this object with the lobby atlas,
	/// then drops the event bindings.
	/// </summary>
	IEnumerator LoadUI(string bundleName, string assetName)
	{
        if (goTimeline != null)
        {
            goTimeline.GetComponent<UIMainTimeLine>().DestroyTimeLine();
        }

        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, this.gameObject, atlasMain));

		RemovePopupDelegate();
	}

	/// <summary>
	/// Moves the timeline to its open or closed x over 0.25 s, turns the handle arrow and schedules
	/// the matching finish handler once.
	/// </summary>
	private void TweenTimeline(bool forward)
	{
		TweenRotation twRotation = goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle/Arrow").GetComponent<TweenRotation>();
		if (forward == true)
		{
			TweenPosition twPosition = TweenPosition.Begin(goTimeline, 0.25f, new Vector3(timelineToX*transform.Find("PanelBG").localScale.x, 0, 0));
			EventDelegate.Add(twPosition.onFinished, OnTimlineOpenFinish, true);
			twRotation.PlayForward();
		}
		else
		{
			TweenPosition twPosition = TweenPosition.Begin(goTimeline, 0.25f, new Vector3(timelinePosX*transform.Find("PanelBG").localScale.x, 0, 0));
			EventDelegate.Add(twPosition.onFinished, OnTimlineCloseFinish, true);
			twRotation.PlayReverse();
		}
	}

	/// <summary>
	/// Disables the handle collider during the slide, shows BgPanel and raises all timeline panels
	/// by 10 depth so they draw above the lobby.
	/// </summary>
	public void OnHandleOpen()
	{
        goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = false;
		goTimeline.transform.Find("BgPanel").gameObject.SetActive(true);
		
        UIPanel [] panels = goTimeline.transform.GetComponentsInChildren<UIPanel>(true);

		foreach (var panel in panels)
		{
			panel.depth = panel.depth + 10;
		}

		TweenTimeline(true);
	}

	public void OnHandleClose()
	{
        goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = false;
		TweenTimeline(false);
	}

	/// <summary>
	/// Slide done: the next handle click closes the timeline, the chat opens and the handle accepts
	/// clicks again.
	/// </summary>
	public void OnTimlineOpenFinish()
	{
		EventDelegate.Add(goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<UIEventTrigger>().onClick, OnHandleClose, true);
        goTimeline.GetComponent<UIMainTimeLine>().OnChatOpen();
        goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = true;
	}

	public void OnTimlineCloseFinish()
	{
		goTimeline.transform.Find("BgPanel").gameObject.SetActive(false);

		// The panels go back down the 10 depth steps that opening raised them.
		foreach (UIPanel panel in goTimeline.transform.GetComponentsInChildren<UIPanel>(true))
		{
			panel.depth = panel.depth - 10;
		}

		// The next handle click opens the timeline again.
		EventDelegate.Add(goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<UIEventTrigger>().onClick, OnHandleOpen, true);
	    goTimeline.GetComponent<UIMainTimeLine>().OnChatClose();
	    goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Clears the new-article flag and badge before opening the article page.
	/// </summary>
	IEnumerator BoardButtonClickEffect()
	{
		yield return new WaitForSeconds(0.1f);
	
		GameManager.isNewArticle = false;
		m_goBoardBtnBadge.SetActive(false);
		CylarixHubPlugin.ShowArticlePage();
	}

	public void ShowCollection()
	{
		if (!enableClick)
			return;
	
		enableClick = false;
	
		StartCoroutine(CollectionButtonClickEffect());
	}

	IEnumerator CollectionButtonClickEffect()
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(LoadUI("UICarCollection", "CarCollection"));
	}
	#endregion
	
	/// <summary>
	/// Toggles the more group; opening it also re-places the event, practice and bluetooth buttons
	/// and the background.
	/// </summary>
	public void OnMoreButtonClicked()
	{
		if (!enableClick)
			return;

	    if (m_goMoreButtonGroup.activeSelf == true)
	    {
	        m_goMoreButtonGroup.SetActive(false);
	    }
	    else
	    {
	        m_goMoreButtonGroup.SetActive(true);

		    m_goEventButton.SetActive(true);
		    m_goEventButton.transform.localPosition = new Vector3(0, -78.52f, 0);

		    m_goPracticeButton.transform.localPosition = new Vector3(0,6.4f,0);

		    m_goBlueToothButton.SetActive(true);
		    m_goBlueToothButton.transform.localPosition = new Vector3(0,90f,0);
		    m_trMoreGroupBg.localPosition = new Vector3(-2.66f, -128f, 0);
	    }
	}

	/// <summary>
	/// Runs after 0.1 s. With no attendance day this session, the evaluation prompt shows when the
	/// player has reached the configured level and has neither evaluated nor refused; otherwise the
	/// starter pack step runs. With an attendance day only input returns, since closing the board
	/// leads on.
	/// </summary>
	IEnumerator ShowEvaluatePopup(int dailyRewardCnt)
	{
		yield return new WaitForSeconds(0.1f);

		int nEvalenceLVReward = DataManager.instance.gameConfigInfo.GetPropTable((short)eConfigPropIdx.GAME_EVALUATE_REWARD_LEVEL);

		bool isEvaluated = false;
		bool isRejected = false;
        RankData.instance.GetIsEvaluatedValue(out isEvaluated, out isRejected);

		if (dailyRewardCnt <= 0 && PlayerDataManager.instance.GetPlayerLevel() >= nEvalenceLVReward && !isEvaluated && !isRejected)
		{
			m_goEvalAppleOkButton.SetActive(false);
			m_goEvalGoogleOkButton.SetActive(true);
			m_goEvaluationPopup.SetActive(true);
			enableClick = true;
		}
		else if (dailyRewardCnt <= 0)
		{
		    ShowStarterPackForce();
		}
		else
		{
		    enableClick = true;
		}
	}

	/// <summary>
	/// Requests the review reward and records evaluated and rejected as true; the prompt closes
	/// when the answer arrives.
	/// </summary>
	public void OnEvaluateOkButton()
	{
		if (!enableClick)
			return;
	
	    RequestEvaluateReward();

        RankData.instance.SetIsEvaluatedValue(true, true);
	}

	/// <summary>
	/// A STAR reward of 0 closes the prompt behind the EVALUATE_ALREADY notice. Any other value
	/// refreshes the labels, closes the prompt and opens the store page set below.
	/// </summary>
	private void RequestEvaluateReward()
	{
		NetSender<gc_ls_player_review_event_req, gc_ls_player_review_event_ans> evaluateSender = new NetSender<gc_ls_player_review_event_req, gc_ls_player_review_event_ans>();

		evaluateSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		evaluateSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.IS_NEW_TABLE_PROTOCOL, 1);

		evaluateSender.Send((answer) =>
		{
		    var info = answer;
		    int result = info.GetResult();

		    if (result == (int)eResultCode.RESULT_OK)
		    {
		        int i64Reward = info.GetAnswerInfo().GetPropTable((short)eItemId.STAR);

				if (i64Reward == 0)
				{
					m_goEvaluationPopup.SetActive(false);
					enableClick = false;
					string msg = Localization.Localize("EVALUATE_ALREADY");
					popupUIManager.OpenSinglePopup(Localization.Localize("EVALUATE_TITLE"), msg, Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_DIRECT);
				}
				else
				{
					RefreshPlayerInfo();

	                string url = string.Empty;
	                url = "https://play.google.com/store/apps/details?id=com.Cylarix.mmrrevolution";

					m_goEvaluationPopup.SetActive(false);
					Application.OpenURL(url);
					enableClick = true;
				}
		    }
		});
	}

	/// <summary>
	/// Cancel records (true, true) like OK, while close records (true, false); both continue to the
	/// starter pack step.
	/// </summary>
	public void OnEvaluateCancelButton()
	{
		if (!enableClick)
			return;

		m_goEvaluationPopup.SetActive(false);

        RankData.instance.SetIsEvaluatedValue(true, true);

	    ShowStarterPackForce();
	}

	public void OnEvaluateCloseButton()
    {
        if (!enableClick)
            return;

        m_goEvaluationPopup.SetActive(false);

        RankData.instance.SetIsEvaluatedValue(true, false);

        ShowStarterPackForce();
    }

	/// <summary>
	/// Opens the event code popup with four empty inputs and the description reset.
	/// </summary>
	public void OnEventCodeButtonClicked()
	{
		if (!enableClick)
			return;

        if (m_goMoreButtonGroup.activeSelf == true)
        {
            m_goMoreButtonGroup.SetActive(false);
        }

		m_lbEventDesc.text = Localization.Localize("EVENT_CODE_DESC");
		m_ipCodeInput_1.value = string.Empty;
		m_ipCodeInput_2.value = string.Empty;
		m_ipCodeInput_3.value = string.Empty;
		m_ipCodeInput_4.value = string.Empty;
		

        m_plEventCodePopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows LOADING and blocks input until the answer arrives. Success closes the popup behind a
	/// notice, and the five listed coupon errors replace the description.
	/// </summary>
	public void OnEventCodeOkButtonClicked()
	{
		if (!enableClick)
			return;

		m_lbEventDesc.text = Localization.Localize("LOADING");
		enableClick = false;
		RequestEventCode((int result) =>
		{
			enableClick = true;
			
			if (result == (int)eResultCode.RESULT_OK)
			{
				// Blocked again, so the notice's OK is what re-enables input.
				enableClick = false;

				string msg = Localization.Localize("EVENT_CODE_SUCCESS");
				popupUIManager.OpenSinglePopup(Localization.Localize("EVENT_CODE"), msg, Localization.Localize("OK"), (int)PopupUIManager.PopupType.POPUP_DIRECT);
				m_plEventCodePopup.gameObject.SetActive(false);
			}
			else if (result == (int)eResultCode.RESULT_ERROR_COUPONCODE_EXPIRED)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_EXPIRED");
			}
			else if (result == (int)eResultCode.RESULT_ERROR_COUPONCODE_ALREADY_USED)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_ALREADY_USED");
			}
			else if (result == (int)eResultCode.RESULT_ERROR_COUPONCODE_NOT_EXIST)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_NOT_EXISTS");
			}
			else if (result == (int)eResultCode.RESULT_ERROR_COUPONCODE_ALREADY_TAKED)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_ALREADY_TAKED");
			}
			else if (result == (int)eResultCode.RESULT_ERROR_COUPONCODE_REACH_MAX_CNT)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_REACH_MAX_CNT");
			}

		});
	}

	public void OnEventCloseButtonClicked()
	{
		if (!enableClick)
			return;

		m_plEventCodePopup.gameObject.SetActive(false);
	}

	private void RequestEventCode(Action<int> OnComplete)
    {
        NetSender<gc_ls_player_coupon_code_req, gc_ls_player_coupon_code_ans> couponCodeSender = new NetSender<gc_ls_player_coupon_code_req, gc_ls_player_coupon_code_ans>();

		// The four parts are joined with dashes: AB12, CD34, EF56 and GH78 become
		// AB12-CD34-EF56-GH78.
		string tempCode = m_ipCodeInput_1.value + "-" + m_ipCodeInput_2.value + "-" + m_ipCodeInput_3.value + "-" + m_ipCodeInput_4.value;
		
        couponCodeSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		couponCodeSender.GetReq().SetTextTable((short)ePlayerRewardEventProp.COUPON_CODE, tempCode);
        couponCodeSender.GetReq().GetRequestInfo().SetPropTable((short)ePlayerInit.IS_NEW_TABLE_PROTOCOL, 1);

        couponCodeSender.Send((answer) =>
        {
            var info = answer;
            int result = info.GetResult();
			OnComplete(result);
        });

    }

    /// <summary>
    /// Lights the clan badge for a new timeline message.
    /// </summary>
    public void OnNewTimeLineMessage()
    {
        m_goClanButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
    }

    /// <summary>
    /// Slides the mid buttons and, if the car info is open, closes the lineup and refreshes the
    /// short info; input returns in OnFinishButtonSliding.
    /// </summary>
    public void OnClickSlideCover()
    {
        if (!enableClick)
            return;
            
        enableClick = false;
        m_twMidButtons.enabled = true;
        m_twMidButtons.PlayForward();
        if (m_goCarInfoAndButtons.activeInHierarchy)
        {
            m_goLineup.GetComponent<TweenPosition>().PlayReverse();
            m_goCarInfoAndButtons.SetActive(false);
            SetShortCarInfo();
            turnOnLinup = false;
        }
    }

    /// <summary>
    /// Slides the buttons back and re-enables input at once.
    /// </summary>
    public void OnClickDimmCover()
    {
        enableClick = true;
        m_twMidButtons.PlayReverse();
    }

    /// <summary>
    /// Runs when a slide ends: swaps the dim and slide covers.
    /// </summary>
    public void OnFinishButtonSliding()
    {
        enableClick = true;

        if (m_goDimmCover.activeInHierarchy)
        {
            m_goDimmCover.SetActive(false);
            m_goSlideCover.SetActive(true);
        }
        else
        {
            m_goDimmCover.SetActive(true);
            m_goSlideCover.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the lineup strip. Closing hides the car info at once, while opening leaves it to
    /// OnFinishLineupSliding. The first tap ever also shows the second extra tutorial.
    /// </summary>
    public void OnClickTitleCar()
    {
        if (!enableClick)
            return;

        UISoundEffectPlayer.PlayClip(EffectName.BASIC);

        if (m_goCarInfoAndButtons.activeInHierarchy)
        {
            m_goCarInfoAndButtons.SetActive(false);
            m_goLineup.GetComponent<TweenPosition>().PlayReverse();
            turnOnLinup = false;
        }
        else
        {
            if (m_goMoreButtonGroup.activeInHierarchy)
            {
                m_goMoreButtonGroup.SetActive(false);
            }
            m_goLineup.GetComponent<TweenPosition>().enabled = true;
            m_goLineup.GetComponent<TweenPosition>().PlayForward();
            turnOnLinup = true;
        }

	    if (GameSettings.instance.isExTutorial2 == false)
	    {
	    	GameSettings.instance.isExTutorial2 = true;
	    	PlayerPrefs.SetInt("ExTutorial2", 1);
	    	ShowTutorialEx2();
	    }

		SetShortCarInfo();
    }

    /// <summary>
    /// When the strip has opened, shows car info for the selected car; when it has closed, hides
    /// it.
    /// </summary>
    public void OnFinishLineupSliding()
    {
        if (!turnOnLinup)
        {
            m_goCarInfoAndButtons.SetActive(false);
        }
        else
        {
            m_goCarInfoAndButtons.SetActive(true);
            m_goCarInfoAndButtons.GetComponentInChildren<UIMainCarInfo>().ShowInfo((short)LineupManager.instance.GetSelectedCarNo());
        }
    }

    /// <summary>
    /// Reacts only to a LineupTrigger whose road type differs from the last pick. It stores the new
    /// type, refreshes the short info and, when car info is present, rotates the model and shows
    /// that car.
    /// </summary>
    public void OnLineupClicked()
    {
        if (!enableClick)
            return;

        if (UIEventTrigger.current.GetComponent<LineupTrigger>() == null)
        {
            return;
        }

        if (UIEventTrigger.current.GetComponent<LineupTrigger>().type != LineupManager.instance.last_pick_type)
        {
            LineupManager.instance.last_pick_type = UIEventTrigger.current.GetComponent<LineupTrigger>().type;
            int carNo = UIEventTrigger.current.GetComponent<LineupTrigger>().carNo;
			SetShortCarInfo();

            if (m_goCarInfoAndButtons.GetComponentInChildren<UIMainCarInfo>() != null)
            {
                m_rotateMgr.RotateToType(LineupManager.instance.last_pick_type);
                m_goCarInfoAndButtons.GetComponentInChildren<UIMainCarInfo>().ShowInfo((short)carNo);
            }
        }
    }

    /// <summary>
    /// Records the current road type in selectCarSpecList, then opens the car collection.
    /// </summary>
    public void OnLineUpChangeClicked()
    {
        LineupManager.instance.selectCarSpecList.Add((int)LineupManager.instance.last_pick_type);
        StartCoroutine(LoadUI("UICarCollection", "CarCollection"));
    }

	/// <summary>
	/// Short info for the selected car, filled only while the lineup is closed and the car exists
	/// in the garage; otherwise the block is hidden.
	/// </summary>
	public void SetShortCarInfo()
	{
		int selectCarSpec = LineupManager.instance.GetSelectedCarNo();

		if (turnOnLinup == false && GarageDataManager.instance.IsExistCar((short)selectCarSpec))
		{
			UISprite trackBar = m_goShortCarInfo.GetComponent<UISprite>();
			UISprite trackBarR = m_goShortCarInfo.transform.Find("Sprite_main_type_l").GetComponent<UISprite>();

			UISprite spriteClass = m_goShortCarInfo.transform.Find("Sprite_grade").GetComponent<UISprite>();
	        UILabel labelInfo = m_goShortCarInfo.transform.Find("Sprite_grade/Label_lv/Label").GetComponent<UILabel>();

	        // Car class from the thousands digit: car 4012 gives 3 and sprite popup_c3.
	        int carClass = selectCarSpec / 1000 - 1;
	        spriteClass.spriteName = "popup_c" + carClass.ToString();

	        player_car_info carInfo = GarageDataManager.instance.GetPlayerCarInfo((short)selectCarSpec);
			game_car_info target = GarageDataManager.instance.GetGameCarInfo((short)selectCarSpec);

            labelInfo.text = carInfo.GetPropTable((short)ePlayerCarSpecModelProp.LEVEL).ToString();
            
			// The track flags add up to a code: TR 2, F 4, R 8, FF 16.
			int val = 0;

			if (target.GetPropTable((short)eWorldCarSpecDetailProp.TR) == (int)eProperties.ENABLE)
	        {
			    val += 2;
			}
			
			if (target.GetPropTable((short)eWorldCarSpecDetailProp.F) == (int)eProperties.ENABLE)
			{
		    	val += 4;
			}
			
			if (target.GetPropTable((short)eWorldCarSpecDetailProp.R) == (int)eProperties.ENABLE)
			{
			    val += 8;
			}
			
			if (target.GetPropTable((short)eWorldCarSpecDetailProp.FF) == (int)eProperties.ENABLE)
			{
			    val += 16;
			}

			// A single flag shows one bar; 10 (TR and R) and 20 (F and FF) show two; other sums
			// leave the sprites as they were.
			switch (val)
			{
			    case 2:
			        trackBar.spriteName = "comm_trac_m_info3";
			        trackBar.gameObject.SetActive(true);
			        trackBarR.gameObject.SetActive(false);
			        break;
			    case 4:
			        trackBar.spriteName = "comm_trac_m_info1";
			        trackBar.gameObject.SetActive(true);
			        trackBarR.gameObject.SetActive(false);
			        break;
			    case 8:
			        trackBar.spriteName = "comm_trac_m_info2";
			        trackBar.gameObject.SetActive(true);
			        trackBarR.gameObject.SetActive(false);
			        break;
			    case 16:
			        trackBar.spriteName = "comm_trac_m_info0";
			        trackBar.gameObject.SetActive(true);
			        trackBarR.gameObject.SetActive(false);
			        break;
			    case 10:
			        trackBar.spriteName = "comm_trac_m_info3";
			        trackBarR.spriteName = "comm_trac_m_info2";
			        trackBar.gameObject.SetActive(true);
			        trackBarR.gameObject.SetActive(true);
			        break;
			    case 20:
			        trackBar.spriteName = "comm_trac_m_info1";
			        trackBarR.spriteName = "comm_trac_m_info0";
			        trackBar.gameObject.SetActive(true);
			        trackBarR.gameObject.SetActive(true);
			        break;
			}

		}
		else
		{
			m_goShortCarInfo.SetActive(false);
		}
	}
}
