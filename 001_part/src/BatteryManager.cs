/*
 * Tracks battery regeneration on top of DataManager, which stores the battery count and the time
 * of the last credited charge; the cap and the seconds per charge come from the config table.
 * GetRemainTimeString formats the countdown to the next charge. It also credits every full cycle
 * that has passed and writes the new count and time back, so calling it is what refills the
 * battery.
 */
using UnityEngine;
using Common;

/// <summary>
/// 배터리 확인 - 재충전 - 소비 의 실질적인 처리를 하는 class. UI와 분리시키기 위해 따로 만듬
/// </summary>
public class BatteryManager
{
	private BatteryManager(){ }
	private static BatteryManager m_instance = null;
	
	public int remainCnt
	{
		get{
			return DataManager.instance.playerBattery;
		}
		set{
			DataManager.instance.playerBattery = value;
		}
	}

	public int maxCnt
	{
		get{
			return DataManager.instance.gameConfigInfo.GetPropTable((short)GameConfigInfo.PropName.BATTERY_MAX_CNT);
		}
	}
	
	private int m_chargedTime 
	{
		get {
			return DataManager.instance.playerBatteryTime;
		}
		set {
			DataManager.instance.playerBatteryTime = value;
		}
	}
	
	private int m_term
	{
		get{
			return DataManager.instance.gameConfigInfo.GetPropTable((short)GameConfigInfo.PropName.BATTERY_CHARGE_CYCLE);
		}
	}
	
	public static BatteryManager instance
	{
		get
		{
			if(m_instance == null)
				m_instance = new BatteryManager();
			return m_instance;
		}
	}
	
	////////////////////////////////////////////////////////////
	
	/// <summary>
	/// 배터리 회복에 남은 시간을 string으로 돌려줌
	/// </summary>
	public string GetRemainTimeString()
	{
		int t = (int)Util.GetCurTime();
		int currentTime = t + (int)Util.timeGap;
		
		if(remainCnt >= maxCnt)
		{
			return string.Empty;
		}
		
		if(m_chargedTime <= 0)
		{
			return "error";
		}
		
		// Counts the whole cycles since the last credited time: m_chargedTime 1000, term 600 and
		// currentTime 2300 give 2. A clock behind the stored time gives a negative value, which is
		// caught below.
		int addCntFromPreviousTime = (currentTime - m_chargedTime) / m_term;
		
		if(addCntFromPreviousTime < 0)
		{
			return "error2";
		}
		
		if(addCntFromPreviousTime == 0)	// 아직 충전 안 된 상대
		{
			int min = 0, sec = 0;
			Util.GetCurTimeGapMinAndSec((long)m_chargedTime + m_term, ref min, ref sec);
			return string.Format("{0:00}:{1:00}", min, sec);
		}
		else	// 충전 된 경우
		{
			int min = 0, sec = 0;
			
			if(remainCnt + addCntFromPreviousTime >= maxCnt)	// 최대값을 넘어서는 경우.
			{
				addCntFromPreviousTime = maxCnt - remainCnt;
				remainCnt = maxCnt;
			}
			else	// 최대값을 넘어서지 않는 경우
			{
				remainCnt = remainCnt + addCntFromPreviousTime;
			}
			
			// With remainCnt 3 and maxCnt 5, the 2 cycles fill the battery to 5. The countdown
			// targets 1000 + 600 × 3 = 2800, and the stored time moves to 2200, so the leftover
			// seconds still count toward the next charge.
			Util.GetCurTimeGapMinAndSec((long)m_chargedTime + m_term * (addCntFromPreviousTime + 1), ref min, ref sec);
			
			m_chargedTime = m_chargedTime + m_term * addCntFromPreviousTime;
			
			return string.Format("{0:00}:{1:00}", min, sec);
		}
	}
}
