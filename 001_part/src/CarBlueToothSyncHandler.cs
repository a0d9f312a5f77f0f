using UnityEngine;

/// <summary>
/// On a car in a Bluetooth race: the player's own car (isMine) sends its position, turn and speed to the
/// other device each physics step; a remote car takes what its owner sends.
/// </summary>
public class CarBlueToothSyncHandler : MonoBehaviour
{
	[HideInInspector]
	public bool isMine;

	NetworkView syncView;

	public void InitHandler(NetworkViewID nvid)
	{
		syncView = gameObject.GetComponent<NetworkView>();
		if (syncView == null)
			syncView = gameObject.AddComponent<NetworkView>();
		syncView.viewID = nvid;
	}

	void FixedUpdate()
	{
		if (isMine && syncView != null)
			syncView.RPC("OnSyncCar", RPCMode.Others, transform.position, transform.rotation, rigidbody.velocity);
	}

	[RPC]
	void OnSyncCar(Vector3 position, Quaternion rotation, Vector3 velocity)
	{
		if (isMine)
			return;
		transform.position = position;
		transform.rotation = rotation;
		rigidbody.velocity = velocity;
	}
}
