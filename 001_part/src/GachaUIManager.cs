using UnityEngine;

/// <summary>
/// The card draw screen ("UIGacha"/"Gacha"). The garage and the car collection open over it: the screen is
/// suspended (hidden) while they are shown and resumed when they close.
/// </summary>
public class GachaUIManager : MonoBehaviour {

	public void SuspendView()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void ResumeView()
	{
		NGUITools.SetActive(gameObject, true);
	}
}
