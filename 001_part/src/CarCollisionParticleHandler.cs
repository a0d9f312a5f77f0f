using UnityEngine;

/// <summary>
/// The particle effect shown where cars collide; GameSettings holds the one the races use.
/// </summary>
public class CarCollisionParticleHandler : MonoBehaviour
{
}
