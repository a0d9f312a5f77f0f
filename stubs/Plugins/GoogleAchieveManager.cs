// Stands in for the Google Play Games achievements bridge: there is no Play Games service here, so an unlocked achievement is only logged.
using UnityEngine;

/// <summary>
/// Reports the achievements the server grants (the answers' google_achieve_no) to Google Play Games. There is
/// no Play Games service here, so the achievement is only logged.
/// </summary>
public static class GoogleAchieveManager
{
	public static void SendAchievement(int achieveNo)
	{
		Debug.Log("achievement unlocked: " + achieveNo);
	}
}
