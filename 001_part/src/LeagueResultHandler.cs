/*
 * Shows a league race's result, then hands the race board to the rank change screen. SetResult
 * fills the labels, keeps both rank tables and enables input. Next (after a 0.3 s wait) or the
 * back key then closes this screen, unsubscribes the back key and calls
 * LeagueRaceRankChange.ShowResult on its sibling with the times in milliseconds.
 */
using UnityEngine;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// First result screen of a league race: the rank, this race's time against the best time (seconds), coins,
/// coupons and the limited item. Next hands the race board to LeagueRaceRankChange (times in milliseconds).
/// </summary>
public class LeagueResultHandler : MonoBehaviour
{
	public UILabel m_lbRank = null;
	public UILabel m_lbCurrentRaceTime = null;
	public UILabel m_lbLastRaceTime = null;
	public UILabel m_lbGainCoinValue = null;
	public UILabel m_lbGainCouponValue = null;
	public GameObject m_goLimitedItem = null;
	public GameObject m_goNewRecord = null;

	/// <summary>
	/// Stays false until SetResult runs. Next and back both clear it before acting, so the hand-off
	/// runs once per result.
	/// </summary>
	private bool clickEnable = false;
	private float m_raceTime = 0f;
	private float m_lastRaceTime = 0f;
	private int m_changeRankCondition = 0;
	private player_league_race_rank_table_info m_raceRankTable = null;
	private player_league_rank_table_info m_rankTable = null;

	void Start()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}

	private void OnBackKey()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		NextButtonAction();
	}

	public void SetResult(int raceRank, float raceTime, float lastRaceTime, int coin, int coupon,
	                      player_league_race_rank_table_info raceRankTable, player_league_rank_table_info rankTable,
	                      int changeRankCondition, game_limited_item_info limitedItemInfo, game_item_info limitedItemDetailInfo)
	{
		m_raceTime = raceTime;
		m_lastRaceTime = lastRaceTime;
		m_changeRankCondition = changeRankCondition;
		m_raceRankTable = new player_league_race_rank_table_info(raceRankTable);
		m_rankTable = new player_league_rank_table_info(rankTable);

		m_lbRank.text = raceRank.ToString();
		// Converts seconds to milliseconds, truncating the remainder: 83.4567 s becomes 83456.
		m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString((int)(raceTime * 1000));
		m_lbLastRaceTime.text = Common.Util.RaceTimeToString((int)(lastRaceTime * 1000));
		// A last time of zero means there is no earlier record, so any time counts as a new one.
		m_goNewRecord.SetActive(lastRaceTime == 0.0f || raceTime < lastRaceTime);
		m_lbGainCoinValue.text = coin.ToString();
		m_lbGainCouponValue.text = coupon.ToString();
		m_goLimitedItem.SetActive(limitedItemInfo != null);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(raceRank == 1 ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

		clickEnable = true;
	}

	public void OnNextButtonClicked()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		StartCoroutine(NextButtonEffect());
	}

	IEnumerator NextButtonEffect()
	{
		yield return new WaitForSeconds(0.3f);
		NextButtonAction();
	}

	void NextButtonAction()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		gameObject.SetActive(false);

		// The rank change screen must already be a child of the same parent under this exact name.
		// Transform.Find also finds inactive children.
		GameObject goRaceRankChange = transform.parent.Find("LeagueRaceRankChange(Clone)").gameObject;
		goRaceRankChange.SetActive(true);
		goRaceRankChange.GetComponent<LeagueRaceRankChange>().ShowResult(m_raceRankTable, m_rankTable, m_changeRankCondition,
		                                                                 (int)(m_raceTime * 1000), (int)(m_lastRaceTime * 1000));
	}
}
