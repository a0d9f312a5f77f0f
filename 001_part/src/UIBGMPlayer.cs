using UnityEngine;

/// <summary>
/// The background music on the scene object "BGMPlayer": plays at the music volume of GameSettings (0 when
/// muted); ChangeVolume follows a change of the options.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UIBGMPlayer : MonoBehaviour
{
	void Start()
	{
		ChangeVolume();
	}

	public void ChangeVolume()
	{
		GetComponent<AudioSource>().volume = GameSettings.instance.GetMusicPlayVol();
	}
}
