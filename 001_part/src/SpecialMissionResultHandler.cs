/*
 * Shows a special mission result: the outcome, the goal for the race mode, the coins gained, and
 * an experience bar animated across any level-ups. SetResult fills the labels and stores the bar
 * start and end values. A tap on the screen collider then runs RunExpTimer one frame at a time.
 * When it ends, the OK button appears, plus retry on failure. The leaving buttons share
 * clickEnable, remove the popup subscription added in Start, and transition back to the main
 * scene.
 */
using UnityEngine;
using System.Collections;
using tellalix.protocol;
using System.Collections.Generic;

public class SpecialMissionResultHandler : MonoBehaviour
{
	public UILabel labelExpDetail;
	public UILabel labelGainCoinValue;
	public UILabel labelGoalResultValue;
	public UILabel labelGoalValue;
	public UILabel labelLVAfter;
	public UILabel labelLVBefore;
	public UILabel labelResult;
	public UILabel labelButtonOk;
	public UILabel labelTouchMe;
	public UISprite spriteLVAni;
	public UISlider sliderExpAfter;
	public UISlider sliderExpBefore;
	
	private int mBeforeLvl = 0;
	private int mAfterLvl = 0;
	private float mBeforeTuningSlideValue = 0;
	private float mAfterTuningSlideValue = 0;	
	private PopupUIManager popupUIManager;
	public GameObject spriteButtonBuyParts;
	public GameObject spriteButtonRetry;
	public GameObject spriteButtonOK;
	public BoxCollider screenCollider;
	
	private bool m_clickEnable = false;
	private bool mIsMissionSuccess = false;

	public bool clickEnable
	{
		get{return m_clickEnable;}
		set{m_clickEnable = value;}
	}						
	
	void Start()
	{				
		// Expects a scene object named Panel-Popup that carries a PopupUIManager. Each leaving
		// button removes the OnOkBtn subscription added here before the transition.
		UIPanel popupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager = popupPanel.GetComponent<PopupUIManager>();
		
		AddPopupDelegate();		
	}
	
	void Update()
	{
	}
	
	public void SetResult(RaceMode mode, bool success, int rank, int lap, int oldLv, int newLv, int oldExp, int newExp, int oldLimitExp, int curLimitExp, int newLimitExp, int coin, int raceRewardCoin, int specialEvent, int conditionLap, int conditionRank)
	{		
		mIsMissionSuccess = success;		
		mBeforeLvl = oldLv;
		mAfterLvl = newLv;		
		
		
		if(success)
		{
			labelResult.text = Localization.Localize("RUI_MISSION_SUCCESS");		
			labelResult.color = Color.red;			
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_OK");						
		}
		else
		{
            GameManager.needSpecialMissionAnimation = false;
			labelResult.text = Localization.Localize("RUI_MISSION_FAIL");
			labelResult.color = Color.blue;			
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
		}
		
		// All buttons are hidden and the screen collider is enabled, so the first tap goes to
		// OnScreenClicked.
		spriteButtonRetry.SetActive(false);
		spriteButtonBuyParts.SetActive(false);
		spriteButtonOK.SetActive(false);
		
		labelTouchMe.gameObject.SetActive(true);
		screenCollider.enabled = true;
		
		switch(mode)
		{
		case RaceMode.Boss:
			labelGoalValue.text = string.Format(Localization.Localize("CONDITION_1"), conditionRank.ToString(), conditionLap.ToString());
			labelGoalResultValue.text = string.Format(Localization.Localize("RANKING"), rank.ToString());
			break;
			
		case RaceMode.Normal:
			labelGoalValue.text = string.Format(Localization.Localize("CONDITION_2"), conditionRank.ToString(), conditionLap.ToString());
			labelGoalResultValue.text = string.Format(Localization.Localize("RANKING"), rank.ToString());
			break;
			
		case RaceMode.Elimination:
		case RaceMode.TimeExtend:
		case RaceMode.Reverse:
			labelGoalValue.text = string.Format(Localization.Localize("CONDITION_3"), conditionLap.ToString());
			labelGoalResultValue.text = string.Format(Localization.Localize("LAP"), lap.ToString());
			break;	      

		default:
			labelGoalValue.text = string.Empty;
			break;
		}
		
		labelLVBefore.text = oldLv.ToString();

		// At level 1 the shown value is newExp itself, not newExp minus oldLimitExp. Both bars are
		// still measured against newLimitExp - oldLimitExp.
		if(newLv == 1)
		{
			labelLVAfter.gameObject.SetActive(false);
			spriteLVAni.gameObject.SetActive(false);
			labelExpDetail.text = string.Format("{0}/{1} (+{2})", newExp, newLimitExp - oldLimitExp, newExp - oldExp);
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}
		else if(oldLv == newLv)
		{
			labelLVAfter.gameObject.SetActive(false);
			spriteLVAni.gameObject.SetActive(false);
			labelExpDetail.text = string.Format("{0}/{1} (+{2})", newExp - oldLimitExp, newLimitExp - oldLimitExp, newExp - oldExp);
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}
		else		
		{
			// On a level-up, curLimitExp is the threshold that was crossed. With limits 100, 200
			// and 350 and experience 150 rising to 260, the text is "60/150 (+110)". The after bar
			// is 0.4, the before bar starts at 0, and the animation starts from (150 - 100) / (200
			// - 100) = 0.5.
			labelLVAfter.gameObject.SetActive(true);
			spriteLVAni.gameObject.SetActive(true);
			labelLVAfter.text = newLv.ToString();
			labelExpDetail.text = string.Format("{0}/{1} (+{2})", newExp - curLimitExp, newLimitExp - curLimitExp, newExp - oldExp);
			sliderExpBefore.value = 0;		
			sliderExpAfter.value = (float)(newExp - curLimitExp) / (float)(newLimitExp - curLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = (float)(oldExp - oldLimitExp) / (float)(curLimitExp - oldLimitExp);
		}
		
		labelGainCoinValue.text = raceRewardCoin.ToString();

		clickEnable = true;
		
	}
		
	void StartExpSlideEffect()
	{
		// Started by name. RunExpTimer calls this again after each step, so the animation is a
		// chain of short coroutines, one per frame.
		StartCoroutine("RunExpTimer");
	}
	
	IEnumerator RunExpTimer()
	{
		Dictionary<short, game_player_level_info> levelTable = DataManager.instance.gamePlayerLevelInfo;
		
		float expectMaxExp = 0;
		float expectMinExp = 0;
		
		// Both bounds are property 312 of the level table entries for the current and next level,
		// so mBeforeLvl + 1 must have an entry.
		expectMinExp = levelTable[(short)mBeforeLvl].GetPropTable((short)312);
		expectMaxExp = levelTable[(short)(mBeforeLvl + 1)].GetPropTable((short)312);
		
		int myExp = PlayerDataManager.instance.GetPlayerExp();
		
		// The text scales the level's span by the bar value: a span of 200 at 0.25 shows 50/200.
		labelExpDetail.text = string.Format("{0}/{1}", (int)((expectMaxExp - expectMinExp) * mBeforeTuningSlideValue), (expectMaxExp - expectMinExp));	
		
		// While levels remain, the bar grows by 0.01 per frame until it reaches 1, then resets to
		// 0 and raises mBeforeLvl. Starting from 0.5, that takes about 50 frames.
		if(mBeforeLvl < mAfterLvl)
		{
			sliderExpAfter.value = 1;	
			
			if(mBeforeTuningSlideValue >= 1)
			{	
				mBeforeTuningSlideValue = 0;
				sliderExpBefore.value = mBeforeTuningSlideValue;
				yield return null;
				mBeforeLvl ++;
				StartExpSlideEffect();				
			}
			else
			{
				sliderExpBefore.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.01f;
				yield return null;	
				StartExpSlideEffect();				
			}
		}
		else
		{
			sliderExpAfter.value = mAfterTuningSlideValue;
			
			// On the last level, the bar grows until it reaches the stored after value. Half a
			// second later the final level is shown and the buttons appear.
			if(mBeforeTuningSlideValue >= mAfterTuningSlideValue)
			{
				mBeforeTuningSlideValue = mAfterTuningSlideValue;
				sliderExpBefore.value = mBeforeTuningSlideValue;
				yield return new WaitForSeconds (0.5f);
				
				labelExpDetail.text = string.Empty;
				labelLVBefore.text = mAfterLvl.ToString();
				labelLVAfter.gameObject.SetActive(false);
				spriteLVAni.gameObject.SetActive(false);
				
				if(mIsMissionSuccess)
				{
					clickEnable = true;
					spriteButtonOK.SetActive(true);
				}
				else
				{
					clickEnable = true;
					
					spriteButtonOK.SetActive(true);
					spriteButtonRetry.SetActive(true);					
				}
			}
			else
			{
				sliderExpBefore.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.01f;
				yield return null;	
				StartExpSlideEffect();				
			}
		}	
	}

	void RemovePopupDelegate()
	{
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
	}
	
	void AddPopupDelegate()
	{		
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
	}

	public void OnOkBtn(int popupType)
	{		      
	}

	public void ShowRaceErrorResult(int result)
	{
		string title = Localization.Localize("ERROR_POPUP_TITLE");
		// The numeric result is formatted into the localized error text and shown in a
		// single-button popup of type 1.
		string text = string.Format(Localization.Localize("ERROR_CODE"), result);

		popupUIManager.OpenSinglePopup(title, text, Localization.Localize("OK"), 1);
	}

    public void OnOKButtonClicked()
    {
        if (!clickEnable)
        {
            return;
        }

        clickEnable = false;
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

    public void OnBuyPartsButtonClicked()
    {
        if (!clickEnable)
        {
            return;
        }

        clickEnable = false;
        GameManager.isGoPurchaseParts = true;
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

    public void OnGarageButtonClicked()
    {
        if (!clickEnable)
        {
            return;
        }

        clickEnable = false;
        // Sets GameManager.isRaceRetry before the transition, the same flag the practice retry
        // path sets.
        GameManager.isRaceRetry = true;
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

	public void OnScreenClicked()
	{
		if(clickEnable == false)
			return;
		
		labelTouchMe.gameObject.SetActive(false);
		// clickEnable stays false for the whole bar animation and is set again only when
		// RunExpTimer finishes.
		clickEnable = false;
		StartExpSlideEffect();
	}
}
