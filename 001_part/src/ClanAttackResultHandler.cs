using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a clan match attack race: the rank the server gave, the race time (milliseconds), the coins
/// won and the attack chances left.
/// </summary>
public class ClanAttackResultHandler : MonoBehaviour 
{
	public UILabel m_lbRank = null;
	public UILabel m_lbRaceTime = null;
	public UILabel m_lbGainCoinValue = null;
	public UILabel m_lbRemainChance = null;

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

	public void SetResult(int rank, float raceTime, int coin, int remainChance)
	{
		m_lbRank.text = rank.ToString();
		m_lbRaceTime.text = Common.Util.RaceTimeToString((int)raceTime);
		m_lbGainCoinValue.text = coin.ToString();
		m_lbRemainChance.text = remainChance.ToString();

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
