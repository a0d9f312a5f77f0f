using System;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;
using Common;

/// <summary>
/// The client's cache of the player and of the game tables. The login answer and the two table answers that
/// follow it fill it (SetLoginInfo, SetGameTables, SetPlayerTables); every later answer passes its money,
/// level, car, card and crew parts to the Update* methods. Money values are kept by prop key in moneyInfoDic,
/// which is also what every request sends back (PlayerDataManager.Get_player_money_info).
/// </summary>
public class DataManager
{
	/// <summary>
	/// tutorial holds the step the player is on; Complete (0) means the tutorial is done.
	/// </summary>
	public enum TutorialProgress
	{
		Complete = 0,
	}

	private static DataManager m_instance;

	public static DataManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new DataManager();
			return m_instance;
		}
	}

	private DataManager()
	{
	}

	public PlayerDataManager playerManager
	{
		get { return PlayerDataManager.instance; }
	}

	// ---- player ----
	public int tutorial;
	public int tutorialEx;
	public int titleCarNo;
	public string playerNickName = string.Empty;
	public int playerBatteryTime;

	public Dictionary<short, int> moneyInfoDic = new Dictionary<short, int>();
	private Dictionary<short, int> levelInfoDic = new Dictionary<short, int>();

	public Dictionary<short, player_car_info> playerCarDictionary = new Dictionary<short, player_car_info>();
	public Dictionary<short, player_card_info> playerCardDictionary = new Dictionary<short, player_card_info>();

	public Dictionary<short, player_crew_info> playerCrewInfo = new Dictionary<short, player_crew_info>();
	public player_crew_set_info playerCrewSetInfo = new player_crew_set_info();
	/// <summary>
	/// The crews the last UpdatePlayerCrewTable took away (absorbed by a scout), and the last of their numbers.
	/// </summary>
	public player_crew_table_info removedCrewInfo = new player_crew_table_info();
	public short removedCrewNo;

	// ---- game tables ----
	public GameConfigInfo gameConfigInfo = new GameConfigInfo();
	public Dictionary<short, GameTableInfo> gameCardDictionary = new Dictionary<short, GameTableInfo>();
	public Dictionary<short, game_car_info> carTableDic = new Dictionary<short, game_car_info>();
	public Dictionary<short, GameTableInfo> carLevelTableDic = new Dictionary<short, GameTableInfo>();
	public Dictionary<short, GameTableInfo> gasolineTableInfo = new Dictionary<short, GameTableInfo>();
	public List<short> allCarList = new List<short>();
	public Dictionary<short, game_player_level_info> gamePlayerLevelInfo = new Dictionary<short, game_player_level_info>();
	public Dictionary<short, game_track_info> trackTableDic = new Dictionary<short, game_track_info>();
	public game_track_pool_table_info trackQuickRacePoolTable = new game_track_pool_table_info();
	public Dictionary<short, game_crew_info> gameCrewInfo = new Dictionary<short, game_crew_info>();
	public Dictionary<short, game_crew_level_info> gameCrewLevelInfo = new Dictionary<short, game_crew_level_info>();
	public int[] gameCrewOpenLvTable = new int[4];
	public GameScoutTableInfo gameScoutTableInfo = new GameScoutTableInfo();

	// ---- money and level, by prop key ----
	public int playerCoin { get { return GetMoney(prop.coin); } }
	public int playerCoupon { get { return GetMoney(prop.gacha_point); } }
	public int playerClanBadge { get { return GetMoney(prop.clan_badge); } }
	public int playerBusterZentemex { get { return GetMoney(prop.game_item_evolve_kia); } }
	public int playerBusterChoroq { get { return GetMoney(prop.game_item_evolve_choroq); } }
	public int playerBusterUnique { get { return GetMoney(prop.game_item_evolve_uniq); } }
	public int playerBusterSpecial { get { return GetMoney(prop.game_item_evolve_special); } }

	public int playerBattery
	{
		get { return GetMoney(prop.battery); }
		set { moneyInfoDic[prop.battery] = value; }
	}

	public int playerLv { get { return GetLevel(prop.player_lv); } }
	public int playerExp { get { return GetLevel(prop.player_exp); } }

	// ---- costs and limits from the game configuration ----
	public int changeNicknameCost { get { return gameConfigInfo.GetPropTable(prop.nickname_cost); } }
	public int costClanBadge { get { return gameConfigInfo.GetPropTable(prop.cost_clan_badge); } }
	public int clanMaxPlayerCount { get { return gameConfigInfo.GetPropTable(prop.clan_max_player_count); } }
	public int slotCost { get { return gameConfigInfo.GetPropTable(prop.game_item_slot_cost); } }

	/// <summary>
	/// Money kinds the login answer carries among its props.
	/// </summary>
	private static readonly short[] loginMoneyKeys = {
		prop.trophy, prop.coin, prop.gacha_point, prop.clan_badge, prop.clover, prop.battery, prop.gasoline_tank,
		prop.game_item_evolve_base, prop.game_item_evolve_choroq, prop.game_item_evolve_kia,
		prop.game_item_evolve_uniq, prop.game_item_evolve_special,
	};

	/// <summary>
	/// Takes the player from the login answer: money, level, tutorial steps, title car, crew team, league/cup/clan
	/// progress and the nickname. Who the player is and where the lobby is go to AuthConnector.
	/// </summary>
	public void SetLoginInfo(gc_ls_player_login_ans ans)
	{
		player_answer_info info = ans.GetAnswerInfo();

		moneyInfoDic.Clear();
		levelInfoDic.Clear();
		Dictionary<short, int> money = new Dictionary<short, int>();
		foreach (short key in loginMoneyKeys) {
			int value;
			if (info.GetPropTable(key, out value))
				money[key] = value;
		}
		UpdatePlayerMoneyInfo(money);

		Dictionary<short, int> level = new Dictionary<short, int>();
		level[prop.player_lv] = info.GetPropTable(prop.player_lv);
		level[prop.player_exp] = info.GetPropTable(prop.player_exp);
		UpdatePlayerLevelInfo(level);

		tutorial = info.GetPropTable(prop.tutorial);
		tutorialEx = info.GetPropTable(prop.ext_tutorial);
		titleCarNo = info.GetPropTable(prop.title_car_no);
		playerBatteryTime = info.GetPropTable(prop.battery_charge_time);

		playerCrewSetInfo = new player_crew_set_info();
		foreach (short key in new short[] { prop.driver_no, prop.mechanic_no, prop.engineer_no, prop.manager_no })
			playerCrewSetInfo.SetPropTable(key, info.GetPropTable(key));

		PlayerDataManager player = PlayerDataManager.instance;
		player.game_league_progress = player.old_gameLeagueProgress = info.GetPropTable(prop.game_league_progress);
		player.game_cup_progress = player.old_gameCupProgress = info.GetPropTable(prop.game_cup_progress);
		player.game_clan_progress = player.old_gameClanProgress = info.GetPropTable(prop.game_clan_progress);

		string nickName = ans.GetTextTable(prop.nickname);
		playerNickName = nickName == null ? string.Empty : nickName;

		long low = (uint)info.GetPropTable(prop.player_no_low);
		long high = info.GetPropTable(prop.player_no_high);
		AuthConnector.playerID = (high << 32) | low;
		AuthConnector.isInvitedUser = info.GetPropTable(prop.invited_user) != 0;
		int languageCode;
		if (info.GetPropTable(prop.lang_no, out languageCode))
			AuthConnector.languageCode = languageCode;
		string countryCode = ans.GetTextTable(prop.country_code);
		if (!string.IsNullOrEmpty(countryCode))
			AuthConnector.countryCode = countryCode;
	}

	/// <summary>
	/// Takes the game tables of gc_ls_game_table_ans (the login answer carries none). allCarList gets the normal
	/// car numbers (last digit CARD_TYPE_NORMAL) of the car table, in order; gameCrewOpenLvTable the levels at
	/// which the driver (1), mechanic, engineer and manager open. The stage, special mission and cup tables go
	/// to StageManager, CupManager and ExpertCupManager.
	/// </summary>
	public void SetGameTables(gc_ls_game_table_ans ans)
	{
		gameConfigInfo = new GameConfigInfo();
		foreach (KeyValuePair<short, int> kv in ans.GetConfigTable())
			gameConfigInfo.SetPropTable(kv.Key, kv.Value);

		carTableDic = new Dictionary<short, game_car_info>(ans.GetCarTable());
		allCarList = new List<short>();
		foreach (short carNo in carTableDic.Keys) {
			if (carNo % 10 == Def.CARD_TYPE_NORMAL)
				allCarList.Add(carNo);
		}
		allCarList.Sort();

		gameCardDictionary = ToTableInfo(ans.GetCardTable());
		carLevelTableDic = ToTableInfo(ans.GetCarLevelTable());
		gasolineTableInfo = ToTableInfo(ans.GetGasolineTable());

		gamePlayerLevelInfo = new Dictionary<short, game_player_level_info>(ans.GetPlayerLevelTable());
		trackTableDic = new Dictionary<short, game_track_info>(ans.GetTrackTable());
		trackQuickRacePoolTable = ans.GetTrackPoolTableInfo();
		gameCrewInfo = new Dictionary<short, game_crew_info>(ans.GetCrewTable());
		gameCrewLevelInfo = new Dictionary<short, game_crew_level_info>(ans.GetCrewLevelTable());
		gameCrewOpenLvTable = new int[] {
			1, gameConfigInfo.GetPropTable(prop.mechanic_open_lv), gameConfigInfo.GetPropTable(prop.engineer_open_lv),
			gameConfigInfo.GetPropTable(prop.manager_open_lv),
		};

		gameScoutTableInfo = new GameScoutTableInfo();
		foreach (KeyValuePair<short, game_scout_info> kv in ans.GetScoutTable())
			gameScoutTableInfo.SetScoutTable(kv.Key, kv.Value);

		StageManager.instance.raceTable = ans.GetStageRaceTableInfo();
		StageManager.instance.racePosTable = ans.GetStageRacePositionTableInfo();
		StageManager.instance.raceConTable = ans.GetStageRaceConditionTableInfo();
		StageManager.instance.specialMissionTable = ans.GetMissionTableInfo();
		StageManager.instance.specialMissionRacePosTable = ans.GetMissionRacePositionTableInfo();
		StageManager.instance.specialMissionRaceConTable = ans.GetMissionRaceConditionTableInfo();
		CupManager.instance.CupClassInfo = ans.GetCupClassTableInfo();
		ExpertCupManager.instance.CupClassInfo = ans.GetExpertCupClassTableInfo();
	}

	/// <summary>
	/// Takes the player's tables of gc_ls_player_table_ans (the login answer carries none): the whole garage,
	/// every card, the crew and the crew team; the stage tables go to StageManager.
	/// </summary>
	public void SetPlayerTables(gc_ls_player_table_ans ans)
	{
		UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
		playerCarDictionary.Clear();
		UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
		playerCardDictionary.Clear();
		UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
		ChangePlayerCrewTable(ans.GetCrewTableInfo());
		ChangePlayerCrewSetInfo(ans.GetCrewSetInfo());
		StageManager.instance.player_stage_table = ans.GetStageTableInfo();
		StageManager.instance.player_stage_current_table = ans.GetStageCurTableInfo();
	}

	private static Dictionary<short, GameTableInfo> ToTableInfo(Dictionary<short, Dictionary<short, int>> rows)
	{
		Dictionary<short, GameTableInfo> table = new Dictionary<short, GameTableInfo>();
		foreach (KeyValuePair<short, Dictionary<short, int>> row in rows) {
			GameTableInfo info = new GameTableInfo();
			foreach (KeyValuePair<short, int> kv in row.Value)
				info.SetPropTable(kv.Key, kv.Value);
			table[row.Key] = info;
		}
		return table;
	}

	/// <summary>
	/// Merges: keys in the answer replace the cached values, other keys stay.
	/// </summary>
	public void UpdatePlayerMoneyInfo(Dictionary<short, int> moneyInfo)
	{
		foreach (KeyValuePair<short, int> kv in moneyInfo)
			moneyInfoDic[kv.Key] = kv.Value;
	}

	public void UpdatePlayerLevelInfo(Dictionary<short, int> levelInfo)
	{
		foreach (KeyValuePair<short, int> kv in levelInfo)
			levelInfoDic[kv.Key] = kv.Value;
	}

	/// <summary>
	/// Merges by car number; callers Clear() the dictionary first when the answer holds the whole garage.
	/// </summary>
	public void UpdatePlayerCarInfoDic(Dictionary<short, player_car_info> carTable)
	{
		foreach (KeyValuePair<short, player_car_info> kv in carTable)
			playerCarDictionary[kv.Key] = kv.Value;
	}

	/// <summary>
	/// Merges by card number; callers Clear() the dictionary first when the answer holds every card.
	/// </summary>
	public void UpdatePlayerCardInfoDic(Dictionary<short, player_card_info> cardTable)
	{
		foreach (KeyValuePair<short, player_card_info> kv in cardTable)
			playerCardDictionary[kv.Key] = kv.Value;
	}

	/// <summary>
	/// The answer's table is the whole crew now (after a sale).
	/// </summary>
	public void ChangePlayerCrewTable(player_crew_table_info crewTable)
	{
		playerCrewInfo = new Dictionary<short, player_crew_info>(crewTable.GetCrewTable());
	}

	/// <summary>
	/// The answer's table is the whole crew now (after a scout); crews no longer in it are kept in
	/// removedCrewInfo, the last of them in removedCrewNo.
	/// </summary>
	public void UpdatePlayerCrewTable(player_crew_table_info crewTable)
	{
		removedCrewInfo = new player_crew_table_info();
		foreach (KeyValuePair<short, player_crew_info> kv in playerCrewInfo) {
			if (!crewTable.GetCrewTable().ContainsKey(kv.Key)) {
				removedCrewInfo.GetCrewTable()[kv.Key] = kv.Value;
				removedCrewNo = kv.Key;
			}
		}
		ChangePlayerCrewTable(crewTable);
	}

	public void ChangePlayerCrewSetInfo(player_crew_set_info crewSetInfo)
	{
		playerCrewSetInfo = crewSetInfo;
	}

	/// <summary>
	/// Sets the crew team (driver, mechanic, engineer, manager): the team is kept here and sent to the server,
	/// and OnComplete gets the answer's result.
	/// </summary>
	public void RequestPlayerCrewSetClientToServer(int[] crewNo, Action<int> OnComplete)
	{
		player_crew_set_info setInfo = new player_crew_set_info(playerCrewSetInfo);
		short[] keys = { prop.driver_no, prop.mechanic_no, prop.engineer_no, prop.manager_no };
		for (int i = 0; i < keys.Length && i < crewNo.Length; i++)
			setInfo.SetPropTable(keys[i], crewNo[i]);
		ChangePlayerCrewSetInfo(setInfo);
		NetSender<gc_ls_player_crew_set_req, gc_ls_player_crew_set_ans> sender = new NetSender<gc_ls_player_crew_set_req, gc_ls_player_crew_set_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetCrewSetInfo(setInfo);
		sender.Send((ans) => {
			if (OnComplete != null)
				OnComplete(ans.GetResult());
		});
	}

	/// <summary>
	/// Whether the AI cars get a boost when ahead of (after) or behind (before) the player. No answer sets
	/// them yet, so both stay off.
	/// </summary>
	public void GetAIAdvanType(out bool needAfterAdv, out bool needBeforeAdv)
	{
		needAfterAdv = false;
		needBeforeAdv = false;
	}

	private int GetMoney(short key)
	{
		int value = 0;
		moneyInfoDic.TryGetValue(key, out value);
		return value;
	}

	private int GetLevel(short key)
	{
		int value = 0;
		levelInfoDic.TryGetValue(key, out value);
		return value;
	}
}
