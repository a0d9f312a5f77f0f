// Stands in for Unity's Time, Input, PlayerPrefs, Application, Screen, Debug, SystemInfo and QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static partial class Time
	{
		static double now, fixedNow;
		static float delta;
		static bool inFixed;
		static float fixedDelta = 0.02f;

		/// <summary>
		/// The frame clock is returned even while a fixed step runs, unlike Unity, where Time.time
		/// inside FixedUpdate gives Time.fixedTime.
		/// </summary>
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? fixedDelta : delta; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static float timeScale { get; set; }
		public static int frameCount { get; private set; }

		static Time() { Reset(); }

		internal static void Reset()
		{
			now = fixedNow = 0;
			delta = 0f;
			inFixed = false;
			fixedDelta = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			delta = dt * timeScale;
			now += delta;
		}
		internal static bool NextFixedStep()
		{
			if (fixedDelta > 0f && fixedNow + fixedDelta <= now + 1e-6) { fixedNow += fixedDelta; inFixed = true; return true; }
			inFixed = false;
			return false;
		}
		internal static void EndFixed() { inFixed = false; }
	}

	/// <summary>
	/// TouchPhase has no Began, which is 0 in Unity, so a Touch left at its default phase holds an
	/// unnamed value here.
	/// </summary>
	public enum TouchPhase { Moved = 1, Stationary, Ended, Canceled }

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape = 27, Space = 32, F = 102 }

	/// <summary>Input as the host or a test sets it: SetKey, SetTouches.
	/// Key "down"/"up" edges last until the end of the next Step.</summary>
	public static partial class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];

		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		// ---- host / test side ----
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) { if (held.Add(key)) down.Add(key); }
			else if (held.Remove(key)) up.Add(key);
		}
		public static void SetTouches(params Touch[] current) { touchList = current != null ? (Touch[])current.Clone() : new Touch[0]; }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear();
			touchList = new Touch[0];
		}
		static Input() { Reset(); }
	}

	/// <summary>PlayerPrefs kept in PlayerPrefs.json under Application.persistentDataPath, read on first use.</summary>
	public static partial class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; }
			public Dictionary<string, float> floats { get; set; }
			public Dictionary<string, string> strings { get; set; }
		}
		static Store store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Store Data
		{
			get
			{
				if (store != null) return store;
				if (File.Exists(FilePath)) {
					try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)); }
					catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
				}
				if (store == null) store = new Store();
				if (store.ints == null) store.ints = new Dictionary<string, int>();
				if (store.floats == null) store.floats = new Dictionary<string, float>();
				if (store.strings == null) store.strings = new Dictionary<string, string>();
				return store;
			}
		}
		static void Forget(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }

		// Each change is written to the file as it is set, so a run that ends without Save keeps its values.
		public static void SetInt(string key, int value) { Forget(key); Data.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Forget(key); Data.floats[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
		internal static void ResetCache() { store = null; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	/// <summary>Application values; persistentDataPath is settable by the host, OpenURL/Quit are recorded.</summary>
	public static partial class Application
	{
		static string persistentPath;
		public static string persistentDataPath
		{
			get
			{
				if (persistentPath == null) persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
			set { persistentPath = value; }
		}
		public static int targetFrameRate { get; set; }
		public static NetworkReachability internetReachability { get; set; }

		/// <summary>Recorded calls, for the host and tests.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }
		public static string loadedLevelName { get; private set; }
		static readonly List<string> levels = new List<string>();

		/// <summary>
		/// OpenURL only records and logs the link here, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Quit only sets quitRequested and saves the prefs, and the process goes on running, while
		/// a built Unity player closes.
		/// </summary>
		public static void Quit() { quitRequested = true; PlayerPrefs.Save(); }
		/// <summary>Loads a level as Unity does: every root object not kept by DontDestroyOnLoad goes, then the behaviours
		/// left get OnLevelWasLoaded(index). A level's own objects (its art) are not here; they come as placeholders when
		/// looked up. A level's index is the order in which it was first loaded.</summary>
		public static void LoadLevel(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			Engine.LoadLevel(levels.IndexOf(name));
		}

		internal static void ResetState()
		{
			openedURLs.Clear();
			quitRequested = false;
			loadedLevelName = "";
			levels.Clear();
			targetFrameRate = -1;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		static Application()
		{
			ResetState();
		}
	}

	public static partial class SleepTimeout { public const int SystemSetting = -2; }

	public static partial class Screen
	{
		/// <summary>
		/// Width and height can be set here and start at 1280 by 720, while in Unity both are
		/// read-only and report the real screen.
		/// </summary>
		public static int width { get; set; }
		public static int height { get; set; }
		public static float dpi { get; set; }
		public static int sleepTimeout { get; set; }
		static Screen() { width = 1280; height = 720; dpi = 320f; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	/// <summary>Debug output goes to the console.</summary>
	public static partial class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static partial class SystemInfo
	{
		/// <summary>
		/// All three give fixed strings here, while Unity reports the device the program runs on.
		/// </summary>
		public static string deviceModel { get { return "StandIn Device"; } }
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
	}

	public static partial class QualitySettings
	{
		/// <summary>
		/// The level stays 3 and names is a fixed list of six, while Unity takes both from the
		/// project's quality settings.
		/// </summary>
		static int level = 3;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
	}
}
