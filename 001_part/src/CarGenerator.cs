using UnityEngine;
using System;

/// <summary>
/// Builds a race car: puts the model's parts (body, steering pivots with the front wheels, rear wheels, beams)
/// under the car object, then places the pivots, rear wheels and beams where the model's CarPrefabData says.
/// The spawner loads the model and the data and calls the two steps in order.
/// </summary>
public class CarGenerator : MonoBehaviour
{
	public Transform steerPivotLeft;
	public Transform steerPivotRight;
	public Transform wheelReerLeft;
	public Transform wheelReerRight;

	private Transform beamLeft;
	private Transform beamRight;

	/// <summary>
	/// Copies the model's parts under this car and keeps the parts it moves later.
	/// </summary>
	public void InitialiseCarMeshes(Transform model, Action onComplete)
	{
		GameObject copy = Instantiate(model.gameObject) as GameObject;
		foreach (Transform part in copy.transform)
		{
			Vector3 position = part.localPosition;
			Quaternion rotation = part.localRotation;
			Vector3 scale = part.localScale;
			part.parent = transform;
			part.localPosition = position;
			part.localRotation = rotation;
			part.localScale = scale;
		}
		Destroy(copy);

		steerPivotLeft = transform.Find("SteerPivotLeft");
		steerPivotRight = transform.Find("SteerPivotRight");
		wheelReerLeft = transform.Find("WheelReerLeft");
		wheelReerRight = transform.Find("WheelReerRight");
		beamLeft = transform.Find("BeamLeft");
		beamRight = transform.Find("BeamRight");

		onComplete();
	}

	/// <summary>
	/// Places the parts at the model's positions.
	/// </summary>
	public void InitialiseCarMataData(CarPrefabData data, Action onComplete)
	{
		steerPivotLeft.localPosition = data.steerPivotLeft;
		steerPivotRight.localPosition = data.steerPivotRight;
		wheelReerLeft.localPosition = data.wheelReerLeft;
		wheelReerRight.localPosition = data.wheelReerRight;
		beamLeft.localPosition = data.beamLeft;
		beamRight.localPosition = data.beamRight;

		onComplete();
	}
}
