using UnityEngine;
using System.Collections;
using Common;

/// <summary>
/// The sand glass of the clan season: turned over once a second until the close time (server clock, Unix
/// seconds; Common.Util) has passed, then left upright.
/// </summary>
public class SendClockManager : MonoBehaviour
{
	public IEnumerator StartSendClockAnimation(int closeTime)
	{
		long remain = closeTime - (Util.GetCurTime() + Util.timeGap);
		while (remain > 0)
		{
			transform.localRotation = Quaternion.Euler(0f, 0f, remain % 2 == 0 ? 0f : 180f);
			yield return new WaitForSeconds(1f);
			remain = closeTime - (Util.GetCurTime() + Util.timeGap);
		}
		transform.localRotation = Quaternion.identity;
	}
}
