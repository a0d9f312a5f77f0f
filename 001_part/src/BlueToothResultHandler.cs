using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a Bluetooth head-to-head: both race times (milliseconds) and who won. A rival time of 0 means
/// the rival's finish never arrived, which counts as a win.
/// </summary>
public class BlueToothResultHandler : MonoBehaviour 
{
	public UILabel m_lbPlayerName = null;
	public UILabel m_lbRivalName = null;
	public UILabel m_lbPlayerRaceTime = null;
	public UILabel m_lbRivalRaceTime = null;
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

	public void SetResult(float myRaceTime, float rivalRaceTime)
	{
		mIsSuccess = rivalRaceTime == 0.0f || myRaceTime <= rivalRaceTime;

		m_lbPlayerName.text = RaceManager.instance.raceData.raceCarData[0].userName;
		m_lbRivalName.text = RaceManager.instance.raceData.raceCarData[1].userName;
		m_lbPlayerRaceTime.text = Common.Util.RaceTimeToString((int)myRaceTime);
		m_lbRivalRaceTime.text = Common.Util.RaceTimeToString((int)rivalRaceTime);

		if(rivalRaceTime == 0.0f)
		{
			m_lbDiffRaceTime.gameObject.SetActive(false);
		}
		else
		{
			int diff = (int)myRaceTime - (int)rivalRaceTime;
			m_lbDiffRaceTime.gameObject.SetActive(true);
			m_lbDiffRaceTime.text = (diff > 0 ? "+" : "-") + Common.Util.RaceTimeToString(Mathf.Abs(diff));
			m_lbDiffRaceTime.color = diff > 0 ? ColorManager.color_5 : ColorManager.color_7;
		}

		m_goHeaderSuccess.SetActive(mIsSuccess);
		m_goHeaderFail.SetActive(!mIsSuccess);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(mIsSuccess ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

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
	/// The peers stay connected; only this race's records are dropped, so they can race again.
	/// </summary>
	void CloseResultUI()
	{
		NetworkGameManager.instance.RemoveLastRaceDatas();
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
