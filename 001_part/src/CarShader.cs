using UnityEngine;

/// <summary>
/// The track's car look and crash settings, on the race scene's "CarShader" object.
/// </summary>
public class CarShader : MonoBehaviour
{
	public float _CustomAmbientLight = 1.0f;
	public float _Shininess = 0.5f;
	/// <summary>
	/// Seconds a car may be in the air, tilted, before it counts as crashed.
	/// </summary>
	public float _MaximumCrashTime = 2.5f;
}
