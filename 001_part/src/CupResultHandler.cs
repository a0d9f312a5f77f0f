/*
 * Shows a cup or expert cup result and returns to the main menu. Both public setters forward into
 * ShowResult, which fills the rank, the times, the level, the experience bar, the coins and the
 * limited item marker, plays the win sound only for rank 1, then enables clicks. OK and Retry both
 * clear clickEnable and close after 0.3 seconds, with Retry first setting GameManager.isRaceRetry;
 * the back key closes at once.
 */
using UnityEngine;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// Result screen of a cup or expert cup race: the rank, this race's time against the best time (seconds), the
/// experience bar, coins and the limited item.
/// </summary>
public class CupResultHandler : MonoBehaviour
{
	public UILabel m_lbRank = null;
	public UILabel m_lbCurrentRaceTime = null;
	public UILabel m_lbLastRaceTime = null;
	public UILabel m_lbLV = null;
	public UILabel m_lbExpDetail = null;
	public UILabel m_lbGainCoinValue = null;
	public UISprite m_spLVAni = null;
	public UISlider m_sliderExp = null;
	public GameObject m_goLimitedItem = null;
	public GameObject m_goNewRecord = null;

	private bool clickEnable = false;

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

	public void SetResult(int raceRank, float raceTime, float lastRaceTime, int oldLv, int newLv, int oldExp, int newExp,
	                      int oldGaugeMaxExp, int preNextGaugeMaxExp, int newGaugeMaxExp, int coin,
	                      player_cup_class_rank_table_info rankTable, int changeRankCondition,
	                      game_limited_item_info limitedItemInfo, game_item_info limitedItemDetailInfo)
	{
		// preNextGaugeMaxExp becomes the level's starting experience and newGaugeMaxExp the next
		// level's, the range the bar is measured in; the expert setter passes them the same way.
		ShowResult(raceRank, raceTime, lastRaceTime, oldLv, newLv, oldExp, newExp, preNextGaugeMaxExp, newGaugeMaxExp, coin, limitedItemInfo);
	}

	public void SetExpertResult(int raceRank, float raceTime, float lastRaceTime, int oldLv, int newLv, int oldExp, int newExp,
	                            int oldGaugeMaxExp, int preNextGaugeMaxExp, int newGaugeMaxExp, int coin,
	                            player_expert_cup_class_rank_table_info rankTable, int changeRankCondition,
	                            game_limited_item_info limitedItemInfo, game_item_info limitedItemDetailInfo)
	{
		ShowResult(raceRank, raceTime, lastRaceTime, oldLv, newLv, oldExp, newExp, preNextGaugeMaxExp, newGaugeMaxExp, coin, limitedItemInfo);
	}

	/// <summary>
	/// Times come in seconds. A best time of 0 means none yet; a time below the best is a new record.
	/// </summary>
	void ShowResult(int raceRank, float raceTime, float lastRaceTime, int oldLv, int newLv, int oldExp, int newExp,
	                int levelStartExp, int nextLevelExp, int coin, game_limited_item_info limitedItemInfo)
	{
		m_lbRank.text = raceRank.ToString();
		// Seconds become milliseconds, truncated: 62.3456 s gives 62345.
		m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString((int)(raceTime * 1000));
		m_lbLastRaceTime.text = Common.Util.RaceTimeToString((int)(lastRaceTime * 1000));
		// A best time of 0 means there is none, so any time is a record; an equal time is not.
		m_goNewRecord.SetActive(lastRaceTime == 0.0f || raceTime < lastRaceTime);

		m_lbLV.text = newLv.ToString();
		m_spLVAni.gameObject.SetActive(newLv > oldLv);
		// A drop in experience shows as +0 rather than as a negative gain.
		m_lbExpDetail.text = string.Format("+{0}", Mathf.Max(0, newExp - oldExp));
		// The fill is progress inside the current level: start 1000, next 1500 and experience 1250
		// give 0.5. It is clamped to 0..1, and is 0 when the range is empty or inverted, which
		// also avoids dividing by zero.
		m_sliderExp.value = nextLevelExp > levelStartExp ? Mathf.Clamp01((float)(newExp - levelStartExp) / (float)(nextLevelExp - levelStartExp)) : 0f;

		m_lbGainCoinValue.text = coin.ToString();
		m_goLimitedItem.SetActive(limitedItemInfo != null);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(raceRank == 1 ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

		clickEnable = true;
	}

	public void OnOkButtonClicked()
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
		// Set before the delayed close, which then follows the same path as OK.
		GameManager.isRaceRetry = true;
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
