using UnityEngine;

/// <summary>
/// Animation events of an effect: the particle systems under this object, by their order in the hierarchy.
/// </summary>
public class ParticleEvent : MonoBehaviour
{
	public void StopParticles(int index)
	{
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>(true);
		if (index < particles.Length)
		{
			particles[index].Stop();
			particles[index].Clear();
		}
	}
}
