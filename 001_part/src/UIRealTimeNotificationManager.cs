using UnityEngine;

/// <summary>
/// The notice bar on "Panel-RealTimeNotification". After a change of language it is hidden and shown again, so
/// that its localized text is taken anew.
/// </summary>
public class UIRealTimeNotificationManager : MonoBehaviour
{
	public UILabel labelNotification;

	public void HideRealTimeNotification()
	{
		labelNotification.gameObject.SetActive(false);
	}

	public void ShowRealTimeNotification()
	{
		labelNotification.gameObject.SetActive(true);
	}
}
