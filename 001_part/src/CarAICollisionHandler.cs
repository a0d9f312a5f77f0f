using UnityEngine;

/// <summary>
/// On a child collider in front of an AI car: when it touches another car, the AI steers away from it
/// for a moment.
/// </summary>
public class CarAICollisionHandler : MonoBehaviour
{
	CarControllerAI aiController;

	public void Init(CarControllerAI ai)
	{
		aiController = ai;
	}

	void OnTriggerEnter(Collider other)
	{
		if (aiController == null || !other.gameObject.CompareTag("Car"))
			return;
		// The other car on the right steers this one left, and the other way round.
		Vector3 toOther = other.transform.position - aiController.transform.position;
		float side = Utils.GetSignedXZAngle(toOther, aiController.transform.right);
		aiController.SetSteeringModifier(side > 0 ? -30.0f : 30.0f, 60.0f);
	}
}
