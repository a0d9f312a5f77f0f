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
			GarageUIManager garage = t.GetComponent<GarageUIManager>();
			if (garage != null)
			{
				garage.RemoveCard(selectedPartNo);
				return;
			}
		}
	}
}
