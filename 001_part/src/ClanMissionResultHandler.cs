/*
 * Shows a clan mission result and returns to the main menu. SetResult fills the labels, header and
 * sound, then enables clicks; until then the OK button and the back key do nothing. The first of
 * them to fire afterwards clears clickEnable, so the screen closes only once: the back key closes
 * at once, OK after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a clan mission race: success or failure, the mission's target time against this race's time
/// (both milliseconds) and the coins won.
/// </summary>
public class ClanMissionResultHandler : MonoBehaviour 
{
	public UILabel m_lbGainCoinValue = null;
	public UILabel m_lbConditionRaceTime = null;
	public UILabel m_lbResultRaceTime = null;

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

	public void SetResult(bool success, int coin, int conditionRaceTime, int resultRaceTime)
	{
		mIsSuccess = success;

		m_lbGainCoinValue.text = coin.ToString();
		m_lbConditionRaceTime.text = Common.Util.RaceTimeToString(conditionRaceTime);
		m_lbResultRaceTime.text = Common.Util.RaceTimeToString(resultRaceTime);
		// The race's own time is coloured color_7 on success and color_5 on failure.
		m_lbResultRaceTime.color = mIsSuccess ? ColorManager.color_7 : ColorManager.color_5;

		m_goHeaderSuccess.SetActive(mIsSuccess);
		m_goHeaderFail.SetActive(!mIsSuccess);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(mIsSuccess ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

		// Set last, so neither the OK button nor the back key can leave before the labels hold the
		// result.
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

	/// <summary>
	/// Unsubscribes from the shared back key event, which would otherwise keep calling this handler
	/// after the screen is gone.
	/// </summary>
	void CloseResultUI()
	{
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
