/*
 * LoadClip loads each EffectName's clip from Resources on its first request and returns the stored
 * clip after that, through one lazily created instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WrtSoundEffect
{
	/// <summary>
	/// Loads the sound effect clips (Resources "SoundEffect/NAME") once each and keeps them.
	/// </summary>
	public class SoundEffectLoader
	{
		private const string folder = "SoundEffect/";

		private static SoundEffectLoader m_instance;

		public static SoundEffectLoader instance
		{
			get
			{
				if (m_instance == null)
					m_instance = new SoundEffectLoader();
				return m_instance;
			}
		}

		private Dictionary<EffectName, AudioClip> m_clips = new Dictionary<EffectName, AudioClip>();

		public AudioClip LoadClip(EffectName name)
		{
			AudioClip clip;
			if (!m_clips.TryGetValue(name, out clip))
			{
				clip = Resources.Load<AudioClip>(folder + name.ToString());
				// A null result is stored too, so a missing clip is looked up only once and stays
				// null.
				m_clips[name] = clip;
			}
			return clip;
		}
	}
}
