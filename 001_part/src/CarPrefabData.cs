/*
 * A component holding a car's name, an engine sound and six Vector3 fields, as left and right
 * pairs of beam, steerPivot and wheelReer values.
 */
using UnityEngine;


public class CarPrefabData : MonoBehaviour {

	public string 	carName;
	public CarPrefabEnum.EngineSound engineSound;
	public Vector3 	beamLeft;
	public 	Vector3	beamRight;
	public 	Vector3	steerPivotLeft;
	public 	Vector3	steerPivotRight;
	public 	Vector3	wheelReerLeft;
	public 	Vector3	wheelReerRight;
}
