using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;
using Common;

/// <summary>
/// The first object of the game. Awake makes the managers that live for the whole run; Start boots: server
/// info and language files (BundleData), asset bundle check and download (AssetBundleManager, which reports
/// back through the Show*/On* callbacks below), login (auth server, then the lobby it names), the game and
/// player tables that the login answer does not carry, and the main menu. It also holds the flags that the
/// menus and races pass to each other.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum RaceMode
	{
		RACE_NONE,
		RACE_MISSION,
		RACE_SPECIAL_MISSION,
		RACE_CLAN_MISSION,
		RACE_CHALLENGE,
		RACE_EXPERT_CHALLENGE,
		RACE_LEAGUE,
		RACE_PRACTICE,
		RACE_BLUETOOTH,
		RACE_CLAN_MATCH_RECORD,
		RACE_CLAN_MATCH_ATTACK,
		RACE_CLAN_MATCH_DEFENCE,
	}

	/// <summary>
	/// Where a menu returns to when it closes.
	/// </summary>
	public enum DefaultPath
	{
		DEFAULT_PATH_MAIN,
		DEFAULT_PATH_MAIN_CAR_INFO,
		DEFAULT_PATH_MISSION,
	}

	/// <summary>
	/// Where a purchase was started.
	/// </summary>
	public enum PurchasePath
	{
		PATH_MAIN,
	}

	/// <summary>
	/// The managers that the scenes held, made once in Awake, each on its own persistent object.
	/// </summary>
	private static readonly Type[] persistentManagers = {
		typeof(GameSettings), typeof(AssetBundleManager), typeof(RequestErrorHandler), typeof(LoadMenuManager),
		typeof(TransitionManager), typeof(BackKeyEventHandler), typeof(LineupManager), typeof(QuickRaceManager),
		typeof(PracticeManager), typeof(RaceManager), typeof(NetworkGameManager),
	};

	private const int clientVersion = 85;

	private static GameManager m_instance;

	public static GameManager instance
	{
		get { return m_instance; }
	}

	// ---- flags between menus and races ----
	public static RaceMode raceMode = RaceMode.RACE_NONE;
	public static DefaultPath defaultPath = DefaultPath.DEFAULT_PATH_MAIN;
	public static PurchasePath purchasePathMode = PurchasePath.PATH_MAIN;
	public static int tutorialIndex;
	public static bool isAutoDrive;
	public static bool isRaceRetry;
	public static bool isGarageMode;
	public static bool needMissionAnimation;
	public static bool needSpecialMissionAnimation;
	public static bool goClanner;
	public static bool goToSpecialMissionMain;
	public static bool isGoPurchaseParts;

	public static bool isPlayMission;
	public static bool isPlaySpecialMission;
	public static bool isPlayClanMission;
	public static bool isPlayChallenge;
	public static bool isPlayLeague;
	public static bool isPlayQuickRace;
	public static bool isPlayPracticeRace;
	public static bool isPlayBlueToothRace;
	public static bool isPlayClanMatchRecord;
	public static bool isPlayClanMatchAttack;
	public static bool isPlayClanMatchDefence;

	// ---- flags of the main menu ----
	/// <summary>
	/// The starter pack offer opens by itself once per run.
	/// </summary>
	public static bool isShowStarterPack = true;
	public static bool isShowEventPopup;
	public static bool isNewArticle;

	/// <summary>
	/// True: ReLogin only logs in again. False: ReLogin runs the whole boot again (server info, bundles, login).
	/// </summary>
	public static bool isDirectReLogin;

	/// <summary>
	/// The platform hub's country group of the player (1 keeps the regional car models of KR/JP).
	/// </summary>
	public static short cylarixCountryGroup;

	private Dictionary<string, GameObject> m_managers = new Dictionary<string, GameObject>();
	private bool m_bundlesReady;

	void Awake()
	{
		if (m_instance != null) {
			Destroy(gameObject);
			return;
		}
		m_instance = this;
		DontDestroyOnLoad(gameObject);

		foreach (Type type in persistentManagers) {
			// Each manager's object stands in the menu scene.
			GameObject go = GameObject.Find(type.Name);
			DontDestroyOnLoad(go);
			go.AddComponent(type);
			m_managers[type.Name] = go;
		}
	}

	IEnumerator Start()
	{
		yield return StartCoroutine(Boot());
	}

	/// <summary>
	/// The whole boot: server info, language files, asset bundles, login, main menu. Any failure ends in a
	/// RequestErrorHandler popup.
	/// </summary>
	private IEnumerator Boot()
	{
		ShowTitle(true);

		if (!BundleData.CheckAssetBundles()) {
			RequestErrorHandler.instance.ShowNetworkErrorPopup();
			yield break;
		}
		string emergency = BundleData.GetEmergencyMessage();
		if (!string.IsNullOrEmpty(emergency)) {
			RequestErrorHandler.instance.ShowSystemErrorPopup(emergency, true);
			yield break;
		}

		bool languageReady = false;
		BundleData.GetLanguageFile(() => { languageReady = true; });
		while (!languageReady)
			yield return null;

		m_bundlesReady = false;
		AssetBundleManager.instance.StartCoroutine(AssetBundleManager.instance.DownloadAssetBundle());
		while (!m_bundlesReady)
			yield return null;

		yield return StartCoroutine(Login());
	}

	/// <summary>
	/// Logs in on the auth server, which answers with the player and the lobby for every later request, then
	/// loads the main menu.
	/// </summary>
	private IEnumerator Login()
	{
		ShowState(Localization.Localize("LOGIN"));

		// The login goes to the auth server; its answer names the lobby again.
		AuthConnector.instance.lobbyIp = null;

		bool answered = false;
		gc_ls_player_login_ans answer = null;
		NetSender<gc_ls_player_login_req, gc_ls_player_login_ans> sender = new NetSender<gc_ls_player_login_req, gc_ls_player_login_ans>();
		gc_ls_player_login_req req = sender.GetReq();
		req.GetRequestInfo().SetPropTable(prop.platform_no, AuthConnector.platformNo);
		req.GetRequestInfo().SetPropTable(prop.client_ver, clientVersion);
		req.GetRequestInfo().SetPropTable(prop.lang_no, AuthConnector.languageCode);
		req.GetRequestInfo().SetPropTable(prop.player_no_low, (int)(AuthConnector.playerID & 0xFFFFFFFF));
		req.GetRequestInfo().SetPropTable(prop.player_no_high, (int)(AuthConnector.playerID >> 32));
		req.SetTextTable(prop.device_id, AuthConnector.deviceUniqueIdentifier);
		req.SetTextTable(prop.country_code, AuthConnector.countryCode);
		sender.Send((gc_ls_player_login_ans ans) => {
			answer = ans;
			answered = true;
		});

		// A failed request ends in NetSender's error popup and never answers.
		while (!answered)
			yield return null;

		if (answer.GetResult() != Def.SERVER_RESULT_SUCCESS) {
			RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_LOGIN_FAIL", false);
			yield break;
		}

		DataManager.instance.SetLoginInfo(answer);
		SetLineup(answer.GetAnswerInfo());
		ChangeLanguage();

		bool tablesLoaded = false;
		yield return StartCoroutine(LoadTables((bool success) => { tablesLoaded = success; }));
		if (!tablesLoaded) {
			RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_LOGIN_FAIL", false);
			yield break;
		}

		yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UIMain", "Main", LoadMenuManager.instance.currentMenu, null));
		ShowTitle(false);
	}

	/// <summary>
	/// Loads what the login answer does not carry: the game tables and the player's cars, cards and crew, both
	/// into DataManager. done gets false when either answer fails.
	/// </summary>
	private IEnumerator LoadTables(Action<bool> done)
	{
		gc_ls_game_table_ans gameTables = null;
		gc_ls_player_table_ans playerTables = null;
		NetSender<gc_ls_game_table_req, gc_ls_game_table_ans> gameSender = new NetSender<gc_ls_game_table_req, gc_ls_game_table_ans>();
		gameSender.Send((gc_ls_game_table_ans ans) => { gameTables = ans; });
		NetSender<gc_ls_player_table_req, gc_ls_player_table_ans> playerSender = new NetSender<gc_ls_player_table_req, gc_ls_player_table_ans>();
		playerSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		playerSender.Send((gc_ls_player_table_ans ans) => { playerTables = ans; });

		// A failed request ends in NetSender's error popup and never answers.
		while (gameTables == null || playerTables == null)
			yield return null;

		if (gameTables.GetResult() != Def.SERVER_RESULT_SUCCESS || playerTables.GetResult() != Def.SERVER_RESULT_SUCCESS) {
			done(false);
			yield break;
		}
		DataManager.instance.SetGameTables(gameTables);
		DataManager.instance.SetPlayerTables(playerTables);
		done(true);
	}

	/// <summary>
	/// The four lineup cars of the login answer go to LineupManager.
	/// </summary>
	private void SetLineup(player_answer_info info)
	{
		GameObject lineup;
		if (!m_managers.TryGetValue("LineupManager", out lineup))
			return;
		player_lineup_car_info lineupInfo = new player_lineup_car_info();
		foreach (short key in new short[] { prop.lineup_on, prop.lineup_off, prop.lineup_onrain, prop.lineup_offrain })
			lineupInfo.SetPropTable(key, info.GetPropTable(key));
		lineup.SendMessage("SetLineupInfo", lineupInfo, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Logs in again from the start (isDirectReLogin false: the whole boot; true: the login only) and reopens
	/// the main menu.
	/// </summary>
	public void ReLogin()
	{
		StopAllCoroutines();
		GameObject menu = LoadMenuManager.instance.currentMenu;
		if (menu != null)
			Destroy(menu);
		if (isDirectReLogin) {
			ShowTitle(true);
			StartCoroutine(Login());
		}
		else {
			StartCoroutine(Boot());
		}
	}

	/// <summary>
	/// After the player's language changed (AuthConnector.languageCode): the texts follow it. The index counts
	/// from 1 for the first language code (English).
	/// </summary>
	public void ChangeLanguage()
	{
		Localization.instance.languageIndex = AuthConnector.languageCode - prop.lang_start + 1;
	}

	// ---- AssetBundleManager and BundleData callbacks ----
	public void ShowDownloadList(int total, int index, string name)
	{
		ShowState(string.Format("{0} ({1}/{2})", name, index, total));
	}

	public void ShowStorageLoadList(string name)
	{
		ShowState(name);
	}

	/// <summary>
	/// Every bundle that was missing has been downloaded.
	/// </summary>
	public void ShowDownloadComplete()
	{
		m_bundlesReady = true;
	}

	/// <summary>
	/// No bundle had to be downloaded.
	/// </summary>
	public void OnCheckAssetBundleCompleted()
	{
		m_bundlesReady = true;
	}

	public void OnAssetBundleLoadError(string bundleName, string resourceName)
	{
		Debug.LogWarning("asset not loaded: " + bundleName + "/" + resourceName);
		RequestErrorHandler.instance.ShowAssetBundleRetryPopup("ERROR_ASSETBUNDLE_LOAD_FAIL");
	}

	// ---- the title screen ("/UI") that shows the boot ----
	private static void ShowState(string text)
	{
		GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().ShowState(text);
	}

	private static void ShowTitle(bool show)
	{
		GameObject.Find("/UI").SetActive(show);
	}
}
