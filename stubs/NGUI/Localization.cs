// Stands in for NGUI's (3.0-era) Localization and UILocalize: text by key from the loaded language, the key itself when none is loaded.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>The one Localization; made on a persistent object when the scene has none (as NGUI).</summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					Object.DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>The game's index of the chosen language.</summary>
	public int languageIndex = 0;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	void Awake()
	{
		if (mInstance == null) mInstance = this;
		else if (mInstance != this) Destroy(gameObject);
	}

	void OnDestroy() { if (mInstance == this) mInstance = null; }

	public string Get(string key)
	{
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}

	public static string Localize(string key) { return instance.Get(key); }
}

/// <summary>Sets its UILabel's text to the localized key.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted = false;

	void OnEnable() { if (mStarted) Localize(); }
	void Start() { mStarted = true; Localize(); }

	public void Localize()
	{
		UILabel lbl = NGUITools.FindExisting<UILabel>(gameObject);
		if (lbl == null || string.IsNullOrEmpty(key)) return;
		lbl.text = Localization.Localize(key);
	}
}
