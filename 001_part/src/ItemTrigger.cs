using UnityEngine;

/// <summary>
/// An item of the garage's race item shop: the item it sells. A click takes the item for the race, or gives
/// it back when it is taken already (its "Toggle" is on).
/// </summary>
public class ItemTrigger : MonoBehaviour {
	public int selectedItemNo;

	void OnClick()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			GarageUIManager garage = t.GetComponent<GarageUIManager>();
			if (garage != null)
			{
				if (transform.Find("Toggle").GetComponent<UIToggle>().value)
					garage.RemoveItem(selectedItemNo);
				else
					garage.SelectItem(selectedItemNo);
				return;
			}
		}
	}
}
