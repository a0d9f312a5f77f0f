using UnityEngine;

/// <summary>
/// A card slot of the tuning material list: the card it holds. A click takes that card back out of the
/// material.
/// </summary>
public class SelectPartsItemTrigger : MonoBehaviour {
	public int selectedPartNo;

	void OnClick()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			GarageUIManager[] garage = t.GetComponents<GarageUIManager>();
			if (garage.Length > 0)
			{
				garage[0].RemoveCard(selectedPartNo);
				return;
			}
		}
	}
}
