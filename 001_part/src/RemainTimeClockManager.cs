using UnityEngine;
using System.Collections;
using Common;

/// <summary>
/// The sand clock beside a time-limited offer or mail: counts down on labelTime once a second and turns the
/// clock sprite over each time, and raises closeTimeEvent when the time is up. The coroutines run on the
/// caller (StartCoroutine(clock.StartRemainClockAnimation(...))); CloseTimeObject stops them.
/// </summary>
public class RemainTimeClockManager : MonoBehaviour
{
	public delegate void CloseTimeEvent();
	public event CloseTimeEvent closeTimeEvent;

	public UILabel labelTime;

	private bool m_isClosed;

	/// <summary>
	/// Counts down remainTime seconds from now. showSeconds: "h:mm:ss"; otherwise days ("DAY") or hours and
	/// minutes.
	/// </summary>
	public IEnumerator StartRemainClockAnimation(int remainTime, bool showSeconds)
	{
		yield return StartCloseClockAnimation(Util.GetCloseTimeFromRemainTime(remainTime), showSeconds);
	}

	/// <summary>
	/// Counts down to closeTime on the server's clock (Common.Util).
	/// </summary>
	public IEnumerator StartCloseClockAnimation(long closeTime, bool showSeconds)
	{
		m_isClosed = false;
		while (!m_isClosed)
		{
			long remain = closeTime - (Util.GetCurTime() + Util.timeGap);
			if (remain <= 0)
			{
				labelTime.text = FormatRemain(0, showSeconds);
				m_isClosed = true;
				if (closeTimeEvent != null)
					closeTimeEvent();
				yield break;
			}
			labelTime.text = FormatRemain(remain, showSeconds);
			transform.localRotation = Quaternion.Euler(0f, 0f, remain % 2 == 0 ? 0f : 180f);
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Stops the countdown; no closeTimeEvent follows.
	/// </summary>
	public void CloseTimeObject()
	{
		m_isClosed = true;
	}

	private static string FormatRemain(long remain, bool showSeconds)
	{
		if (showSeconds)
			return string.Format("{0}:{1:00}:{2:00}", remain / 3600, remain / 60 % 60, remain % 60);
		if (remain >= 86400)
			return string.Format(Localization.Localize("DAY"), remain / 86400);
		return string.Format("{0}:{1:00}", remain / 3600, remain / 60 % 60);
	}
}
