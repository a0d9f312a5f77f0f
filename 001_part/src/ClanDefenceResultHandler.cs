using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a clan match defence race: the rank the server gave, the race time (milliseconds) and the
/// coins won.
/// </summary>
public class ClanDefenceResultHandler : MonoBehaviour 
{
	public UILabel m_lbRank = null;
	public UILabel m_lbRaceTime = null;
	public UILabel m_lbGainCoinValue = null;

	private bool clickEnable = false;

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

	public void SetResult(int rank, float raceTime, int coin)
	{
		m_lbRank.text = rank.ToString();
		m_lbRaceTime.text = Common.Util.RaceTimeToString((int)raceTime);
		m_lbGainCoinValue.text = coin.ToString();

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
