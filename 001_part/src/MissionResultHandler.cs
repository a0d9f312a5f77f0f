using UnityEngine;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// Result screen of a mission (stage) race and of a special mission race: success or failure against the mission's
/// goal, the rank or laps reached, the experience bar, coins, the stage rewards and the limited item. A failed
/// mission offers retry and the parts shop.
/// </summary>
public class MissionResultHandler : MonoBehaviour
{
	public UILabel labelResult;
	public UILabel labelGoalValue;
	public UILabel labelGoalResultValue;
	public UILabel labelLackTime;
	public UILabel labelLV;
	public UILabel labelExpDetail;
	public UILabel labelExpCard;
	public UILabel labelGainCoinValue;
	public UILabel labelButtonOk;
	public UISprite spriteLVAni;
	public UISlider sliderExp;
	public GameObject goRewardCar;
	public GameObject goRewardCard;
	public GameObject goLimitedItem;
	public GameObject spriteButtonBuyParts;
	public GameObject spriteButtonRetry;
	public GameObject spriteButtonOK;

	private bool clickEnable = false;
	private bool mIsMissionSuccess = false;

	void Start()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}

	private void OnBackKey()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		CloseResultUI();
	}

	/// <summary>
	/// missionParams is the mission's rank limit (Normal and Boss); maxLap the race's laps. The gauge values are the
	/// level table's experience at oldLv, newLv and newLv + 1.
	/// </summary>
	public void SetResult(RaceMode mode, bool success, int rank, int lap, int oldLv, int newLv, int oldExp, int newExp,
	                      int oldGaugeMaxExp, int preNextGaugeMaxExp, int newGaugeMaxExp, int coin, int maxLap, int missionParams,
	                      game_limited_item_info limitedItemInfo, game_item_info limitedItemDetailInfo, int lackTime, int expCardValue)
	{
		mIsMissionSuccess = success;

		if(success)
		{
			labelResult.text = Localization.Localize("RUI_MISSION_SUCCESS");
			labelResult.color = Color.red;
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_OK");
		}
		else
		{
			GameManager.needMissionAnimation = false;
			labelResult.text = Localization.Localize("RUI_MISSION_FAIL");
			labelResult.color = Color.blue;
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
		}

		switch(mode)
		{
		case RaceMode.Boss:
			labelGoalValue.text = string.Format(Localization.Localize("CONDITION_1"), missionParams.ToString(), maxLap.ToString());
			labelGoalResultValue.text = string.Format(Localization.Localize("RANKING"), rank.ToString());
			break;

		case RaceMode.Normal:
			labelGoalValue.text = string.Format(Localization.Localize("CONDITION_2"), missionParams.ToString(), maxLap.ToString());
			labelGoalResultValue.text = string.Format(Localization.Localize("RANKING"), rank.ToString());
			break;

		case RaceMode.Elimination:
		case RaceMode.TimeExtend:
		case RaceMode.Reverse:
			labelGoalValue.text = string.Format(Localization.Localize("CONDITION_3"), maxLap.ToString());
			labelGoalResultValue.text = string.Format(Localization.Localize("LAP"), lap.ToString());
			break;

		default:
			labelGoalValue.text = string.Empty;
			labelGoalResultValue.text = string.Empty;
			break;
		}

		// The seconds short of the goal are shown only for a failed mission.
		labelLackTime.gameObject.SetActive(!success && lackTime > 0);
		labelLackTime.text = string.Format(Localization.Localize("RUI_MISSION_LACK_TIME"), lackTime);

		labelLV.text = newLv.ToString();
		spriteLVAni.gameObject.SetActive(newLv > oldLv);
		labelExpDetail.text = string.Format("+{0}", Mathf.Max(0, newExp - oldExp));
		sliderExp.value = GetExpRatio(newExp, preNextGaugeMaxExp, newGaugeMaxExp);
		labelExpCard.gameObject.SetActive(expCardValue > 0);
		labelExpCard.text = string.Format("+{0}", expCardValue);

		labelGainCoinValue.text = coin.ToString();

		StageManager stageManager = StageManager.instance;
		goRewardCar.SetActive(stageManager.stageCarReward != null && stageManager.stageCarReward.GetCarTable().Count > 0);
		goRewardCard.SetActive(stageManager.stageCardReward != null && stageManager.stageCardReward.GetCardTable().Count > 0);
		goLimitedItem.SetActive(limitedItemInfo != null);

		spriteButtonOK.SetActive(true);
		spriteButtonRetry.SetActive(!success);
		spriteButtonBuyParts.SetActive(!success);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(success ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

		clickEnable = true;
	}

	/// <summary>
	/// Share of the level's span reached, 0 to 1; 0 when the span is empty.
	/// </summary>
	float GetExpRatio(int exp, int levelStartExp, int nextLevelExp)
	{
		if(nextLevelExp <= levelStartExp)
			return 0f;

		return Mathf.Clamp01((float)(exp - levelStartExp) / (float)(nextLevelExp - levelStartExp));
	}

	public void OnOKButtonClicked()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		StartCoroutine(ButtonEffect());
	}

	public void OnRetryButtonClicked()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		GameManager.isRaceRetry = true;
		StartCoroutine(ButtonEffect());
	}

	public void OnBuyPartsButtonClicked()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		GameManager.isGoPurchaseParts = true;
		StartCoroutine(ButtonEffect());
	}

	IEnumerator ButtonEffect()
	{
		yield return new WaitForSeconds(0.3f);
		CloseResultUI();
	}

	void CloseResultUI()
	{
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
