using UnityEngine;
using System.Collections;

/// <summary>
/// Moves between the two scenes: the menu scene, where the game starts, and the race scene. What lives through
/// both is kept with DontDestroyOnLoad; loading a scene removes the rest.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	private const string menuScene = "Main";
	private const string raceScene = "Race";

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
	/// Leaves the menus (or a race, for a retry) for the race that RaceManager.raceData holds; the race hides
	/// the loading screen when it is ready.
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
		LeaveRace();
		Application.LoadLevel(raceScene);
		yield return null;

		// The race scene's logic runs the race.
		GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
	}

	/// <summary>
	/// A race that is left takes its pause with it.
	/// </summary>
	private void LeaveRace()
	{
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
		LeaveRace();
		Application.LoadLevel(menuScene);
		StartCoroutine(LoadMenuManager.instance.LoadUI("UIMain", "Main", LoadMenuManager.instance.currentMenu, null));
	}

	/// <summary>
	/// Back to the start: the whole boot runs again.
	/// </summary>
	public void TransitionRaceToInitial()
	{
		LeaveRace();
		Application.LoadLevel(menuScene);
		GameManager.isDirectReLogin = false;
		GameManager.instance.ReLogin();
	}
}
