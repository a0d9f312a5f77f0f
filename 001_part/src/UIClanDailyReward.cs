using UnityEngine;

/// <summary>
/// The popup of the clan's daily key reward; UIClanner fills its text. Closing it gives the clan screen back.
/// </summary>
public class UIClanDailyReward : MonoBehaviour
{
	/// <summary>
	/// Set by the clan screen that opens the popup (a property, so that it is not part of the prefab).
	/// </summary>
	public UIClanner clanner { get; set; }

	public void OnClose()
	{
		clanner.OnDailyRewardClose();
		NGUITools.Destroy(gameObject);
	}
}
