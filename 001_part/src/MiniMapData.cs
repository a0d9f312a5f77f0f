using UnityEngine;

/// <summary>
/// The track's minimap settings, on the race scene's "MiniMapTexture" object: how the map lies against
/// the world, and the track's yaw for the top view wheel.
/// </summary>
public class MiniMapData : MonoBehaviour
{
	/// <summary>
	/// The world axis the map's width runs along (Vector3.right: x, else z).
	/// </summary>
	public Vector3 MarkerBasis = Vector3.right;
	public float MarkerDirectionAngle;
	public float MarkerMapOrientation;
	public float DirectionOffset;
	public float DirectionOffsetReverse;
}
