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
			GarageUIManager[] garage = t.GetComponents<GarageUIManager>();
			if (garage.Length > 0)
			{
				if (transform.Find("Toggle").GetComponent<UIToggle>().value)
					garage[0].RemoveItem(selectedItemNo);
				else
					garage[0].SelectItem(selectedItemNo);
				return;
			}
		}
	}
}
