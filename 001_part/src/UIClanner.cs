/*
 * Runs the clan main screen. Start waits for the clan atlas to load, then Start2 finds the popup
 * manager and requests the player's clan data, and OnPlayerClan fills the top, bottom, box and
 * clan panels from ClanManager, sets up the race button for the current season phase, and may open
 * the result, daily-reward and help popups. Button handlers share the enableClick flag: each one
 * checks and clears it, and it is set again by OnPlayerClan, GachaResultClose, OnOkBtn or a
 * popup's close callback. Leaving the screen goes through LoadPanel, which removes the timeline,
 * popup handlers and back-key handler before loading the next UI. The chest's camera depth is
 * lowered whenever a popup or panel covers the screen and raised when it closes.
 */
using UnityEngine;
using System;
using System.Collections;
using tellalix.protocol;
using Common;
using WrtSoundEffect;

public class UIClanner : MonoBehaviour 
{
	/// <summary>
	/// Set in Start2 and read by nearly every method, so no handler may run before Start2.
	/// </summary>
	private ClanManager clanMgr;
	public Transform trPanelTop;
	public Transform trPanelBottom;
	public Transform trPanel;
	public Transform trPanelBox;
	/// <summary>
	/// Cached by DrawPresentBox and ChestRayParticle; OnBadgeGacha compares the badge count against
	/// this cached value, not a fresh one.
	/// </summary>
	int costClanBadge;
	GameObject goTween = null;
	public GameObject prefTimeline;
	/// <summary>
	/// Taken from the "Panel-Popup" object in Start2; ShowErrorResult and RemovePopupDelegate
	/// depend on it.
	/// </summary>
	private PopupUIManager popupUIManager = null;
	/// <summary>
	/// Click gate shared by all buttons. Starts false, so no button works until OnPlayerClan
	/// finishes the first time.
	/// </summary>
	bool enableClick = false;
	/// <summary>
	/// Set only once the daily-reward prefab has loaded; while true, BackEvent ignores the back
	/// key.
	/// </summary>
	private bool isDailyRewardShow = false;
	/// <summary>
	/// Same as isDailyRewardShow, for the clan result popup.
	/// </summary>
	private bool isResultPopupShow = false;
	/// <summary>
	/// Created once on the first successful OnPlayerClan and reused on reloads, so the timeline is
	/// not duplicated.
	/// </summary>
	private GameObject goTimeline = null;
	/// <summary>
	/// Passed to the atlas loader on start and unload, and used as the key for DestroyBeforeMenu
	/// and LoadUI.
	/// </summary>
	public UIAtlas atlasClan;
	/// <summary>
	/// Callback given to the atlas loader; runs only after atlasClan is ready. The clan request is
	/// sent last, so its reply always finds clanMgr and popupUIManager set.
	/// </summary>
	public void Start2()
	{
		clanMgr = ClanManager.instance;
		
		UIPanel trPanelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager = trPanelPopup.GetComponent<PopupUIManager>();

		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CLAN_ENTER);

		clanMgr.RequestPlayerClan(OnPlayerClan);
	}

	void Start()
	{
		// The coroutine loads the atlas and then calls Start2.
		StartCoroutine(UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan));
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Writes the badge count, chest price, how many chests can be opened and the progress bar.
	/// Example: 250 badges at cost 100 gives "2" openable and a bar value of 2.5; 10,500 badges
	/// gives 105, shown as "99" with the plus sign visible.
	/// </summary>
	public void DrawPresentBox()
	{
		UILabel labelCount = trPanelTop.Find("Key/Sprite/Value").GetComponent<UILabel>();
		labelCount.text = string.Format("{0:n0}", DataManager.instance.playerClanBadge);

		UILabel labelCurKey = trPanelBox.Find("Box/CurrentKey").GetComponent<UILabel>();
		labelCurKey.text = string.Format(DataManager.instance.playerClanBadge.ToString());

		costClanBadge = DataManager.instance.costClanBadge;
		UILabel labelCostClanBadge = trPanelBox.Find("Box/PresentPrice").GetComponent<UILabel>();
		labelCostClanBadge.text = costClanBadge.ToString();

		// Integer division drops the remainder: 199 badges at cost 100 gives 1.
		int availableCount = (int)(DataManager.instance.playerClanBadge / costClanBadge);
		if (availableCount > 0)
			trPanelBox.Find("Box/AvailableOpenCount").GetComponent<UILabel>().text = availableCount.ToString();
		else
			trPanelBox.Find("Box/AvailableOpenCount").GetComponent<UILabel>().text = "0";
		
		Transform trPlus = trPanelBox.Find("Box/Plus");
		// The label shows at most two digits; the plus sprite marks that the real count is larger.
		if (availableCount > 99)
		{			
			trPanelBox.Find("Box/AvailableOpenCount").GetComponent<UILabel>().text = "99";
			trPlus.gameObject.SetActive(true);
		}
		else
		{
			trPlus.gameObject.SetActive(false);
		}

		// Float division keeps the fraction the integer count drops, e.g. 150/100 = 1.5.
		float fProgress = (float)DataManager.instance.playerClanBadge / (float)costClanBadge;
		trPanelBox.Find("Box/Progress Bar").GetComponent<UISlider>().value = fProgress;		
	}

	/// <summary>
	/// Shows the glow rays only while at least one chest can be opened. Stop alone would leave
	/// emitted particles on screen, so Clear is also called.
	/// </summary>
	void ChestRayParticle()
	{
		costClanBadge = DataManager.instance.costClanBadge;
		int availableCount = (int)(DataManager.instance.playerClanBadge / costClanBadge);
		if (availableCount > 0)
		{
			trPanelBox.Find("ChestBase/Glow RaysLock").GetComponent<ParticleSystem>().Play();
		}
		else
		{
			trPanelBox.Find("ChestBase/Glow RaysLock").GetComponent<ParticleSystem>().Stop();
			trPanelBox.Find("ChestBase/Glow RaysLock").GetComponent<ParticleSystem>().Clear();
		}
	}
	
	/// <summary>
	/// A result of 1 means success. Any other value opens the error popup. In both cases clicks are
	/// enabled again, the previous menu is destroyed, and the back handler is registered (once, also
	/// when this runs again on a reload).
	/// </summary>
	public void OnPlayerClan(int result)
	{		
		if (result == 1)
		{
			// Box panel is redrawn before the panels are shown so they never appear with stale
			// values.
			DrawPresentBox();
			trPanelTop.gameObject.SetActive(true);
			trPanelBottom.gameObject.SetActive(true);
			trPanelBox.gameObject.SetActive(true);

			ChestRayParticle();
			
			trPanel.gameObject.SetActive(true);
			UILabel labelClanName = trPanel.Find("MyClan/ClanName/Label").GetComponent<UILabel>();		
			labelClanName.text = clanMgr.mClanName;

			UILabel labelClanMember = trPanel.Find("ClanMember/Label").GetComponent<UILabel>();
			labelClanMember.text = clanMgr.mClanEntryCount.ToString() + "/" + clanMgr.mClanMemberCount.ToString();

			UILabel labelClanPoint = trPanel.Find("MyClan/ClanPoint/Value").GetComponent<UILabel>();
			labelClanPoint.text = clanMgr.mClanPoint.ToString();

			UILabel labelClanRanking = trPanel.Find("MyClan/ClanRanking/Value").GetComponent<UILabel>();
			// A ranking of 0 is shown as "-" instead of a number.
			labelClanRanking.text = clanMgr.mClanRanking == 0 ? "-" : clanMgr.mClanRanking.ToString();

			UILabel LabelClanWL = trPanel.Find("MyClan/ClanRecord/Record").GetComponent<UILabel>();
			LabelClanWL.text = "[ffbc00]" + clanMgr.mClanWin.ToString() + "[-][ffffff]" + Localization.Localize("CLAN_WIN") + "[-] [ffbc00]" + clanMgr.mClanLose.ToString() + "[-][ffffff]" + Localization.Localize("CLAN_LOST") + "[-]";

			UILabel labelClanWinStreak = trPanel.Find("MyClan/WinStreak/Value").GetComponent<UILabel>();
			labelClanWinStreak.text = clanMgr.mClanWinningStreak.ToString();
								
			UILabel labelGrade = trPanel.Find("MyClan/ClanName/Grade").GetComponent<UILabel>();
			// Grade is stored from 0 and displayed from 1, so 0 shows "1".
			labelGrade.text = (clanMgr.mClanGrade + 1).ToString();

			// Both this check and the next light the same "New" marker, once for new members and
			// once for pending join requests when authority is 0.
			if (clanMgr.mClanNewbieCount > 0)
			{
				Transform trNew = trPanelBottom.Find("ClanMember/New");
				trNew.gameObject.SetActive(true);
			}
			if (clanMgr.mClanJoinRequestCount > 0 && clanMgr.mClanAuthority == 0)
			{
				Transform trNew = trPanelBottom.Find("ClanMember/New");
				trNew.gameObject.SetActive(true);
			}

			if (RankData.instance.IsClanMissionButtonNew(PlayerDataManager.instance.maxClanMissionNo))
			{
				Transform trNew = trPanelBottom.Find("ClanMission/New");
				trNew.gameObject.SetActive(true);
			}

			// The countdown labels and sand-glass animation run only while the season status has
			// time left.
			if (clanMgr.mClanSeasonStatusExpireInSec > 0)
			{
				UILabel labelRemainHour = trPanelBottom.Find("Center/RemainTime/Hour").GetComponent<UILabel>();
				UILabel labelRemainMinute = trPanelBottom.Find("Center/RemainTime/Min").GetComponent<UILabel>();
			
				labelRemainHour.text = clanMgr.mRemainHour;
				labelRemainMinute.text = clanMgr.mRemainMinute;

				DateTime expireTime = clanMgr.mExpireTime.AddDays(0);
				// The sand-glass coroutine receives the value Util derives from the remaining
				// seconds, cast to int.
				long second = Common.Util.GetCloseTimeFromRemainTime(clanMgr.mClanSeasonStatusExpireInSec);
				StartCoroutine(trPanelBottom.Find("Center/RemainTime/SandGlass").GetComponent<SendClockManager>().StartSendClockAnimation((int)second));
			}

			// The result popup needs both a last result other than -1 and its info object;
			// RankData then decides, by a value read from that info, whether it was already shown.
			if (clanMgr.mClanLastMatchResult != -1 && clanMgr.mLastMatchResultInfo != null)
			{
				int reward = clanMgr.mLastMatchResultInfo.GetPropTable((short)15124);
				if (!RankData.instance.IsClanResultShow(reward))
				{
					ShowClanResult();
				}
			}

			// Ready and practice phases share one path: the center button opens the practice race
			// through OnClanRaceAttend, and the MatchReady label shows the phase message.
			if ((clanMgr.mClanSeasonStatus == (int)ClanDefine.CLAN_SEASONSTATUS.SEASON_READY)
				|| (clanMgr.mClanSeasonStatus == (int)ClanDefine.CLAN_SEASONSTATUS.PARTTRACTICE))
			{
				string strResult = string.Empty;
				if (clanMgr.mClanMatchResult == (int)ClanDefine.SeasonReadyResult.GHOST_CLAN)
				{
					strResult = Localization.Localize("CLANBATTLE_GHOSTPHASE_DESC4");
				}
				else if (clanMgr.mClanMatchResult == (int)ClanDefine.SeasonReadyResult.RESIG_CLAN)
				{
					strResult = Localization.Localize("CLANBATTLE_GHOSTPHASE_DESC3");
				}
				else if (clanMgr.mClanMatchResult == (int)ClanDefine.SeasonReadyResult.NEW_CLAN)
				{
					// A new clan with fewer than 4 entries gets a different message than one with
					// 4 or more.
					if (clanMgr.mClanEntryCount < 4)
					{
						strResult = Localization.Localize("CLANBATTLE_GHOSTPHASE_DESC1");
					}
					else
					{
						strResult = Localization.Localize("CLANBATTLE_GHOSTPHASE_DESC2");
					}
				}

				// The score panel is hidden whenever the ready-phase result is not OK.
				if (clanMgr.mClanMatchResult != (int)ClanDefine.SeasonReadyResult.OK)
				{
					trPanel.Find("MatchScore").gameObject.SetActive(false);
				}
					
				trPanelBottom.Find("Center/ClanRaceAttend/Label").GetComponent<UILabel>().color = Color.white;
				trPanelBottom.Find("Center/ClanRaceAttend/Label").GetComponent<UILocalize>().key = "CLAN_DEFENCE_READY";
				// The collider and event trigger make the center button clickable;
				// AddMissingComponent reuses a trigger that is already there.
				NGUITools.AddWidgetCollider(trPanelBottom.Find("Center/ClanRaceAttend").gameObject);
				UIEventTrigger trClanRaceAttend = NGUITools.AddMissingComponent<UIEventTrigger>(trPanelBottom.Find("Center/ClanRaceAttend").gameObject);
				EventDelegate.Add(trClanRaceAttend.onClick, OnClanRaceAttend);			
				
				trPanel.Find("MatchReady/Label").GetComponent<UILabel>().text = strResult;
				trPanel.Find("MatchReady").gameObject.SetActive(true);
			}
			else if (clanMgr.mClanSeasonStatus == (int)ClanDefine.CLAN_SEASONSTATUS.SEASON_OPEN)
			{
				string strResult = string.Empty;
				if (clanMgr.mClanMatchResult == (int)ClanDefine.BattleResult.ENEMY_PRACTICE_FINISH)
				{
					strResult = Localization.Localize("CLANBATTLE_BATTLEPHASE_DESC3");
				}
				else if (clanMgr.mClanMatchResult == (int)ClanDefine.BattleResult.NO_EXIST_CLAN)
				{
					strResult = Localization.Localize("CLANBATTLE_BATTLEPHASE_DESC2");
				}
				else if (clanMgr.mClanMatchResult == (int)ClanDefine.BattleResult.NO_PRACTICE)
				{
					strResult = Localization.Localize("CLANBATTLE_BATTLEPHASE_DESC1");
				}
				else if (clanMgr.mClanMatchResult == (int)ClanDefine.BattleResult.BANNED)
				{
					strResult = Localization.Localize("CLANBATTLE_BATTLEPHASE_DESC3");
				}
				else if (clanMgr.mClanMatchResult == (int)ClanDefine.BattleResult.INSUFFICIENT_MEMBER)
				{
					strResult = Localization.Localize("CLANBATTLE_BATTLEPHASE_DESC4");
				}

				trPanelBottom.Find("Center/ClanRaceAttend/Label").GetComponent<UILocalize>().key = "CLAN_CLANBATTLE_RACE";
				trPanelBottom.Find("Center/ClanRaceAttend/Sprite").GetComponent<UISprite>().spriteName = "add_btn_icon_battle";
				trPanelBottom.Find("Center/ClanRaceAttend/Sprite").GetComponent<UISprite>().MakePixelPerfect();
				// This check and the next are complementary, so exactly one of them runs for any
				// result.
				if (clanMgr.mClanMatchResult != (int)ClanDefine.BattleResult.OK)
				{
					trPanel.Find("MatchScore").gameObject.SetActive(false);
					trPanel.Find("MatchReady/Label").GetComponent<UILabel>().text = strResult;
					trPanel.Find("MatchReady").gameObject.SetActive(true);
					trPanelBottom.Find("Center/ClanRaceAttend/Dim").gameObject.SetActive(true);
				}

				if (clanMgr.mClanMatchResult == (int)ClanDefine.BattleResult.OK)
				{
					trPanelBottom.Find("Center/ClanRaceAttend/Label").GetComponent<UILabel>().color = Color.white;
					NGUITools.AddWidgetCollider(trPanelBottom.Find("Center/ClanRaceAttend").gameObject);
					UIEventTrigger trClanRaceAttend = NGUITools.AddMissingComponent<UIEventTrigger>(trPanelBottom.Find("Center/ClanRaceAttend").gameObject);
					EventDelegate.Add(trClanRaceAttend.onClick, ClanRaceStart);

					// Enemy values come from the enemy's number and text property tables under
					// fixed keys; they are shown the same way as the own clan (ranking 0 as "-",
					// grade plus one).
					clan_simple_info enemyClan = clanMgr.mEnemyClanInfo;
					if (enemyClan != null)
					{
						int enemyAuthority = enemyClan.GetPropTable((short)15105);
						int enemyClanRanking = enemyClan.GetPropTable((short)15108);
						int enemyClanPoint = enemyClan.GetPropTable((short)15104);
						int enemyClanPointChange = enemyClan.GetPropTable((short)15126);
						int enemyClanWin = enemyClan.GetPropTable((short)15111);
						int enemyClanDraw = enemyClan.GetPropTable((short)15112);
						int enemyClanLose = enemyClan.GetPropTable((short)15113);
						int enemyWinningStreak = enemyClan.GetPropTable((short)15120);
						string enemyClanName = enemyClan.GetTextTable((short)15107);

						UILabel enemyLabelClanName = trPanel.Find("EnemyClan/ClanName/Label").GetComponent<UILabel>();
						enemyLabelClanName.text = enemyClanName;
						
						UILabel enemyLabelClanPoint = trPanel.Find("EnemyClan/ClanPoint/Value").GetComponent<UILabel>();
						enemyLabelClanPoint.text = enemyClanPoint.ToString();
						
						UILabel enemyLabelClanRanking = trPanel.Find("EnemyClan/ClanRanking/Value").GetComponent<UILabel>();
						enemyLabelClanRanking.text = enemyClanRanking == 0 ? "-" : enemyClanRanking.ToString();

						UILabel enemyLabelClanWL = trPanel.Find("EnemyClan/ClanRecord/Record").GetComponent<UILabel>();
						enemyLabelClanWL.text = "[ffbc00]" + enemyClanWin.ToString() + "[-][ffffff]" + Localization.Localize("CLAN_WIN") + "[-] [ffbc00]" + enemyClanLose.ToString() + "[-][ffffff]" + Localization.Localize("CLAN_LOST") + "[-]";
						
						UILabel enemyLabelClanWinStreak = trPanel.Find("EnemyClan/WinStreak/Value").GetComponent<UILabel>();
						enemyLabelClanWinStreak.text = enemyWinningStreak.ToString();

						UILabel enemyLabelGrade = trPanel.Find("EnemyClan/ClanName/Grade").GetComponent<UILabel>();
						enemyLabelGrade.text = (enemyAuthority + 1).ToString();

						// MyScore comes from ClanManager while EnemyScore comes from the enemy's
						// property table.
						trPanel.Find("MatchScore/MyScore").GetComponent<UILabel>().text = clanMgr.mClanMatchPoint.ToString();
						trPanel.Find("MatchScore/EnemyScore").GetComponent<UILabel>().text = enemyClanPointChange.ToString();

						// Score and enemy panels are shown only when enemy info exists; with a
						// null enemy they keep their earlier state.
						trPanel.Find("MatchScore").gameObject.SetActive(true);
						trPanel.Find("EnemyClan").gameObject.SetActive(true);
					}
				}
			}

			// Runs on every successful load, but DailyReward clears the reward, so the popup
			// appears at most once per reward.
			DailyReward();
			
			if (goTimeline == null)
				goTimeline = NGUITools.AddChild(this.gameObject, prefTimeline);
			// Assigned on every call, also when the timeline already existed.
			goTimeline.GetComponent<UIClanTimeLine>().ownerClanner = this;
	
			// The clan help opens once; SetToolTipShow records it so later visits skip it.
			if (RankData.instance.IsToolTipShow(RankData.ToolTipShow.TIP.CLAN) == false)
			{
				GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.Show(UIHelp.HELP_TITLE.CLAN_MAIN);
				RankData.instance.SetToolTipShow(RankData.ToolTipShow.TIP.CLAN);
			}
		}
		else
		{
			ShowErrorResult(result);
		}

		// Runs on success and failure alike, so the error popup is the only thing still holding
		// the screen after a failed request.
		enableClick = true;
		
		LoadMenuManager.instance.DestroyBeforeMenu(atlasClan.name);
		// Removing before adding keeps one subscription even when a reload calls this method
		// again.
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}

	/// <summary>
	/// Help screens lower the chest camera while open and raise it again on close.
	/// </summary>
	public void OnHelpShow()
	{
		ShowChestCamera(false);
	}

	public void OnHelpClose()
	{
		ShowChestCamera(true);
	}

	/// <summary>
	/// Handles the back key by closing the topmost layer first: nothing while a reward or result
	/// popup is open, then the gacha result, then the chat, and only then leaving the screen
	/// through OnBack.
	/// </summary>
	void BackEvent()
	{
		if (isDailyRewardShow || isResultPopupShow)
			return;

		// GachaResultClose turns this collider off, so while it is on the gacha result view is
		// treated as open.
		if (trPanelBox.Find("BG/Tint").GetComponent<BoxCollider>().enabled == true)
		{
			OnGachaResultClose();
		}
		else if (goTimeline != null && goTimeline.GetComponent<UIClanTimeLine>().isChatOpen)
		{
			goTimeline.GetComponent<UIClanTimeLine>().OnChatClose();
		}
		else
		{
			OnBack();	
		}		
	}

	/// <summary>
	/// Clearing mClanDailyReward in ClanManager after showing it stops later reloads from showing
	/// the same reward again.
	/// </summary>
	public void DailyReward()
	{
		if (clanMgr.mClanDailyReward > 0)
		{
			ShowDailyReward(clanMgr.mClanDailyReward);
			clanMgr.mClanDailyReward = 0;
		}
	}

	/// <summary>
	/// Loads the result popup from the "UIClan" bundle and adds it under this object's parent. The
	/// flag and camera change happen only if the prefab loads; on a null prefab nothing changes.
	/// </summary>
	public void ShowClanResult()
	{
		string bundleName = "UIClan";
		string assetName = "ClanResultPopup";
		
		GameObject pref = null;
		StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(
			bundleName,
			assetName,
			result => 
			{
				pref = result;
				if (pref != null)
				{
					ShowChestCamera(false);
					
					isResultPopupShow = true;
					
					GameObject go = NGUITools.AddChild(this.transform.parent.gameObject, pref);
					// The popup gets this instance; OnClanResultClose undoes the camera change and
					// the flag.
					go.GetComponent<UIClanResultPopup>().clanner = this;
				}
			}
		));
	}

	/// <summary>
	/// Sets the chest camera's depth, its draw order among cameras: 1 when the screen is active and
	/// -1 while something covers it.
	/// </summary>
	void ShowChestCamera(bool show)
	{
		if (show)
		{
			trPanelBox.Find("ChestCamera").camera.depth = 1.0f;
		}
		else
		{
			trPanelBox.Find("ChestCamera").camera.depth = -1.0f;
		}
	}

	public void OnClanResultClose()
	{
		ShowChestCamera(true);			
		isResultPopupShow = false;
	}
	
	/// <summary>
	/// Same loading pattern as ShowClanResult, for the daily-reward popup; the reward amount is
	/// formatted into the localized "CLAN_TAKEKEY" text.
	/// </summary>
	public void ShowDailyReward(int reward)
	{
		string bundleName = "UIClan";
		string assetName = "ClanDailyRewardPopup";
		
		GameObject pref = null;
		StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(
			bundleName,
			assetName,
			result => 
			{
				pref = result;
				if (pref != null)
				{
					ShowChestCamera(false);
					
					isDailyRewardShow = true;
					
					GameObject go = NGUITools.AddChild(this.transform.parent.gameObject, pref);
					go.GetComponent<UIClanDailyReward>().clanner = this;

					go.transform.Find("Panel/LabelReward").GetComponent<UILabel>().text = string.Format(Localization.Localize("CLAN_TAKEKEY"), reward);
				}
			}
		));
	}

	public void OnDailyRewardClose()
	{
		ShowChestCamera(true);			
		isDailyRewardShow = false;
	}	

	public void OnGachaResultClose()
	{
		StartCoroutine(GachaResultClose());
	}

	/// <summary>
	/// Resets the chest after a gacha result: turns off the tint collider and fade, clears the
	/// prize particles, shrinks the prize to zero scale and rewinds the chest. The clip is set to
	/// time 0 with speed 0 and played for 0.1 seconds so its first pose is applied, then stopped.
	/// Afterwards the glow rays are recomputed from the new badge count, every prize card is
	/// hidden, the chest can be tapped again, the panel depth returns from 8 to 5, and clicks are
	/// enabled.
	/// </summary>
	IEnumerator GachaResultClose()
	{
		Transform trBox = trPanelBox.Find("BG/Tint").GetComponent<Transform>();	
		trBox.GetComponent<BoxCollider>().enabled = false;
		trBox.GetComponent<AlphaAnimation>().alphaValue = 0.0f;

		Transform trPrize = trPanelBox.Find("Prize/PrizeAnimation").GetComponent<Transform>();		
		trPrize.GetComponent<ParticleEvent>().StopParticles(3);
		trPanelBox.Find("PrizeCardGlows").GetComponent<ParticleSystem>().Clear();	
		trPanelBox.Find("Star pop").GetComponent<ParticleSystem>().Clear();
		trPanelBox.Find("ChestBase/OpenChestEffects").GetComponent<ParticleSystem>().Clear();

		Vector3 scale = trPanelBox.Find("Prize/PrizeAnimation").localScale;
		scale.x = 0.0f;
		scale.y = 0.0f;
		trPanelBox.Find("Prize/PrizeAnimation").localScale = scale;
		
		trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>().Stop();
		trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].time = 0;
		trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 0;
		trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>().Play();			
		yield return new WaitForSeconds(0.1f); 
		trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>().Stop();	
		trPanelBox.Find("_SEQUENCER").GetComponent<ParticleEvent>().StopParticles(2);
		
		ChestRayParticle();	
		
		// hide Item
		trPanelBox.Find("Prize/PrizeAnimation/ExpCard").gameObject.SetActive(false);
		trPanelBox.Find("Prize/PrizeAnimation/CarCard").gameObject.SetActive(false);
		trPanelBox.Find("Prize/PrizeAnimation/Coupon").gameObject.SetActive(false);	
		trPanelBox.Find("Prize/PrizeAnimation/Evolve").gameObject.SetActive(false);
		trPanelBox.Find("Prize/PrizeAnimation/Exchange").gameObject.SetActive(false);	
		trPanelBox.Find("CardCount").gameObject.SetActive(false);
		trPanelBox.Find("CardTitle").gameObject.SetActive(false);
		
		trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = true;
		
		trPanelBox.GetComponent<UIPanel>().depth = 5;
		
		enableClick = true;
	}

	/// <summary>
	/// Shows what a chest gave. Every known item kind fills one prize card, sets the chest clip
	/// speed to 1, turns on the card glows, plays the sequencer animation and disables the chest
	/// collider until GachaResultClose; clicks stay disabled until then. An item that matches no
	/// branch only re-enables clicks. The box sound plays in every case.
	/// </summary>
	IEnumerator ShowBadgeGachaResult(int itemNo, int itemCount)
	{
		// Depth 8 raises the box panel above the others while the result shows; GachaResultClose
		// sets it back to 5.
		trPanelBox.GetComponent<UIPanel>().depth = 8;
		trPanelBox.Find("Prize/PrizeAnimation/ExpCard").gameObject.SetActive(false);
		trPanelBox.Find("Prize/PrizeAnimation/CarCard").gameObject.SetActive(false);

		if (itemNo == (int)ITEM_NO.COUPON)
		{			
			GameObject goCard = trPanelBox.Find("Prize/PrizeAnimation/Coupon").gameObject;
			goCard.GetComponent<UISprite>().spriteName = "cn_tamp_0";
			goCard.transform.Find("Count").GetComponent<UILabel>().text = string.Format("X {0:n0}", itemCount);
			goCard.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (itemNo >= 16013 && itemNo <= 16016)
		{
			string itemName = string.Empty;
			string itemKey = "box_exchange_parts";			

			switch (itemNo)
			{
				case 16013: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), 3); 	break;
				case 16014: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), 4); 	break;
				case 16015: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), 5); 	break;
				case 16016: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), 6); 	break;
			}

			GameObject goExchange = trPanelBox.Find("Prize/PrizeAnimation/Exchange").gameObject;
			UISprite icon = goExchange.transform.Find("Icon").GetComponent<UISprite>();
			icon.spriteName = itemKey;
			goExchange.transform.Find("Count").GetComponent<UILabel>().text = itemName;	
			goExchange.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (itemNo >= 16024 && itemNo <= 16026)
		{
			string itemName = string.Empty;
			string itemKey = "box_exchange_kia";			

			switch (itemNo)
			{
				case 16024: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_KIA_TICKET"), 4); 	break;
				case 16025: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_KIA_TICKET"), 5); 	break;
				case 16026: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_KIA_TICKET"), 6); 	break;
			}

			GameObject goExchange = trPanelBox.Find("Prize/PrizeAnimation/Exchange").gameObject;
			UISprite icon = goExchange.transform.Find("Icon").GetComponent<UISprite>();
			icon.spriteName = itemKey;
			goExchange.transform.Find("Count").GetComponent<UILabel>().text = itemName;	
			goExchange.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (itemNo >= 16034 && itemNo <= 16036)
		{
			string itemName = string.Empty;
			string itemKey = "box_exchange_choroq";			

			switch (itemNo)
			{
				case 16034: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_CHOROQ_TICKET"), 4);	break;
				case 16035: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_CHOROQ_TICKET"), 5); 	break;
				case 16036: itemName = string.Format(Localization.Localize("LABEL_EXCHANGE_CHOROQ_TICKET"), 6); 	break;
			}

			GameObject goExchange = trPanelBox.Find("Prize/PrizeAnimation/Exchange").gameObject;
			UISprite icon = goExchange.transform.Find("Icon").GetComponent<UISprite>();
			icon.spriteName = itemKey;
			goExchange.transform.Find("Count").GetComponent<UILabel>().text = itemName;	
			goExchange.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (itemNo >= 22611 && itemNo <= 22615)
		{
			string itemKey = string.Empty;
			string itemName = string.Empty;			

			switch (itemNo)
			{
				case 22611: itemKey = "evo_icon";		 	itemName = "LABEL_EVOLVE_ITEM";		break;
				case 22613: itemKey = "booster_kia"; 		itemName = "TITLE_KIA";				break;
				case 22612: itemKey = "booster_choroQ"; 	itemName = "TITLE_CHOROQ";			break;
				case 22614: itemKey = "booster_unique"; 	itemName = "LABEL_UNIQUE";			break;
				case 22615: itemKey = "booster_type"; 		itemName = "LABEL_SPECIAL";			break;
			}

			GameObject goEvolve = trPanelBox.Find("Prize/PrizeAnimation/Evolve").gameObject;
			UISprite icon = goEvolve.transform.Find("Icon").GetComponent<UISprite>();
			if (itemNo != 22611) 
				itemName = string.Format(Localization.Localize("LABEL_PERCENT_UP_EVOLVE_ITEM"), Localization.Localize(itemName));
			else
				itemName = Localization.Localize(itemName);
			icon.spriteName = itemKey;
			goEvolve.transform.Find("Count").GetComponent<UILabel>().text = itemName;
			goEvolve.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (itemNo == (int)ITEM_NO.COUPON3)
		{			
			GameObject goCard = trPanelBox.Find("Prize/PrizeAnimation/Coupon").gameObject;
			goCard.GetComponent<UISprite>().spriteName = "cn_tamp_1";
			goCard.transform.Find("Count").GetComponent<UILabel>().text = string.Format("X {0:n0}", itemCount);
			goCard.SetActive(true);
			
			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (GarageDataManager.IsExpCard((short)itemNo))
		{
			GameObject goExpCard = trPanelBox.Find("Prize/PrizeAnimation/ExpCard").gameObject;

			// Only these five numbers get an amount; any other exp card shows an empty label.
			string exp = string.Empty;
			if (itemNo == 4998)
				exp = string.Format("{0:n0}", 10000);
			else if (itemNo == 3998)
				exp = string.Format("{0:n0}", 5000);
			else if (itemNo == 2998)
				exp = string.Format("{0:n0}", 1000);
			else if (itemNo == 1998)
				exp = string.Format("{0:n0}", 500);
			else if (itemNo == 5998)
				exp = string.Format("{0:n0}", 100);

			goExpCard.transform.Find("Label").GetComponent<UILabel>().text = exp;	
			goExpCard.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else if (GarageDataManager.instance.IsValidCarCard((short)itemNo))
		{
			// The thousands digit is the grade. Example: 3052 gives grade 3, grade sprite
			// "popup_c2", and car icon 3051 (3052 / 10 * 10 + 1).
			int carGrade = itemNo / 1000;
			trPanelBox.Find("Prize/PrizeAnimation/CarCard/Grade").GetComponent<UISprite>().spriteName = "popup_c" + (carGrade - 1).ToString();
			trPanelBox.Find("Prize/PrizeAnimation/CarCard/Name").GetComponent<UILocalize>().key = GarageDataManager.GetCarName((short)itemNo);

			UITexture texCar = trPanelBox.Find("Prize/PrizeAnimation/CarCard/Car").GetComponent<UITexture>();
			texCar.gameObject.SetActive(false);			
			int carNo = itemNo / 10 * 10 + 1;		
			// The coroutine waits for the icon before showing the card; the callback gives the
			// texture a new material and shows it only if the label object still exists.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture(
				"CarIcon", carNo.ToString(),
				texture =>
				{
				if (texCar != null)
				{
					texCar.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					texCar.mainTexture = texture;
					texCar.gameObject.SetActive(true);
				}
				}
			));

			trPanelBox.Find("Prize/PrizeAnimation/CarCard").gameObject.SetActive(true);

			Animation ani = trPanelBox.Find("_SEQUENCER").animation;
			if (ani != null)
			{
				trPanelBox.Find("ChestBase/GlodChestB").GetComponent<Animation>()["Take 001"].speed = 1;
				trPanelBox.Find("PrizeCardGlows").gameObject.SetActive(true);
				ani.Play();
			}
			trPanelBox.Find("Box").GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			enableClick = true;
		}

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.BOX_OBJECT);
	}
	
	/// <summary>
	/// Opens a chest if the badge count covers the cached cost. On shortage the popup's type makes
	/// OnOkBtn only re-enable clicks.
	/// </summary>
	public void OnBadgeGacha()
	{
		if (!enableClick)
			return;
		
		enableClick = false;

		if (DataManager.instance.playerClanBadge >= costClanBadge)
		{
			clanMgr.RequestPlayerBadgeGacha(OnBadgeGachaComplete, costClanBadge, DataManager.instance.playerClanBadge);
		}
		else
		{
			// Passing result 1 with an explicit message makes the message replace the default
			// error-code text.
			ShowErrorResult(1, Localization.Localize("CLAN_GIFTBOX"), Localization.Localize("CLAN_GIFTBOX_SHORTAGEKEY"), (int)OpenPopupType.NO_REWARD_SHORTAGE_CLAN_BADGE);
		}
	}	

	/// <summary>
	/// Redraws the badge counts before the animation starts; the result animation runs only for an
	/// item number above 0, and failures go to the error popup.
	/// </summary>
	public void OnBadgeGachaComplete(int result, int itemNo, int itemCount)
	{
		if (result == 1)
		{
			DrawPresentBox();
			if (itemNo > 0)
			{
				StartCoroutine(ShowBadgeGachaResult(itemNo, itemCount));
			}
		}
		else
		{
			ShowErrorResult(result);
		}
	}

	IEnumerator ClanMissionButton()
	{
		// The mission number in StageManager is reset to 0 before the mission panel loads.
		StageManager.instance.clanMissionNo = 0;
		yield return StartCoroutine(LoadPanel("UIClanMission", "ClanMission"));
	}

	public void OnClanMission()
	{
		if (!enableClick)
			return;
		
		enableClick = false;

		StartCoroutine(ClanMissionButton());		
	}

	IEnumerator ChangeClanMemberButton()
	{
		yield return StartCoroutine(LoadPanel("UIClan", "ClanMember"));
	}

	public void OnClanMember()
	{
		if (!enableClick)
			return;
		
		enableClick = false;

		StartCoroutine(ChangeClanMemberButton());		
	}
	
	IEnumerator ChangeClanRaceAttendButton()
	{
		yield return StartCoroutine(LoadPanel("UIClan", "PracticeRace"));
	}

	/// <summary>
	/// Checks the phase again, since this handler is attached during ready or practice and can stay
	/// on the button; in other phases the click is ignored and enableClick is left unchanged.
	/// </summary>
	public void OnClanRaceAttend()
	{
		if (clanMgr.mClanSeasonStatus == (int)ClanDefine.CLAN_SEASONSTATUS.SEASON_READY ||
			clanMgr.mClanSeasonStatus == (int)ClanDefine.CLAN_SEASONSTATUS.PARTTRACTICE)
		{
			if (!enableClick)
				return;
		
			enableClick = false;

			StartCoroutine(ChangeClanRaceAttendButton());
		}
	}

	IEnumerator ChangeClanRaceStartButton()
	{
		yield return StartCoroutine(LoadPanel("UIClan", "ClanRace"));
	}

	/// <summary>
	/// Same guard as OnClanRaceAttend, but for the open season and the race panel.
	/// </summary>
	public void ClanRaceStart()
	{
		if (clanMgr.mClanSeasonStatus == (int)ClanDefine.CLAN_SEASONSTATUS.SEASON_OPEN)
		{
			if (!enableClick)
				return;
		
			enableClick = false;

			StartCoroutine(ChangeClanRaceStartButton());
		}
	}

	IEnumerator ChangeRankingButton()
	{		
		yield return StartCoroutine(LoadPanel("UIClan", "ClanRanking"));
	}

	public void OnClanRanking()
	{
		if (!enableClick)
			return;
		
		enableClick = false;
		
		StartCoroutine(ChangeRankingButton());
	}

	/// <summary>
	/// Removing handlers that are not subscribed has no effect, so this can be called safely from
	/// every exit path.
	/// </summary>
	void RemovePopupDelegate()
	{
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushPopupCloseBtn -= OnOkBtn;
	}

	/// <summary>
	/// Builds and opens a one-button popup. The title defaults to the error title; the message
	/// depends on the code, and a given strMsg replaces it. Codes RANK_BAN and 23513 also replace
	/// popType with RESTART and RETRY, which decides what OnOkBtn does. Example: code 5 with no
	/// other arguments shows the ERROR_CODE text with 5 and type 0, so OK requests the clan data
	/// again.
	/// </summary>
	public void ShowErrorResult(int resultCode, string strTitle = null, string strMsg = null, int popType = 0)
	{
		string strTitleTxt = null;
		string strMsgTxt = string.Empty;			
		if (strTitle != null)
		{
			strTitleTxt = strTitle;
		}
		else
		{
			strTitleTxt = Localization.Localize("ERROR_POPUP_TITLE");
		}		

		int type = popType;
		if (resultCode == (int)ServerAPI.RESULT.RANK_BAN)
		{
			strMsgTxt = Localization.Localize("CLAN_BAN_POPUP_DESC");
			type = (int)OpenPopupType.RESTART;
		}		
		else if (resultCode == 23513)
		{
			strMsgTxt = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
			type = (int)OpenPopupType.RETRY;
		}
		else
		{
			strMsgTxt = string.Format(Localization.Localize("ERROR_CODE"), resultCode); 
		}
		
		if (strMsg != null)
		{
			strMsgTxt = strMsg;
		}

		// Both the button and the close button call OnOkBtn; it or LoadPanel removes these
		// handlers.
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushPopupCloseBtn += OnOkBtn;
		popupUIManager.OpenSinglePopup(strTitleTxt, strMsgTxt, Localization.Localize("OK"), type);
		ShowChestCamera(false);
	}

	/// <summary>
	/// RESTART goes back to the main screen and RETRY reloads this screen. The two no-reward types
	/// only re-enable clicks. Any other type requests the clan data again, and OnPlayerClan then
	/// enables clicks.
	/// </summary>
	public void OnOkBtn(int popupType)
	{
		// The chest camera comes back first, whichever way the popup is closed.
		ShowChestCamera(true);
		
		// These two branches return early because LoadPanel already removes the popup handlers.
		if (popupType == (int)OpenPopupType.RESTART)
		{
			StartCoroutine(LoadPanel("UIMain", "Main"));
			return;
		}
		else if (popupType == (int)OpenPopupType.RETRY)
		{
			StartCoroutine(LoadPanel("UIClan", "Clanner"));
			return;
		}
		else if (popupType == (int)OpenPopupType.NO_REWARD_SHORTAGE_CLAN_BADGE)
		{
			// nothing
		}
		else if (popupType == (int)OpenPopupType.NO_REWARD_CLAN_BAN)
		{
			// nothing
		}
		else
		{
			// The clicks stay disabled here; the OnPlayerClan reply enables them.
			RemovePopupDelegate();
			clanMgr.RequestPlayerClan(OnPlayerClan);	
			return;		
		}

		RemovePopupDelegate();

		enableClick = true;
	}

	/// <summary>
	/// Removes the popup handlers before the object is destroyed, then releases the clan atlas.
	/// </summary>
	public void Destroy()
	{
		RemovePopupDelegate();
		NGUITools.Destroy(this.gameObject);
		UIClanAtlasLoader.instance.UnloadAtlas(atlasClan);
	}
	
	/// <summary>
	/// Common exit to another UI: destroys the timeline, lowers the chest camera and removes the
	/// popup and back-key handlers, then lets LoadMenuManager load the asset with this object and
	/// atlas.
	/// </summary>
	IEnumerator LoadPanel(string bundleName, string assetName)
	{
		if (goTimeline != null)
		{
			goTimeline.GetComponent<UIClanTimeLine>().DestroyTimeLine();
		}
		
		ShowChestCamera(false);		
		RemovePopupDelegate();
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI( 
			bundleName, assetName, this.gameObject, atlasClan,
			
			null
		));
	}

	IEnumerator ChangeBackButton()
	{		
		yield return StartCoroutine(LoadPanel("UIMain", "Main"));
	}

	/// <summary>
	/// Goes back to the main screen, behind the same click gate as the other buttons.
	/// </summary>
	public void OnBack()
	{		
		if (!enableClick)
			return;
		
		enableClick = false;
		
		StartCoroutine(ChangeBackButton());
	}

	/// <summary>
	/// Called when the manage popup closes. With reload set, clicks stay disabled until the clan
	/// data returns and OnPlayerClan enables them.
	/// </summary>
	public void OnClanManageClose(bool reload)
	{
		ShowChestCamera(true);
		
		if (reload)
		{
			clanMgr.RequestPlayerClan(OnPlayerClan);	
		}
		else
		{
			enableClick = true;
		}
	}
	
	/// <summary>
	/// Opens the manage popup under this object's parent; the clicks stay disabled until
	/// OnClanManageClose.
	/// </summary>
	IEnumerator ChangeManageButton()
	{		
		string bundleName = "UIClan";
		string assetName = "ClanManage";
		
		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(
			bundleName,
			assetName,
			result => 
			{
				pref = result;
				if (pref != null)
				{
					ShowChestCamera(false);
					
					GameObject go = NGUITools.AddChild(this.transform.parent.gameObject, pref);
					go.GetComponent<UIClanManage>().uiClanner = this;
				}
			}
		));
	}

	public void OnManage()
	{		
		if (!enableClick)
			return;
		
		enableClick = false;
		
		StartCoroutine(ChangeManageButton());
	}

	/// <summary>
	/// Opening the chat clears the new-message icon; clicks stay disabled until OnTimeLineClose.
	/// </summary>
	public void OnTimeLineOpen()
	{			
		if (!enableClick)
			return;
		
		enableClick = false;
		
		trPanelBottom.Find("ClanMessage/Icon").gameObject.SetActive(true);
		trPanelBottom.Find("ClanMessage/NewIcon").gameObject.SetActive(false);
		goTimeline.GetComponent<UIClanTimeLine>().OnChatOpen();
	}

	public void OnTimeLineClose()
	{
		enableClick = true;
		
		trPanelBottom.Find("ClanMessage/Icon").gameObject.SetActive(true);
		trPanelBottom.Find("ClanMessage/NewIcon").gameObject.SetActive(false);
	}

	/// <summary>
	/// Swaps the message icon for the new-message icon; OnTimeLineOpen and OnTimeLineClose swap it
	/// back.
	/// </summary>
	public void OnNewTimeLineMessage()
	{
		trPanelBottom.Find("ClanMessage/Icon").gameObject.SetActive(false);
		trPanelBottom.Find("ClanMessage/NewIcon").gameObject.SetActive(true);
	}

	IEnumerator ChangeLastResultButton()
	{
		string bundleName = "UIClan";
		string assetName = "ClanLastResult";

		yield return StartCoroutine(LoadPanel(bundleName, assetName));
	}

	/// <summary>
	/// Without a stored latest result the popup explains that it is empty; its type makes OnOkBtn
	/// only re-enable clicks.
	/// </summary>
	public void OnLastResult()
	{
		if (!enableClick)
			return;

		enableClick = false;

		if (clanMgr.mClanLastestMatchResult != -1 && clanMgr.mLastestMatchResultInfo != null)
		{
			StartCoroutine(ChangeLastResultButton());
		}
		else
		{
			ShowErrorResult(1, Localization.Localize("CLANBATTLE_LASTCLANBATTLE_RESULT"), Localization.Localize("CLANBATTLE_LASTCLANBATTLE_BLANK"), (int)OpenPopupType.NO_REWARD_CLAN_BAN);
		}
	}
}
