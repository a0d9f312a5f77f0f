/*
 * Compares this clan record race with the previous best and returns to the main menu. SetResult
 * derives the difference and the header, then enables clicks. OK closes after 0.3 seconds and the
 * back key at once; both clear clickEnable first, so the screen closes only once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a clan record race: this race's time against the best time the server gave (both
/// milliseconds; 0 means no earlier record) and the coins won.
/// </summary>
public class ClanRecordResultHandler : MonoBehaviour 
{
	public UILabel m_lbGainCoinValue = null;
	public UILabel m_lbLastRaceTime = null;
	public UILabel m_lbCurrentRaceTime = null;
	public UILabel m_lbDiffRaceTime = null;

	public GameObject m_goHeaderSuccess = null;
	public GameObject m_goHeaderFail = null;

	private bool clickEnable = false;
	private bool mIsSuccess = false;

	private void Start () 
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

	public void SetResult(int coin, float currentRaceTime, float lastRaceTime)
	{
		// Both times are cut to whole milliseconds; a negative difference means faster, e.g. 61500
		// - 62000 = -500.
		int diff = (int)currentRaceTime - (int)lastRaceTime;

		m_lbGainCoinValue.text = coin.ToString();
		m_lbLastRaceTime.text = Common.Util.RaceTimeToString((int)lastRaceTime);
		m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString((int)currentRaceTime);

		// With no earlier record, the race counts as a success and no difference is shown.
		if(lastRaceTime == 0.0f)
		{
			mIsSuccess = true;
			m_lbDiffRaceTime.gameObject.SetActive(false);
		}
		else
		{
			// Only a strictly faster time succeeds; an equal time (diff 0) gets the "+" sign and
			// the fail header.
			mIsSuccess = diff < 0;
			m_lbDiffRaceTime.gameObject.SetActive(true);
			// Mathf.Abs drops the sign, so it is written by hand: -500 becomes "-" followed by the
			// formatted 500.
			m_lbDiffRaceTime.text = (diff < 0 ? "-" : "+") + Common.Util.RaceTimeToString(Mathf.Abs(diff));
			m_lbDiffRaceTime.color = diff < 0 ? ColorManager.color_7 : ColorManager.color_5;
		}

		m_goHeaderSuccess.SetActive(mIsSuccess);
		m_goHeaderFail.SetActive(!mIsSuccess);

		clickEnable = true;
	}

	public void OnOkButtonClicked()
	{
		if(clickEnable == false)
			return;

		clickEnable = false;
		StartCoroutine(OkButtonEffect());
	}

	IEnumerator OkButtonEffect()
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
