using UnityEngine;
using System.Collections.Generic;

namespace WrtSoundEffect
{
	/// <summary>
	/// Plays the UI sound effects at the effect volume of GameSettings. One player object ("UISoundEffectPlayer")
	/// is made on first use and kept; each effect has its own AudioSource on it, so a looping effect can be
	/// stopped by name. PlayLoopClip plays on the AudioSource of the object that owns the loop.
	/// </summary>
	public class UISoundEffectPlayer : MonoBehaviour
	{
		private static UISoundEffectPlayer m_instance;

		private Dictionary<EffectName, AudioSource> m_sources = new Dictionary<EffectName, AudioSource>();

		private static UISoundEffectPlayer instance
		{
			get
			{
				if (m_instance == null)
				{
					GameObject go = new GameObject("UISoundEffectPlayer");
					DontDestroyOnLoad(go);
					m_instance = go.AddComponent<UISoundEffectPlayer>();
				}
				return m_instance;
			}
		}

		public static void PlayClip(EffectName name)
		{
			instance.Play(name);
		}

		public static void StopClip(EffectName name)
		{
			AudioSource source;
			if (instance.m_sources.TryGetValue(name, out source))
				source.Stop();
		}

		/// <summary>
		/// Loops the effect on owner until StopLoopClip(owner); volume scales the effect volume.
		/// </summary>
		public static void PlayLoopClip(EffectName name, float volume, GameObject owner)
		{
			AudioSource source = owner.GetComponent<AudioSource>();
			if (source == null)
				source = owner.AddComponent<AudioSource>();
			source.clip = SoundEffectLoader.instance.LoadClip(name);
			source.loop = true;
			source.volume = volume * GameSettings.instance.GetSoundPlayVol();
			source.Play();
		}

		public static void StopLoopClip(GameObject owner)
		{
			AudioSource source = owner.GetComponent<AudioSource>();
			if (source != null)
				source.Stop();
		}

		/// <summary>
		/// The effect volume changed (options, pause menu): every effect of this player follows it.
		/// </summary>
		public void ChangeVolume(float volume)
		{
			foreach (AudioSource source in m_sources.Values)
				source.volume = volume;
		}

		private void Play(EffectName name)
		{
			AudioSource source;
			if (!m_sources.TryGetValue(name, out source))
			{
				source = gameObject.AddComponent<AudioSource>();
				source.playOnAwake = false;
				source.clip = SoundEffectLoader.instance.LoadClip(name);
				source.loop = name.ToString().EndsWith("_LOOP");
				m_sources[name] = source;
			}
			source.volume = GameSettings.instance.GetSoundPlayVol();
			source.Play();
		}
	}
}
