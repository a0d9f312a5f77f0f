using UnityEngine;

/// <summary>
/// A row of the garage's car or card list: which car, card or rent car it shows. A click selects it through
/// the list that made it.
/// </summary>
public class GarageScrollItemTrigger : MonoBehaviour {
	[System.NonSerialized]
	public GarageScrollList scrollList;
	public short carNo;
	public int cardNo;
	public long userNo;
	public bool isEnableOverLimit;

	void OnClick()
	{
		if (scrollList != null)
		{
			scrollList.SelectItem(this);
		}
	}
}
