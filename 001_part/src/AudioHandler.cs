using UnityEngine;

/// <summary>
/// Applies the volume settings to the AudioSource on its object: the music volume when it plays music
/// (the main camera's), else the sound volume.
/// </summary>
public class AudioHandler : MonoBehaviour
{
	public bool isMusic;

	public void changeMusicVolume(float volume)
	{
		if (isMusic)
			GetComponent<AudioSource>().volume = volume;
	}

	public void changeSoundVolume(float volume)
	{
		if (!isMusic)
			GetComponent<AudioSource>().volume = volume;
	}
}
