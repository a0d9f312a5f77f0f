using UnityEngine;

/// <summary>
/// A row of the car collection: the car it shows and how far it is collected. A click selects it through the
/// list that made it.
/// </summary>
public class CollectionScrollItemTrigger : MonoBehaviour {
	[System.NonSerialized]
	public CollectionScrollList scrollList;
	public short carNo;
	public int count;

	void OnClick()
	{
		if (scrollList != null)
		{
			scrollList.SelectItem(this);
		}
	}
}
