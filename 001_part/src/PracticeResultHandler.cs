/*
 * Shows a practice race result by comparing the new time with the previous one, then acts on one
 * OK, retry or back-key input before returning to the main scene. SetResult must run first,
 * because it is the only place that enables input. All three inputs share clickEnable, so
 * whichever fires first clears it and the others are ignored.
 */
using UnityEngine;
using System.Collections;

public class PracticeResultHandler : MonoBehaviour 
{	
	public UILabel m_lbGainCoinValue = null;
	public UILabel m_lbLastRaceTime = null;
	public UILabel m_lbCurrentRaceTime = null;
	public UILabel m_lbDiffRaceTime = null;
	public UISprite m_spRetryButton = null;
	
	public GameObject m_goHeaderSuccess = null;
	public GameObject m_goHeaderFail = null;
	
	private bool clickEnable = false;
	private int m_coinValue = 0;
	private bool mIsSuccess = false;
	private int m_coinAniValue = 0;

	private void Start () 
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}
	
	private void Update () 
	{
	}
	
	private void OnBackKey()
	{	
		if(clickEnable == false)
			return;
		
		clickEnable = false;
		OkButtonAction();
	}

	public void SetResult(float currentRaceTime, float lastRaceTime)
	{
		// Both times are truncated before subtracting: current 65.8 and last 63.2 give 65 - 63 =
		// 2, shown with "+" and treated as a failure; equal times give 0 and also fail.
		int result = (int)currentRaceTime - (int)lastRaceTime;		
		
		m_lbLastRaceTime.text = Common.Util.RaceTimeToString((int)lastRaceTime);
		m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString((int)currentRaceTime);
		
		// A last time of 0 hides the diff label and the retry button; the next condition is then
		// false, so its else branch still runs and also marks success.
		if(lastRaceTime == 0.0f)
		{
			mIsSuccess = true;
			m_spRetryButton.gameObject.SetActive(false);
			m_lbDiffRaceTime.gameObject.SetActive(false);
		}

		if(lastRaceTime != 0.0f && result >= 0)
		{
			mIsSuccess = false;
			m_spRetryButton.gameObject.SetActive(true);
			m_lbDiffRaceTime.text = "+"+Common.Util.RaceTimeToString(result);
			m_lbDiffRaceTime.color = ColorManager.color_5;			
		}
		else
		{
			mIsSuccess = true;
			m_spRetryButton.gameObject.SetActive(false);
			m_lbDiffRaceTime.text = "-"+Common.Util.RaceTimeToString(Mathf.Abs(result));
			m_lbDiffRaceTime.color = ColorManager.color_7;
		}		
		
		if(mIsSuccess)
		{
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);
		}
		else
		{
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);
		}
		
		clickEnable = true;
	}

	private void StartShakeAnimation()
	{
		if(mIsSuccess == true)
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		else
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
	}
	
	public void EndSpriteResultAnimation()
	{
	}
	
	public void SkipCoinAnimation()
	{
		if(m_coinAniValue == 0)
			return;
		
		// Jumping the counter to the target makes the running loop show the final value once and
		// stop; while the counter is still 0 the skip is ignored.
		m_coinAniValue = m_coinValue;
	}
	
	IEnumerator StartCoinAnimation()
	{		
		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1f, this.gameObject);
		
		// Counts up by 5 per wait: with m_coinValue 12 the label shows 0, 5 and 10, the loop ends
		// at 15, and the exact 12 is written after it.
		while(m_coinAniValue <= m_coinValue)
		{
			yield return new WaitForSeconds(0.001f);
			m_lbGainCoinValue.text = m_coinAniValue.ToString();
			m_coinAniValue += 5;
		}
		
		m_lbGainCoinValue.text = m_coinValue.ToString();
		WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(this.gameObject);		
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
		OkButtonAction();
	}
	
	void OkButtonAction()
	{
		CloseResultUI();	
	}
	
	public void OnRetryButtonClicked()
	{
		if(clickEnable == false)
			return;
			
		clickEnable = false;
		StartCoroutine(RetryButtonEffect());
	}
	
	IEnumerator RetryButtonEffect()
	{
		yield return new WaitForSeconds(0.3f);
		
		GameManager.isRaceRetry = true;
		CloseResultUI();
	}
	


	void CloseResultUI()
	{		
		TransitionManager.instance.TransitionRaceToMain();
		// Removing the handler here stops the back key from acting once the screen has left.
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;		
	}
}
