using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves between the menus and a race. The race scene is not written (missing art): it comes up from its
/// "GameLogic" object, whose BaseGameLogic runs the race, and going back removes every root object that
/// came with it.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	private static TransitionManager m_instance;

	public static TransitionManager instance
	{
		get { return m_instance; }
	}

	/// <summary>
	/// The race being started by the last TransitionMainToRace.
	/// </summary>
	[HideInInspector]
	public LoadingScreenController.LoadingScreenType loadingScreenType;

	/// <summary>
	/// The root objects that were there before the race scene came.
	/// </summary>
	private List<GameObject> m_beforeRace;

	/// <summary>
	/// The loading screen shown while a race comes up ("Loading"; pause is refused while it shows).
	/// </summary>
	private GameObject m_loading;

	void Awake()
	{
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Leaves the menus for the race that RaceManager.raceData holds; the race hides the loading screen
	/// when it is ready.
	/// </summary>
	public void TransitionMainToRace(LoadingScreenController.LoadingScreenType type)
	{
		loadingScreenType = type;
		if (m_loading == null) {
			m_loading = Instantiate(Resources.Load("Loading")) as GameObject;
			m_loading.name = "Loading";
			DontDestroyOnLoad(m_loading);
		}
		m_loading.SetActive(true);
		StartCoroutine(LoadRace());
	}

	private IEnumerator LoadRace()
	{
		// A race started from a race (a retry from its result) replaces that race.
		UnloadRace();
		if (LoadMenuManager.instance.currentMenu != null)
			Destroy(LoadMenuManager.instance.currentMenu);
		yield return null;

		m_beforeRace = new List<GameObject>();
		foreach (Transform t in FindObjectsOfType<Transform>())
			if (t.parent == null)
				m_beforeRace.Add(t.gameObject);

		GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
	}

	/// <summary>
	/// Removes the race scene: every root object that was not there before it came, and the objects that
	/// hold its behaviours (a track that was laid out before the race goes with it too).
	/// </summary>
	private void UnloadRace()
	{
		if (m_beforeRace == null)
			return;
		foreach (Transform t in FindObjectsOfType<Transform>())
			if (t.parent == null && !m_beforeRace.Contains(t.gameObject))
				Destroy(t.gameObject);
		foreach (Type scenePart in new Type[] { typeof(BaseGameLogic), typeof(GameUIHandler), typeof(Spawner), typeof(AIManager) })
			foreach (UnityEngine.Object part in FindObjectsOfType(scenePart))
				Destroy(((Component)part).transform.root.gameObject);
		m_beforeRace = null;
		GlobalEventController.PauseGame(false);
		BaseGameLogic.pauseReady = false;
	}

	public void HideLoadingScreen()
	{
		if (m_loading != null)
			m_loading.SetActive(false);
	}

	/// <summary>
	/// Back to the main menu after a race.
	/// </summary>
	public void TransitionRaceToMain()
	{
		UnloadRace();
		StartCoroutine(LoadMenuManager.instance.LoadUI("UIMain", "Main", LoadMenuManager.instance.currentMenu, null));
	}

	/// <summary>
	/// Back to the start: the whole boot runs again.
	/// </summary>
	public void TransitionRaceToInitial()
	{
		UnloadRace();
		GameManager.isDirectReLogin = false;
		GameManager.instance.ReLogin();
	}
}
