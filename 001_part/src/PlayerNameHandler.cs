using UnityEngine;

/// <summary>
/// On a car: the name tag (a GUIText in the scene) that follows the car on screen, and the driver card
/// shown with it.
/// </summary>
public class PlayerNameHandler : MonoBehaviour
{
	/// <summary>
	/// The driver card beside the name.
	/// </summary>
	public GUITexture driverCard;

	Transform nameTrans;

	public void SetTransformMPPlayerName(Transform nameTransform)
	{
		nameTrans = nameTransform;
	}

	public void SetCard(int carId, Texture2D texture)
	{
		if (driverCard != null)
			driverCard.texture = texture;
	}

	void LateUpdate()
	{
		if (nameTrans == null)
			return;
		// GUIText positions are in viewport space.
		Vector3 viewport = Camera.main.WorldToViewportPoint(transform.position + Vector3.up);
		nameTrans.position = new Vector3(viewport.x, viewport.y, 0.0f);
	}
}
