/*
 * Shows a quick race result: player and rival names, levels, car grades, car icons and flags, win
 * stars and the last reward. SetResult fills everything and resets the reward objects. The visual
 * chain then runs as EndSpriteResultAnimation, OnRewardTweenEnd on a win, OnStarTweenEnd, and
 * optionally StartRewardEffect and EndRewardEffect. Each end of the chain reveals the OK and retry
 * buttons hidden in Start. OK and back leave the race scene. Retry requests a new quick race and
 * keeps input locked unless the request fails.
 */
using UnityEngine;
using tellalix.protocol;
// using TellalixGame;
using System.Collections;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

public class QuickRaceResultHandler : MonoBehaviour 
{	
	public UILabel m_lbPlayerName = null;
	public UILabel m_lbRivalName = null;
	public UITexture m_txPlayerFlag = null;
	public UITexture m_txRivalFlag = null;
	public UITexture m_txPlayerCar = null;
	public UITexture m_txRivalCar = null;	
	public UISprite m_spPlayerGrade = null;
	public UISprite m_spRivalGrade = null;
	public UILabel m_lbPlayerLv = null;
	public UILabel m_lbRivalLv = null;	
	public GameObject m_goReward = null;
	public UISprite[] m_spStars = null;
	public UISprite m_spRewardType = null;
	public UISprite m_spRetryButton = null;
	public UISprite m_spOkButton = null;
	
	public GameObject m_goHeaderSuccess = null;
	public GameObject m_goHeaderFail = null;
	public UISprite m_spWin = null;
	public UISprite m_spLose = null;
	
	public GameObject m_goRewardCoin = null;
	public GameObject m_goOffCoin = null;
	public GameObject m_goRewardTrophy = null;
	public GameObject m_goOffTrophy = null;
	public GameObject m_goRewardClover = null;
	public GameObject m_goOffClover = null;
	public GameObject m_goRewardCoupon = null;
	public GameObject m_goOffCoupon = null;
	public GameObject m_goRewardEvol = null;
	public GameObject m_goOffEvol = null;	
	public UILabel m_lbRewardCnt = null;
	
	private bool clickEnable = false;
	private bool mIsSuccess = false;

	private void Start () 
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		// Both buttons stay hidden until the result animations finish; EndSpriteResultAnimation,
		// OnStarTweenEnd or EndRewardEffect shows them.
		m_spRetryButton.gameObject.SetActive(false);
		m_spOkButton.gameObject.SetActive(false);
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
	
	public void SetResult(bool win)
	{
		// All ten reward objects start off, so later steps turn on only the one matching the last
		// reward.
		m_goOffTrophy.SetActive(false);
		m_goOffClover.SetActive(false);
		m_goOffCoin.SetActive(false);
		m_goOffCoupon.SetActive(false);
		m_goOffEvol.SetActive(false);
		
		m_goRewardTrophy.SetActive(false);
		m_goRewardClover.SetActive(false);
		m_goRewardCoin.SetActive(false);
		m_goRewardCoupon.SetActive(false);
		m_goRewardEvol.SetActive(false);			
		
		mIsSuccess = win;
		
		if(mIsSuccess)
		{
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);						
			
			// The winner's badge goes to x = -300 and the loser's to x = 300, so the two sprites
			// swap sides with the outcome.
			m_spWin.transform.localPosition = new Vector3(-300, 136, 0);
			m_spLose.transform.localPosition = new Vector3(300, 136, 0);			
			
			// index is this win's star in a cycle of three. WinCount 2 gives 1, so stars 1 and 2
			// are blacked out and star 0 keeps its color. WinCount 4 gives 0, so all three go
			// black. OnRewardTweenEnd later fades star index back to white.
			int index = (QuickRaceManager.instance.WinCount - 1) % 3;			
			for(int i = 2; i >= index; i --)
			{
				m_spStars[i].color = new Color(0, 0, 0);                
			}			
		}
		else
		{			
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);	

			m_spWin.transform.localPosition = new Vector3(300, 136, 0);
			m_spLose.transform.localPosition = new Vector3(-300, 136, 0);					
		}					

		// Entry 0 of raceCarData fills the player side and entry 1 the rival side.
		m_lbPlayerName.text = RaceManager.instance.raceData.raceCarData[0].userName;
		m_lbRivalName.text = RaceManager.instance.raceData.raceCarData[1].userName;
		m_lbPlayerLv.text = RaceManager.instance.raceData.raceCarData[0].carLv.ToString();
		m_lbRivalLv.text = RaceManager.instance.raceData.raceCarData[1].carLv.ToString();
		
		int rivalCarNo = RaceManager.instance.raceData.raceCarData[1].carNo;
		int playerCarNo = RaceManager.instance.raceData.raceCarData[0].carNo;
		
		// The grade sprite uses the car number's thousands part minus one: car 3012 gives 3 - 1 =
		// 2, so the name is "popup_c2".
		m_spPlayerGrade.spriteName = "popup_c" + ((playerCarNo / 1000) - 1).ToString();
		m_spRivalGrade.spriteName = "popup_c" + ((rivalCarNo / 1000) - 1).ToString();
		
		// The four texture loads run as separate coroutines and may finish in any order after
		// SetResult returns. The two car callbacks skip assignment when their target is null at
		// callback time. Each callback gives its texture a new material with the same shader.
		StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon",
		                                                       RaceManager.instance.raceData.raceCarData[0].carNo.ToString(),
		                                                                                  (Texture2D texture) =>
		{
			if(m_txPlayerCar != null)
			{
				m_txPlayerCar.material = new Material(Shader.Find("Unlit/Transparent Colored"));				
				m_txPlayerCar.mainTexture = texture;						
			}
		}));
		
		StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon",
			                                                   RaceManager.instance.raceData.raceCarData[1].carNo.ToString(),
		                                                                              (Texture2D texture) =>
		{
			if(m_txRivalCar != null)
			{
				m_txRivalCar.material = new Material(Shader.Find("Unlit/Transparent Colored"));				
				m_txRivalCar.mainTexture = texture;												
			}
		}));
		
		StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag",
		                                                       RaceManager.instance.raceData.raceCarData[0].country,
		                                                                              (Texture2D texture) =>
		{
			m_txPlayerFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));			
			m_txPlayerFlag.mainTexture = texture;
			m_txPlayerFlag.MakePixelPerfect();
		}));
		
		StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag",
		                                                       RaceManager.instance.raceData.raceCarData[1].country,
		                                                                              (Texture2D texture) =>
		{
			m_txRivalFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));			
			m_txRivalFlag.mainTexture = texture;
			m_txRivalFlag.MakePixelPerfect();
		}));
		
		SetRewardType();										                                                             												
		// Input is enabled here, before the animations end, so the back key can already leave
		// while the buttons are still hidden.
		clickEnable = true;
	}

	void SetRewardType()
	{
		int cnt = 0;
		// GetLastRewardType returns the reward id and writes its amount into cnt, shown for
		// example as "X3". An id with no case below leaves every placeholder off.
		int rewardType = QuickRaceManager.instance.GetLastRewardType(out cnt);

		m_lbRewardCnt.text = "X" + cnt.ToString();
				
		switch(rewardType)
		{
		case 314:
			m_goOffTrophy.SetActive(true);			
			break;
			
		case 730:
			m_goOffClover.SetActive(true);			
			break;
			
		case 315:
			m_goOffCoin.SetActive(true);			
			break;
			
		case 320:
			m_goOffCoupon.SetActive(true);			
			break;
			
		case 22611:
			m_goOffEvol.SetActive(true);			
			break;
		}
	}

	void StartShakeAnimation()
	{
		if(mIsSuccess == true)
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		else
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
	}
	
	public void EndSpriteResultAnimation()
	{
		if(mIsSuccess)
		{
			// On a win, the reward panel slides in through its TweenPosition. OnRewardTweenEnd
			// continues the chain when that tween finishes.
			TweenPosition tp = m_goReward.GetComponent<TweenPosition>();
			tp.enabled = true;
			tp.PlayForward();
			EventDelegate.Add(tp.onFinished, OnRewardTweenEnd);
		}
		else
		{			
			// On a loss there is no reward step, so the daily quest display and both buttons
			// appear right away.
			transform.parent.GetComponentInChildren<FloatingUIDailyQuest>().ShowDailyQuest();
			m_spOkButton.gameObject.SetActive(true);
			m_spRetryButton.gameObject.SetActive(true);
		}		
	}

	void OnRewardTweenEnd()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CREW_STAT);
		
		int index = (QuickRaceManager.instance.WinCount - 1) % 3;
		
		// TweenColor is added if absent, but TweenScale must already be on the star, because
		// GetComponent returns null otherwise.
		TweenColor tc = NGUITools.AddMissingComponent<TweenColor>(m_spStars[index].gameObject);
		tc.from = new Color(0,0,0);
		tc.to = new Color(1,1,1);
		tc.delay = 0.2f;
		tc.duration = 0.5f;
		
		TweenScale ts = m_spStars[index].gameObject.GetComponent<TweenScale>();
		ts.enabled = true;
		
		tc.PlayForward();
		ts.PlayForward();																		
	}
	
	public void OnStarTweenEnd()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.DIA_LOOP);
		// When a reward effect is due, the placeholder turned on in SetRewardType is swapped for
		// the full reward object, which then animates in. Otherwise the final state is shown
		// directly.
		if(QuickRaceManager.instance.IsNeedRewardEffect())
		{			
			int cnt = 0;
			int rewardType = QuickRaceManager.instance.GetLastRewardType(out cnt);
			
			switch(rewardType)
			{
			case 314:	// 트로피
				m_goOffTrophy.SetActive(false);
				StartRewardEffect(m_goRewardTrophy);
				m_goRewardTrophy.SetActive(true);
				break;
				
			case 730:	// 클로버
				m_goOffClover.SetActive(false);
				StartRewardEffect(m_goRewardClover);
				m_goRewardClover.SetActive(true);
				break;
				
			case 315:	// 코인
				m_goOffCoin.SetActive(false);
				StartRewardEffect(m_goRewardCoin);
				m_goRewardCoin.SetActive(true);
				break;
				
			case 320:	// 쿠폰
				m_goOffCoupon.SetActive(false);
				StartRewardEffect(m_goRewardCoupon);
				m_goRewardCoupon.SetActive(true);
				break;
				
			case 22611:	// 진화 재료
				m_goOffEvol.SetActive(false);
				StartRewardEffect(m_goRewardEvol);
				m_goRewardEvol.SetActive(true);
				break;
			}
		}
		else
		{
			transform.parent.GetComponentInChildren<FloatingUIDailyQuest>().ShowDailyQuest();
			m_spOkButton.gameObject.SetActive(true);
			m_spRetryButton.gameObject.SetActive(true);
		}
	}
	
	void StartRewardEffect(GameObject target)
	{
		// The reward object fades from alpha 0 to 1 while shrinking from 12 times its size to
		// normal, both over 0.3 s. The scale tween's finish calls EndRewardEffect.
		TweenAlpha ta = NGUITools.AddMissingComponent<TweenAlpha>(target);
		ta.from = 0f;
		ta.to = 1f;
		ta.duration = 0.3f;
		
		TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(target);
		ts.from = new Vector3(12, 12, 12);
		ts.to = new Vector3(1, 1, 1);
		ts.duration = 0.3f;
		
		ta.PlayForward();
		ts.PlayForward();
		
		EventDelegate.Add(ts.onFinished, EndRewardEffect);
	}
	
	void EndRewardEffect()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RANK_PANEL);
		transform.parent.GetComponentInChildren<FloatingUIDailyQuest>().ShowDailyQuest();
		m_spOkButton.gameObject.SetActive(true);
		m_spRetryButton.gameObject.SetActive(true);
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

		StartQuickRace();
	}	
	
	void StartQuickRace()
	{
        int carNo = LineupManager.instance.GetSelectedCarNo();
		
		// clickEnable stays false until OnQuickRace receives the request result.
		QuickRaceManager.instance.RequestQuickRace(carNo,OnQuickRace);
	}
	
	void OnQuickRace(int result)
	{
		// A result of 1 means a new race starts, so the back-key handler is dropped. Any other
		// result re-enables input so the player can try again or leave.
		if (result != 1)
			clickEnable = true;
		else
			BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}	
	
	void CloseResultUI()
	{	
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;	
	}

	/// <summary>
	/// Expects a 4-byte length prefix, which BinaryReader reads as a little-endian int, followed by
	/// BZip2 data. The output buffer is sized from that prefix. Any exception, such as a truncated
	/// header or corrupt stream, returns null instead of propagating.
	/// </summary>
	public static byte[] Decompress(byte[] bSource)
	{
		try
		{
			MemoryStream msi = new MemoryStream(bSource);
			BinaryReader br = new BinaryReader(msi);
			int uncompressedSize = br.ReadInt32();
			
			BZip2InputStream bzis = new BZip2InputStream(msi);
			byte[] desBuf = new byte[uncompressedSize];
			bzis.Read(desBuf, 0, desBuf.Length);
			
			bzis.Close();
			
			return desBuf;
		}
		catch(Exception)
		{
			return null;
		}
	}	
}
