/*
 * Builds the RaceData that describes the next race for each game mode, then hands control to the
 * race scene. One RaceManager outlives scene loads. Each Initialize method replaces m_raceData
 * with a new RaceData sized to the field. It fills row 0 of the car table with the player and
 * later rows with AI opponents, other players or a ghost, then sets start positions, track,
 * direction, laps, weather and obstacles. Car, stage and track data come from other manager
 * singletons, and every completed path ends with TransitionManager.TransitionMainToRace. Race code
 * reads the result through instance.raceData, and ResetGhostCar clears the ghost fields of that
 * same object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton MonoBehaviour. The object kept by Awake is the one whose raceData the race
/// scene reads after any Initialize method has run.
/// </summary>
public class RaceManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The first RaceManager to wake. Awake sets it, and every later copy is destroyed instead.
	/// </summary>
	private static RaceManager m_instance;
	
	public  static int      raceServerKey	= 0;
	
	/// <summary>
	/// Each Initialize method replaces this with a fresh object instead of resetting the old one.
	/// Code that kept a reference to an earlier RaceData still sees the old race.
	/// </summary>
	private RaceData 		m_raceData;
	
	/// <summary>
	/// Pool of localized AI driver names. CreateAINameList refills it with 11 entries, from
	/// MUI_AINAME_1 through MUI_AINAME_11.
	/// </summary>
	List<string>	aiUserName     = new List<string> ();
	/// <summary>
	/// Names already handed out for the race being built. GetAIName checks it so that no two AI
	/// cars in one race share a name, and CreateAINameList empties it.
	/// </summary>
	List<string>	aiUserNameUsed = new List<string> ();
	
	// Use this for initialization
	private void Awake ()
	{
        // Singleton guard. The first instance keeps itself alive across scene loads with
        // DontDestroyOnLoad. A copy that comes later, for example from a scene that places the
        // object again on reload, destroys its own GameObject so that only one RaceManager holds
        // race state.
        if( m_instance == null )
        {	
			m_instance = this;
			DontDestroyOnLoad(gameObject);
			OnAwake();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	private void Start ()
	{
        // Only the surviving instance runs OnStart. A duplicate that Awake has marked for
        // destruction skips it.
        if( m_instance == this ) 
        {
			OnStart();
		}
	}
	
	/// <summary>
	/// Null until the first RaceManager has run Awake, so callers must not use it before that.
	/// </summary>
	public static RaceManager instance
	{
		get { return m_instance; }
	}
	
	/// <summary>
	/// The race being set up or run. The Initialize methods assign it; ResetGhostCar and race code
	/// read it.
	/// </summary>
	public RaceData raceData
	{
		get { return m_raceData; }
		set { m_raceData = value ; }
	}
	private void OnAwake()
	{
	}
	
	private void OnStart()
	{	
	}
	
	/// <summary>
	/// Turns the item IDs the player brought into flags on raceData. An ID that matches none of the
	/// three known items is ignored, and a repeated ID only sets the same flag again. Flags are
	/// never cleared here; they start as the new RaceData sets them, because every caller passes a
	/// freshly built object. An empty array leaves all three flags untouched.
	/// </summary>
	public void GetItemInfo(RaceData raceData, short[] items)
	{
		foreach (short item in items) {
			
			// ナイトロチャージャー
			if (item == GameItemInfo.NITRO_CHARGER) {
				raceData.nitroCharger = true;
				continue;
			}
			
			// ナイトロタンク
			if (item == GameItemInfo.NITRO_TANK) {
				raceData.nitroTank = true;
				continue;
			}
			
			// 応援
			if (item == GameItemInfo.CHEER) {
				raceData.cheer = true;
				continue;
			}
		}
	}
	
	// クランミッション開始
	public void InitializeClanMission(int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// A car the player owns gives its level from the player car table. Any other car number is
		// taken as a rental and uses GarageDataManager.rentCarLevel instead.
		tellalix.protocol.player_car_info playerCarInfo = null;
		int playerCarLv = 0;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
			playerCarLv   = playerCarInfo.GetPropTable ((Int16)PlayerCarInfoParamIndex.CAR_LEVEL);
		} else {
			playerCarLv   = GarageDataManager.rentCarLevel;	
		}
		
		tellalix.protocol.game_clan_mission_race_info raceInfo          = ClanMissionManager.instance.mRaceInfo;                  	   // レース情報
		tellalix.protocol.game_race_position_table_info positionInfo    = ClanMissionManager.instance.mClanMissionPositionTableInfo; // ポジション情報
		Dictionary<Int16,tellalix.protocol.game_race_position_info> runnerInfoTable = positionInfo.GetPositionTable ();
		
		// プレイヤースタート位置検索
		int playerPosition = -1;
		// The position table is keyed by 1-based grid slot, and the entry whose CAR_NO equals
		// PLAYERCAR_DEF marks the player's slot. Key 3 gives playerPosition 2. If several entries
		// match, the last one enumerated wins; if none match, the value stays -1.
		foreach (var runner in runnerInfoTable) {
			if (runner.Value.GetPropTable ((Int16)GameRacePositionInfoParamIndex.CAR_NO) == (int)CarBaseInfoIndex.PLAYERCAR_DEF) {
				playerPosition = runner.Key - 1;
			}
		}
		
		// The count covers every entry in the position table, the player's slot included, so it
		// sizes both the start position array and the car table.
		int carCount				 = runnerInfoTable.Count;            		// 出走車数
		m_raceData					 = new RaceData(carCount);
		m_raceData.startPosition[0]	 = playerPosition;
		m_raceData.teamSkillLv		 = teamSkillLv;
		m_raceData.teamSkillDur		 = teamSkillDur;
		m_raceData.teamSkillVol		 = teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		int eqipSkill1				 = DataManager.instance.playerCrewSetInfo.GetPropTable ((Int16)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		int eqipSkill2				 = DataManager.instance.playerCrewSetInfo.GetPropTable ((Int16)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);

		int lapCnt                   = raceInfo.GetPropTable ((Int16)GameClanMissionRaceInfoParamIndex.LAP_COUNT);
		tellalix.protocol.game_clan_mission_race_condition_table_info conditionTable = raceInfo.GetConditionTable ();
		// Condition entries are expected under keys 1 to Count with no gaps. Dictionary lookup
		// throws KeyNotFoundException if one is missing.
		Dictionary<Int16,int> conditionDic = new Dictionary<Int16, int>(conditionTable.GetConditionTable());

		m_raceData.missionParams	 = new int[conditionDic.Count];
		// Moves the conditions into a 0-based array in key order. For conditions {1: 5, 2: 30},
		// missionParams becomes [5, 30].
		for( int j=1 ; j <= conditionDic.Count; j++)
		{
			m_raceData.missionParams[j-1] =conditionDic[ (short)j ];
		}
		
		m_raceData.carNo		     		 = carNo;
		m_raceData.carLv		     		 = playerCarLv;
		RaceCarData[] raceCarDataTable	     = new RaceCarData[carCount];

		Dictionary<Int16,tellalix.protocol.game_car_info> carTable = DataManager.instance.carTableDic;
		
		// プレイヤー車
		tellalix.protocol.game_car_info playerCarInfo2     = carTable[(Int16)carNo];
		// Row 0 is always the player. The two equipped crew skill IDs go into the driver and
		// mechanic slots, the nickname is shown, and the level argument here is 1.
		raceCarDataTable[0] 			 = new RaceCarData(carNo,playerCarInfo2, levelStatInfo,eqipSkill1,eqipSkill2,DataManager.instance.playerNickName,1,1,100);
		
		// 相手の車
		int opponentstart = 0;
		if (playerPosition == 0) {
			opponentstart = 1;
		} else {
			opponentstart = 0;	
		}
		
		int nextPosition = (playerPosition == 0)?2:1;
		// Trace for four cars with the player in slot 2 (key 3). k=1 takes slot 0 from key 1, and
		// k=2 takes slot 1 from key 2. Both counters then move past the player to slot 3 and key
		// 4, and k=3 takes slot 3 from key 4.
		for (int k = 1; k < carCount; ++k) {
			m_raceData.startPosition[k] = opponentstart;
			
			tellalix.protocol.game_race_position_info runner;
			// The table is expected to hold every key up to carCount. The returned value of
			// TryGetValue is not checked, so a missing key leaves runner null before it is read.
			runnerInfoTable.TryGetValue((Int16)(nextPosition),out runner);
			
			// 車種パス
			int carNo2 = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.CAR_NO);;
			tellalix.protocol.game_car_info opponentCarInfo = carTable[(Int16)carNo2];
			
			// AIレベル
			int driverNo = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.DRIVER_NO);
			int mechanicNo = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.MECHANIC_NO);
			int aiPercent = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.LEVEL_PER);	
			
			// 車レベル上限取得
			Dictionary<Int16,tellalix.protocol.game_car_level_limit_info> limitTable = opponentCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
			// Highest JYUNI value in the opponent car's level-limit table, starting from 1. An
			// empty table gives 1.
			int maxLv = 1;
			foreach (var limit in limitTable) {
				int limitJyuni = limit.Value.GetPropTable ((Int16)GameCarLevelLimitInfoParamIndex.JYUNI);
				if (maxLv < limitJyuni) {
					maxLv = limitJyuni;
				}
			}
			// LEVEL_PER is a percentage of that maximum; see GetAILevel for the rounding.
			int aiLevel = GetAILevel(maxLv,aiPercent);
			
			// 車情報
			Dictionary<Int16,tellalix.protocol.game_car_level_stat_info> levelStatTable = opponentCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			// The opponent's level-stat table must contain aiLevel, because the indexer throws
			// KeyNotFoundException for a missing level.
			tellalix.protocol.game_car_level_stat_info levelStat = levelStatTable[(Int16)aiLevel];
			// Opponents here get an empty name and level argument aiLevel. The mission variants
			// use GetAIName for the name instead.
			raceCarDataTable[k] = new RaceCarData(carNo2, opponentCarInfo,levelStat,driverNo,mechanicNo,"",aiLevel,1,100);
			
			// Advance both counters. When the next start slot is the player's, step over it once
			// more, so that opponents never share the player's slot.
			opponentstart++;
			nextPosition++;
			if (opponentstart == playerPosition) {
				opponentstart++;
				nextPosition++;
			}
		}
		m_raceData.raceCarData 		 = raceCarDataTable;	
		
		int trackNo					 = raceInfo.GetPropTable((Int16)GameClanMissionRaceInfoParamIndex.TRACK_NO);
		int direction				 = raceInfo.GetPropTable((Int16)GameClanMissionRaceInfoParamIndex.ISREVERSE_TRACK);
	
		RaceMode raceMode			 = RaceMode.ClanMission;
		m_raceData.raceMode          = raceMode;
		m_raceData.trackNo           = trackNo;
		// A stored value of 1 means the normal direction; any other value, 0 included, marks the
		// track as reversed.
		m_raceData.isReverseTrack    = (direction == 1) ? false : true; 
		m_raceData.numOfLap._Value   = lapCnt;
		m_raceData.weather		     = raceInfo.GetPropTable((Int16)GameClanMissionRaceInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = raceInfo.GetPropTable((Int16)GameClanMissionRaceInfoParamIndex.OBSTACLE);

		// The scene change comes last so that every field of m_raceData is set before the race
		// scene can read it.
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartClanMission);
		
	}
	/// <summary>
	/// Resets name state for a new race. The used list is cleared first, then the pool is rebuilt
	/// from localization with indices 1 to 11.
	/// </summary>
	private void CreateAINameList()
	{
		aiUserNameUsed.Clear();
		aiUserName.Clear();
		for(int i = 1 ; i < 12 ; i ++ )
		{
			aiUserName.Add(Localization.Localize("MUI_AINAME_" + i.ToString()));
		}
	}
	
	/// <summary>
	/// Draws indices 0 to 9 and redraws until it finds a name not yet in aiUserNameUsed. It records
	/// that name so the next call in the same race skips it. It creates a new System.Random on each
	/// call.
	/// </summary>
	private string GetAIName()
	{
		System.Random random = new System.Random();
		int rand = random.Next(0,10);
		while(aiUserNameUsed.Contains(aiUserName[rand]))
		{
			rand = random.Next(0,10);
		}
		aiUserNameUsed.Add(aiUserName[rand]);
		
		return aiUserName[rand];	
	}
	
	public void InitializeMission(int carNo, int raceNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// Name state is reset before any opponent is built, so names are unique within this race
		// only.
		CreateAINameList();
		
		tellalix.protocol.player_car_info playerCarInfo = null;
		int playerCarLv   = 0;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
			playerCarLv   = playerCarInfo.GetPropTable ((Int16)PlayerCarInfoParamIndex.CAR_LEVEL);
		} else {
			playerCarLv   = GarageDataManager.rentCarLevel;	
		}
		
		tellalix.protocol.game_race_position_table_info runnerInfoTable;
		// If the race number has no position table, it returns before m_raceData is touched, and
		// the previous race data and scene stay as they were.
		if (!StageManager.instance.racePosTable.GetRacePositionTable ((Int16)raceNo, out runnerInfoTable)) {
			return;
		}
		Dictionary<Int16,tellalix.protocol.game_race_position_info> runnerInfoDictionary = runnerInfoTable.GetPositionTable ();
		
		// プレイヤースタート位置検索
		int playerPosition = -1;
		foreach (var item in runnerInfoDictionary) {
			if (item.Value.GetPropTable ((Int16)GameRacePositionInfoParamIndex.CAR_NO) == (int)CarBaseInfoIndex.PLAYERCAR_DEF) {
				playerPosition = item.Key - 1;
			}
		}
		
		int carCount				 = runnerInfoDictionary.Count;            		// 出走車数
		m_raceData					 = new RaceData(carCount);
		m_raceData.teamSkillLv		 = teamSkillLv;
		m_raceData.teamSkillDur		 = teamSkillDur;
		m_raceData.teamSkillVol		 = teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// レース情報取得
		tellalix.protocol.game_stage_race_info raceInfo;
		// This check and the condition check below come after m_raceData has already been
		// replaced. If either lookup fails, the new object is left without cars or track and no
		// scene change happens.
		if (!StageManager.instance.raceTable.GetStageRaceTable ((Int16)raceNo, out raceInfo)) {
			return;	
		}
		// レース条件情報取得
		int lapCnt                   = raceInfo.GetPropTable ((Int16)GameStageRaceInfoParamIndex.LAP_COUNT);
		tellalix.protocol.game_race_condition_table_info raceConditionTable;
		if (!StageManager.instance.raceConTable.GetRaceConditionTable ((Int16)raceNo, out raceConditionTable)) {
			return;	
		}
		Dictionary<Int16,int> conditionDic = new Dictionary<Int16, int>(raceConditionTable.GetConditionTable());

		m_raceData.missionParams	 = new int[conditionDic.Count];
		for( int j=1 ; j <= conditionDic.Count; j++)
		{
			m_raceData.missionParams[j-1] =conditionDic[ (short)j ];
		}
		
		m_raceData.carNo		     = carNo;
		m_raceData.carLv		     = playerCarLv;
		
		m_raceData.raceNo		     = raceNo;
		m_raceData.startPosition[0]	 = playerPosition;
		RaceCarData[] raceCarDataTable	     = new RaceCarData[carCount];

		Dictionary<Int16,tellalix.protocol.game_car_info> carTable = DataManager.instance.carTableDic;
		
		// プレイヤー車
		tellalix.protocol.game_car_info playerCarInfo2     = carTable[(Int16)carNo];
		int eqipSkill1				 = DataManager.instance.playerCrewSetInfo.GetPropTable ((Int16)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		int eqipSkill2				 = DataManager.instance.playerCrewSetInfo.GetPropTable ((Int16)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		// Unlike the clan mission path, the player's row here is given playerCarLv as its level
		// argument.
		raceCarDataTable[0] 			 = new RaceCarData(carNo,playerCarInfo2, levelStatInfo,eqipSkill1,eqipSkill2,DataManager.instance.playerNickName,playerCarLv,1,100);
		
		// 相手の車
		int opponentstart = 0;
		if (playerPosition == 0) {
			opponentstart = 1;
		} else {
			opponentstart = 0;	
		}
		
		int nextPosition = (playerPosition == 0)?2:1;
		for (int k = 1; k < carCount; ++k) {
			m_raceData.startPosition[k] = opponentstart;
			
			tellalix.protocol.game_race_position_info runner;
			runnerInfoDictionary.TryGetValue((Int16)(nextPosition),out runner);
			
			// 車種パス
			int carNo2 = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.CAR_NO);;
			tellalix.protocol.game_car_info opponentCarInfo = carTable[(Int16)carNo2];
			
			// AIレベル
			int driverNo = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.DRIVER_NO);
			int mechanicNo = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.MECHANIC_NO);
			int aiPercent = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.LEVEL_PER);	
			
			// 車レベル上限取得
			Dictionary<Int16,tellalix.protocol.game_car_level_limit_info> limitTable = opponentCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
			int maxLv = 1;
			foreach (var limit in limitTable) {
				int limitJyuni = limit.Value.GetPropTable ((Int16)GameCarLevelLimitInfoParamIndex.JYUNI);
				if (maxLv < limitJyuni) {
					maxLv = limitJyuni;
				}
			}
			int aiLevel = GetAILevel(maxLv,aiPercent);
			
			// 車情報
			Dictionary<Int16,tellalix.protocol.game_car_level_stat_info> levelStatTable = opponentCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			tellalix.protocol.game_car_level_stat_info levelStat = levelStatTable[(Int16)aiLevel];
			// Each AI opponent takes a unique localized name from the pool that CreateAINameList
			// has just rebuilt.
			raceCarDataTable[k] = new RaceCarData(carNo2, opponentCarInfo,levelStat,driverNo,mechanicNo,GetAIName(),aiLevel,1,100);
			
			opponentstart++;
			nextPosition++;
			if (opponentstart == playerPosition) {
				opponentstart++;
				nextPosition++;
			}
		}
		m_raceData.raceCarData 		 = raceCarDataTable;
		
		// レースモード
		int raceModeNo               = raceInfo.GetPropTable ((Int16)GameStageRaceInfoParamIndex.RACE_MODE_NO);
		int trackNo					 = raceInfo.GetPropTable((Int16)GameStageRaceInfoParamIndex.TRACK_NO);
		int isReverseTrack			 = raceInfo.GetPropTable((Int16)GameStageRaceInfoParamIndex.ISREVERSE_TRACK);
		// The stage's mode number is stored both raw and as the RaceMode enum. Unknown numbers
		// become Normal.
		RaceMode raceMode			 = GetRaceMode(raceModeNo);
		m_raceData.raceModeNo		 = raceModeNo;
		m_raceData.raceMode          = raceMode;
		// Reverse mode also sets wrongWay to the REVERSE user track type, besides the
		// isReverseTrack flag set below.
		if(raceMode == RaceMode.Reverse)
		{
			m_raceData.wrongWay		 = (int)UserTrackInfoType.REVERSE;
		}
		m_raceData.trackNo           = trackNo;
		m_raceData.isReverseTrack    = (isReverseTrack == 1) ? false : true; 
		m_raceData.numOfLap._Value   = lapCnt;
		m_raceData.weather		     = raceInfo.GetPropTable((Int16)GameStageRaceInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = raceInfo.GetPropTable((Int16)GameStageRaceInfoParamIndex.OBSTACLE);

		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartMission);
	}
	
	/// <summary>
	/// Same steps and seating as InitializeMission, but the position, race and condition tables
	/// come from the special-mission tables and the selected special mission in StageManager.
	/// </summary>
	public void InitializeSpecialMission(int carNo, int raceNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		CreateAINameList();
		
		tellalix.protocol.player_car_info playerCarInfo = null;
		int playerCarLv   = 0;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
			playerCarLv   = playerCarInfo.GetPropTable ((Int16)PlayerCarInfoParamIndex.CAR_LEVEL);
		} else {
			playerCarLv   = GarageDataManager.rentCarLevel;	
		}
		
		tellalix.protocol.game_race_position_table_info runnerInfoTable;
		// A missing position table returns before m_raceData changes, as in InitializeMission.
		if (!StageManager.instance.specialMissionRacePosTable.GetRacePositionTable ((Int16)raceNo, out runnerInfoTable)) {
			return;
		}
		Dictionary<Int16,tellalix.protocol.game_race_position_info> runnerInfoDictionary = runnerInfoTable.GetPositionTable ();
		
		// プレイヤースタート位置検索
		int playerPosition = -1;
		foreach (var item in runnerInfoDictionary) {
			if (item.Value.GetPropTable ((Int16)GameRacePositionInfoParamIndex.CAR_NO) == (int)CarBaseInfoIndex.PLAYERCAR_DEF) {
				playerPosition = item.Key - 1;
			}
		}
		
		int carCount				 = runnerInfoDictionary.Count;            		// 出走車数
		m_raceData					 = new RaceData(carCount);
		m_raceData.teamSkillLv		 = teamSkillLv;
		m_raceData.teamSkillDur		 = teamSkillDur;
		m_raceData.teamSkillVol		 = teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// レース情報取得
		tellalix.protocol.game_mission_race_info raceInfo;
		// Race info is read from the race table of the special mission that is currently selected.
		// A failed lookup here, or in the condition lookup below, leaves the new m_raceData partly
		// filled and skips the scene change.
		if (!StageManager.instance.selectedSpecialMissionInfo.GetRaceTableInfo().GetMissionRaceTable ((Int16)raceNo, out raceInfo)) {
			return;	
		}
		// レース条件情報取得
		int lapCnt                   = raceInfo.GetPropTable ((Int16)GameMissionRaceInfoParamIndex.LAP_COUNT);
		tellalix.protocol.game_race_condition_table_info raceConditionTable;
		if (!StageManager.instance.specialMissionRaceConTable.GetRaceConditionTable ((Int16)raceNo, out raceConditionTable)) {
			return;	
		}
		Dictionary<Int16,int> conditionDic = new Dictionary<Int16, int>(raceConditionTable.GetConditionTable());

		m_raceData.missionParams	 = new int[conditionDic.Count];
		for( int j=1 ; j <= conditionDic.Count; j++)
		{
			m_raceData.missionParams[j-1] =conditionDic[ (short)j ];
		}
		
		m_raceData.carNo		     = carNo;
		m_raceData.carLv		     = playerCarLv;
		
		m_raceData.raceNo		     = raceNo;
		m_raceData.startPosition[0]	 = playerPosition;
		RaceCarData[] raceCarDataTable	     = new RaceCarData[carCount];

		Dictionary<Int16,tellalix.protocol.game_car_info> carTable = DataManager.instance.carTableDic;
		
		// プレイヤー車
		tellalix.protocol.game_car_info playerCarInfo2     = carTable[(Int16)carNo];
		int eqipSkill1				 = DataManager.instance.playerCrewSetInfo.GetPropTable ((Int16)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		int eqipSkill2				 = DataManager.instance.playerCrewSetInfo.GetPropTable ((Int16)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		raceCarDataTable[0] 			 = new RaceCarData(carNo,playerCarInfo2, levelStatInfo,eqipSkill1,eqipSkill2,DataManager.instance.playerNickName,playerCarLv,1,100);
		
		// 相手の車
		int opponentstart = 0;
		if (playerPosition == 0) {
			opponentstart = 1;
		} else {
			opponentstart = 0;	
		}
		
		int nextPosition = (playerPosition == 0)?2:1;
		for (int k = 1; k < carCount; ++k) {
			m_raceData.startPosition[k] = opponentstart;
			
			tellalix.protocol.game_race_position_info runner;
			runnerInfoDictionary.TryGetValue((Int16)(nextPosition),out runner);
			
			// 車種パス
			int carNo2 = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.CAR_NO);;
			tellalix.protocol.game_car_info opponentCarInfo = carTable[(Int16)carNo2];
			
			// AIレベル
			int driverNo = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.DRIVER_NO);
			int mechanicNo = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.MECHANIC_NO);
			int aiPercent = runner.GetPropTable((Int16)GameRacePositionInfoParamIndex.LEVEL_PER);	
			
			// 車レベル上限取得
			Dictionary<Int16,tellalix.protocol.game_car_level_limit_info> limitTable = opponentCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
			int maxLv = 1;
			foreach (var limit in limitTable) {
				int limitJyuni = limit.Value.GetPropTable ((Int16)GameCarLevelLimitInfoParamIndex.JYUNI);
				if (maxLv < limitJyuni) {
					maxLv = limitJyuni;
				}
			}
			int aiLevel = GetAILevel(maxLv,aiPercent);
			
			// 車情報
			Dictionary<Int16,tellalix.protocol.game_car_level_stat_info> levelStatTable = opponentCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			tellalix.protocol.game_car_level_stat_info levelStat = levelStatTable[(Int16)aiLevel];
			raceCarDataTable[k] = new RaceCarData(carNo2, opponentCarInfo,levelStat,driverNo,mechanicNo,GetAIName(),aiLevel,1,100);
			
			opponentstart++;
			nextPosition++;
			if (opponentstart == playerPosition) {
				opponentstart++;
				nextPosition++;
			}
		}
		m_raceData.raceCarData 		 = raceCarDataTable;
		
		// レースモード
		int raceModeNo               = raceInfo.GetPropTable ((Int16)GameMissionRaceInfoParamIndex.RACE_MODE_NO);
		int trackNo					 = raceInfo.GetPropTable((Int16)GameMissionRaceInfoParamIndex.TRACK_NO);
		int isReverseTrack			 = raceInfo.GetPropTable((Int16)GameMissionRaceInfoParamIndex.ISREVERSE_TRACK);
		RaceMode raceMode			 = GetRaceMode(raceModeNo);
		m_raceData.raceModeNo		 = raceModeNo;
		m_raceData.raceMode          = raceMode;
		if(raceMode == RaceMode.Reverse)
		{
			m_raceData.wrongWay		 = (int)UserTrackInfoType.REVERSE;
		}
		m_raceData.trackNo           = trackNo;
		m_raceData.isReverseTrack    = (isReverseTrack == 1) ? false : true; 
		m_raceData.numOfLap._Value   = lapCnt;
		m_raceData.weather		     = raceInfo.GetPropTable((Int16)GameMissionRaceInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = raceInfo.GetPropTable((Int16)GameMissionRaceInfoParamIndex.OBSTACLE);

		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartMission);
	}
	
	public void InitializeLeague(int carNo, int raceNo,
		Dictionary<Int16,tellalix.protocol.player_league_position_car_info> positionTableDic,
		tellalix.protocol.player_league_race_rank_table_info rankTable,
		tellalix.protocol.player_ghost_play_table_info          ghostPlayTable,
		int teamSkillLv, int teamSkillDur, int teamSkillVol,
		short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// One row for each league position entry, the player's own entry included, plus one extra
		// row when the ghost table names a car (CAR_NO above 0).
		int carCount = positionTableDic.Count;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount += 1;
		}
		
		m_raceData                          = new RaceData(carCount);
		// The rank table is passed to a constructor instead of being stored directly, so
		// m_raceData holds its own object, separate from the caller's.
		m_raceData.leagueRaceRankTable      = new tellalix.protocol.player_league_race_rank_table_info (rankTable);
		m_raceData.ghostPosition		    = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.GHOST_POSITION);
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		// The player's car is looked up only in the owned-car table; this path has no rental
		// fallback.
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		// The player is found among the league entries by comparing decimal strings of the 64-bit
		// ID.
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		m_raceData.raceNo		            = raceNo;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		// Placeholder player row with no name or crew. The loop below fills userName, driverNo and
		// mechanicNo when it meets the player's own entry.
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		
		int counter = 1;
		int startPosition = 0;
		// Start positions follow the enumeration order of positionTableDic. The player's entry
		// takes the next start position too, but not a new row, so counter counts only opponents.
		foreach (var carInfo in positionTableDic) {
			if (counter > carCount) {
				break;	
			}
			
			// 車情報
			uint p_id_1 = (uint)carInfo.Value.GetPropTable((Int16)GameLeaguePositionCarInfoParamIndex.UNIQ_NO_1);
			uint p_id_2 = (uint)carInfo.Value.GetPropTable((Int16)GameLeaguePositionCarInfoParamIndex.UNIQ_NO_2);
			// The two 32-bit halves form the unique ID: UNIQ_NO_1 is the high word and UNIQ_NO_2
			// the low word. Halves 1 and 2 give 4294967298.
			long uid = (long) p_id_1<< 32 | p_id_2;
			string userName  = carInfo.Value.GetTextTable((Int16)GameLeaguePositionCarInfoParamIndex.USER_NAME);
			int driverNo     = carInfo.Value.GetPropTable((Int16)GameLeaguePositionCarInfoParamIndex.DRIVER_NO);
			int mechanicNo   = carInfo.Value.GetPropTable((Int16)GameLeaguePositionCarInfoParamIndex.MECHANIC_NO);
			if (playerPID == uid.ToString()) {
				m_raceData.startPosition[0]	 = startPosition++;
				raceCarDataTable[0].userName = userName;
				raceCarDataTable[0].driverNo = driverNo;
				raceCarDataTable[0].mechanicNo = mechanicNo;
			} else {
				// Opponent rows take the next free row from counter. Car and level come from the
				// entry, and its level must exist in that car's level-stat table.
				m_raceData.startPosition[counter]	 = startPosition++;
				// プレイヤー車
				int opponentCarNo = carInfo.Value.GetPropTable((int)GameLeaguePositionCarInfoParamIndex.CAR_NO);
				int opponentCarLv= carInfo.Value.GetPropTable((int)GameLeaguePositionCarInfoParamIndex.CAR_LEVEL);
				tellalix.protocol.game_car_info playerCarInfo3     = carDictionry[(Int16)opponentCarNo];
				Dictionary<Int16,tellalix.protocol.game_car_level_stat_info> levelStatTable = playerCarInfo3.GetLevelStatTableInfo().GetLevelStatTable();
				tellalix.protocol.game_car_level_stat_info levelStat = levelStatTable[(Int16)opponentCarLv];
				raceCarDataTable[counter] = new RaceCarData(opponentCarNo, playerCarInfo3, levelStat, driverNo, mechanicNo, userName, 1, 1, 100);
				counter++;
			}
		}
		
		// The ghost row comes after the last opponent. It has no car info or level stats (null),
		// and it takes its car, driver and name from the ghost table.
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[counter]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, ghostPlayTable.GetTextTable((int)GamePlayerGhostPlayTableParamIndex.USER_NAME), 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		                     = raceCarDataTable;
		
		// リーグレース取得
		tellalix.protocol.game_league_race_info leagueRaceTable = LeagueManager.instance.leagueRaceInfo[(Int16)raceNo];
		tellalix.protocol.game_league_race_track_info leagueTrack = leagueRaceTable.GetTrackInfo();
		
		// Track, direction and laps come from the league race's track info, not from the position
		// entries.
		int trackUniqNo				                     = leagueTrack.GetPropTable((Int16)GameLeagueRaceTrackInfoParamIndex.TRACK_PIECE_NO);
		int trackNo					                     = leagueTrack.GetPropTable((Int16)GameLeagueRaceTrackInfoParamIndex.TRACK_NO);
		int isReverseTrack			                     = leagueTrack.GetPropTable((Int16)GameLeagueRaceTrackInfoParamIndex.ISREVERSE_TRACK);
		int lapCnt					                     = leagueTrack.GetPropTable((Int16)GameLeagueRaceTrackInfoParamIndex.LAP_COUNT);
		
		RaceMode raceMode			                     = RaceMode.League;
		m_raceData.raceMode                              = raceMode;
		m_raceData.trackUniqNo                           = trackUniqNo;
		m_raceData.trackNo                               = trackNo;
		m_raceData.isReverseTrack                        = (isReverseTrack == 1) ? false : true;
		m_raceData.numOfLap._Value                       = lapCnt;
		m_raceData.weather		     = leagueTrack.GetPropTable((Int16)GameLeagueRaceTrackInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = leagueTrack.GetPropTable((Int16)GameLeagueRaceTrackInfoParamIndex.OBSTACLE);

		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartLeague);
	}
	
	// クラン防衛戦　開始
	public void InitializeClanMatchDefence(int carNo, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// Clan battles hold the player and, when the ghost table names a car, one ghost.
		int carCount = 1;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount = 2;
		}
		
		m_raceData                          = new RaceData(carCount);
		// Unlike league and cup, the ghost's position is fixed at 1 here instead of being read
		// from the table.
		m_raceData.ghostPosition		    = 1;
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		// The player starts in slot 0. The player's name and equipped crew skills are filled
		// directly, because there is no position list to take them from.
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		m_raceData.startPosition[0]	 		= 0;
		raceCarDataTable[0].userName 		= DataManager.instance.playerNickName;
		raceCarDataTable[0].driverNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		raceCarDataTable[0].mechanicNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		
		
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[1]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, ghostPlayTable.GetTextTable((int)GamePlayerGhostPlayTableParamIndex.USER_NAME), 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		                     = raceCarDataTable;
		
		ClanManager clanManager = ClanManager.instance;
		tellalix.protocol.game_clan_match_race_info matchRaceTable = clanManager.mMatchRaceInfo;
		
		// The unique track number is the one the clan manager has selected. Track number,
		// direction and laps come from the current clan match race info.
		int trackUniqNo				                     = clanManager.mSelectTrackUniqueNo; 
		int trackNo					                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.TRACK_NO);
		int isReverseTrack			                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.ISREVERSE_TRACK);
		int lapCnt					                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.LAP_COUNT);
		
		RaceMode raceMode			                     = RaceMode.ClanDefence;
		m_raceData.raceMode                              = raceMode;
		m_raceData.trackUniqNo                           = trackUniqNo;
		m_raceData.trackNo                               = trackNo;
		m_raceData.isReverseTrack                        = (isReverseTrack == 1) ? false : true;
		m_raceData.numOfLap._Value                       = lapCnt;
		m_raceData.weather		     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.OBSTACLE);
		
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartClanBattle);
	}
	
	// クラン攻撃戦　開始
	public void InitializeClanMatchAttack(int carNo, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		int carCount = 1;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount = 2;
		}
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = 1;
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		m_raceData.startPosition[0]	 		= 0;
		raceCarDataTable[0].userName 		= DataManager.instance.playerNickName;
		raceCarDataTable[0].driverNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		raceCarDataTable[0].mechanicNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		
		
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[1]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, ghostPlayTable.GetTextTable((int)GamePlayerGhostPlayTableParamIndex.USER_NAME), 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		                     = raceCarDataTable;
		
		ClanManager clanManager = ClanManager.instance;
		tellalix.protocol.game_clan_match_race_info matchRaceTable = clanManager.mMatchRaceInfo;
		
		int trackUniqNo				                     = clanManager.mSelectTrackUniqueNo; 
		int trackNo					                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.TRACK_NO);
		int isReverseTrack			                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.ISREVERSE_TRACK);
		int lapCnt					                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.LAP_COUNT);
		
		RaceMode raceMode			                     = RaceMode.ClanAttack;
		m_raceData.raceMode                              = raceMode;
		m_raceData.trackUniqNo                           = trackUniqNo;
		m_raceData.trackNo                               = trackNo;
		m_raceData.isReverseTrack                        = (isReverseTrack == 1) ? false : true;
		m_raceData.numOfLap._Value                       = lapCnt;
		m_raceData.weather		     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.OBSTACLE);
		
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartClanBattle);
	}
	
	/// <summary>
	/// Same seating as the clan match methods. The differences are an empty name on the ghost row
	/// and a unique track number read from TRACK_NO_NEW in the match race info.
	/// </summary>
	public void InitializeClanRecord(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		int carCount = 1;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount = 2;
		}
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = 1;
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		m_raceData.startPosition[0]	 		= 0;
		raceCarDataTable[0].userName 		= DataManager.instance.playerNickName;
		raceCarDataTable[0].driverNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		raceCarDataTable[0].mechanicNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		
		
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[1]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, "", 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		                     = raceCarDataTable;
		
		ClanManager clanManager = ClanManager.instance;
		tellalix.protocol.game_clan_match_race_info matchRaceTable = clanManager.mMatchRaceInfo;
		
		// The unique track number comes from the match race info's TRACK_NO_NEW field instead of
		// ClanManager's selection.
		int trackUniqNo				                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.TRACK_NO_NEW);
		int trackNo					                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.TRACK_NO);
		int isReverseTrack			                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.ISREVERSE_TRACK);
		int lapCnt					                     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.LAP_COUNT);
		
		RaceMode raceMode			                     = RaceMode.ClanRecord;
		m_raceData.raceMode                              = raceMode;
		m_raceData.trackUniqNo                           = trackUniqNo;
		m_raceData.trackNo                               = trackNo;
		m_raceData.isReverseTrack                        = (isReverseTrack == 1) ? false : true;
		m_raceData.numOfLap._Value                       = lapCnt;
		m_raceData.weather		     = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.WEATHER);
		m_raceData.obstacles		 = matchRaceTable.GetPropTable((Int16)GameClanMatchRaceInfoParamIndex.OBSTACLE);
		
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartClanBattle);
	}
	
	/// <summary>
	/// Practice race against an optional ghost. Track, direction, laps, weather and obstacles come
	/// from PracticeManager, and the ghost row has an empty name.
	/// </summary>
	public void InitializePractice(tellalix.protocol.player_ghost_play_table_info ghostPlayTable ,
								   int carNo,
								   int teamSkillLv, int teamSkillDur, int teamSkillVol,
								   short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{	
		int carCount = 1;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount = 2;
		}
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = 1;
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		m_raceData.startPosition[0]	 		= 0;
		raceCarDataTable[0].userName 		= DataManager.instance.playerNickName;
		raceCarDataTable[0].driverNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		raceCarDataTable[0].mechanicNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		
		
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[1]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, "", 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		        = raceCarDataTable;
		
		// PracticeManager's direction uses the same encoding as the tables: 1 means the normal
		// direction.
		int trackNo					        = PracticeManager.instance.trackNo;
		int direction				        = PracticeManager.instance.direction;
		int lapCnt					        = PracticeManager.instance.lapCnt;
		
		RaceMode raceMode			        = RaceMode.Practice;
		m_raceData.raceMode                 = raceMode;
		m_raceData.trackNo                  = trackNo;
		m_raceData.isReverseTrack           = (direction == 1) ? false : true;
		m_raceData.numOfLap._Value          = lapCnt;
		m_raceData.weather		     		= PracticeManager.instance.weather;
		m_raceData.obstacles		 		= PracticeManager.instance.obstacle;
		
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartPractice);
	}
	
	// すれ違い共有用のデータ読み込み処理
	public void InitializeQuickRace(int carNo, tellalix.protocol.player_ghost_play_table_info ghostPlayTable ,
								   int teamSkillLv, int teamSkillDur, int teamSkillVol,
								   short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo,
									tellalix.protocol.player_race_casual_other_info rivalInfo, int trackUniqNo)
	{
		int carCount = 1;
		// A rival exists only when its car number is above 0. Without one, the table holds just
		// the player.
		if(rivalInfo.GetPropTable((int)GamePlayerRaceCasualOtherInfoParamIndex.CAR_NO) > 0)
		{
			carCount = 2;	
		}
		
		// レースの開始位置を決定
		System.Random random = new System.Random();
		// Next(0, 2) returns 0 or 1, so the player starts first or second at random, and the rival
		// takes the other slot.
		int myStartPosition = random.Next(0,2);
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = 0;
		m_raceData.ghostCarNo               = 0;
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		m_raceData.startPosition[0]	 		= myStartPosition;
		raceCarDataTable[0].userName 		= DataManager.instance.playerNickName;
		raceCarDataTable[0].driverNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		raceCarDataTable[0].mechanicNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		// The player's row also gets its real car level and the country code from AuthConnector,
		// which the other modes leave as set by the constructor.
		raceCarDataTable[0].carLv			= playerCarLv;
		raceCarDataTable[0].country			= AuthConnector.instance.CountryCode;
		
		// The rival row is filled when the rival has a car number above 0, the same test that set
		// the array size above.
		if (rivalInfo.GetPropTable((int)GamePlayerRaceCasualOtherInfoParamIndex.CAR_NO) > 0) {
			
			Int16 rCarNo              = (Int16)rivalInfo.GetPropTable((int)GamePlayerRaceCasualOtherInfoParamIndex.CAR_NO);
			Int16 rCarLv              = (Int16)rivalInfo.GetPropTable((int)GamePlayerRaceCasualOtherInfoParamIndex.CAR_LEVEL);
			string rName			  = rivalInfo.GetTextTable((int)GamePlayerRaceCasualOtherInfoParamIndex.USER_NAME);
			string rCountry			  = rivalInfo.GetTextTable((int)GamePlayerRaceCasualOtherInfoParamIndex.COUNTRY_CODE);
			Int16 rDriverNo           = (Int16)rivalInfo.GetPropTable((int)GamePlayerRaceCasualOtherInfoParamIndex.DRIVER_NO);
			Int16 rMechanicNo		  = (Int16)rivalInfo.GetPropTable((int)GamePlayerRaceCasualOtherInfoParamIndex.MECHANIC_NO);
			
			tellalix.protocol.game_car_info rCarInfo           = carDictionry[(Int16)rCarNo];
			tellalix.protocol.game_car_level_stat_info rCarLevelInfo = null;
			// The boolean result of this lookup is not checked. rCarLevelInfo starts null and
			// stays as the lookup leaves it when the rival's level is missing.
			rCarInfo.GetLevelStatTableInfo().GetLevelStatTable((Int16)rCarLv, out rCarLevelInfo);
			
			raceCarDataTable[1] = new RaceCarData((int)rCarNo, rCarInfo, rCarLevelInfo, 0, 0, "", 1, 1, 100);
			// The rival gets whichever of slots 0 and 1 the player did not: a player start of 0
			// gives the rival 1, and a start of 1 gives it 0.
			m_raceData.startPosition[1]	 		= myStartPosition == 0 ? 1 : 0;
			raceCarDataTable[1].userName 		= rName;
			raceCarDataTable[1].driverNo 		= rDriverNo;
			raceCarDataTable[1].mechanicNo 		= rMechanicNo;
			raceCarDataTable[1].carLv			= rCarLv;
			raceCarDataTable[1].country			= rCountry;
			
			
			m_raceData.ghostPosition		    = 0;
			m_raceData.ghostCarNo               = 0;
			
			
		}
		
		m_raceData.raceCarData 		        = raceCarDataTable;
		
		tellalix.protocol.game_track_pool_info trackInfo = null;
		// The track is chosen by trackUniqNo from the quick-race pool. The lookup's result is not
		// checked before trackInfo is read.
		DataManager.instance.trackQuickRacePoolTable.GetTrackTable(trackUniqNo, out trackInfo);
		int trackNo					        = trackInfo.GetPropTable((Int16)GameTrackPoolInfoParamIndex.TRACK_NO);
		int isReverseTrack				    = trackInfo.GetPropTable((Int16)GameTrackPoolInfoParamIndex.ISREVERSE_TRACK);
		int lapCnt					        = trackInfo.GetPropTable((Int16)GameTrackPoolInfoParamIndex.LAP_COUNT);
		
		RaceMode raceMode			        = RaceMode.QuickRace;
		m_raceData.raceMode                 = raceMode;
		m_raceData.trackUniqNo			 	= trackUniqNo;
		m_raceData.trackNo                  = trackNo;
		m_raceData.isReverseTrack           = (isReverseTrack == 1) ? false : true;
		m_raceData.numOfLap._Value          = lapCnt;
		m_raceData.weather		     		= trackInfo.GetPropTable((Int16)GameTrackPoolInfoParamIndex.WEATHER);
		m_raceData.obstacles		 		= trackInfo.GetPropTable((Int16)GameTrackPoolInfoParamIndex.OBSTACLE);
		
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartPractice);
	}
	
	/// <summary>
	/// Local network race. Row 0 is this device's player and the later rows are the other players'
	/// car data that NetworkGameManager has collected. Track settings come from PracticeManager.
	/// </summary>
	public void InitializeBlueTooth(int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol,
								   short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// One row for this player plus one for each other connected player counted by
		// NetworkGameManager.
		int carCount = 1 + NetworkGameManager.instance.otherPlayerCounter;
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = 1;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		
		string playerPID                    = AuthConnector.playerID.ToString();
		m_raceData.carNo		            = carNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		// The host starts in slot 0 and the client in slot 1, so that two devices put their cars
		// on opposite slots.
		if (UnityEngine.Network.isServer) {
			m_raceData.startPosition[0]	 		= 0;
			m_raceData.startPosition[1]	 		= 1;
		} else {
			m_raceData.startPosition[0]	 		= 1;
			m_raceData.startPosition[1]	 		= 0;
		}
		
		raceCarDataTable[0].userName 		= DataManager.instance.playerNickName;
		raceCarDataTable[0].driverNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_1_SKILL_ID);
		raceCarDataTable[0].mechanicNo 		= DataManager.instance.playerCrewSetInfo.GetPropTable((int)PlayerCrewSetInfoIndex.EQUIP_2_SKILL_ID);
		// The player's network view ID is stored so that this row can be matched to its networked
		// car.
		raceCarDataTable[0].nvid			= NetworkGameManager.instance.myCarNVID;
		
		for(int i = 1 ; i < carCount ; i ++ )
		{
			// Other players' rows are taken in the order of otherCarDatas, with row i read from
			// element i-1. The objects themselves are placed in the table, not rebuilt.
			raceCarDataTable[i] = NetworkGameManager.instance.otherCarDatas[i -1];
		}
		
		m_raceData.raceCarData 		        = raceCarDataTable;
		
		int trackNo					        = PracticeManager.instance.trackNo;
		int direction				        = PracticeManager.instance.direction;
		int lapCnt					        = PracticeManager.instance.lapCnt;
		
		RaceMode raceMode			        = RaceMode.BlueTooth;
		m_raceData.raceMode                 = raceMode;
		m_raceData.trackNo                  = trackNo;
		m_raceData.isReverseTrack           = (direction == 1) ? false : true;
		m_raceData.numOfLap._Value          = lapCnt;
		m_raceData.weather		     		= PracticeManager.instance.weather;
		m_raceData.obstacles		 		= PracticeManager.instance.obstacle;
		
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartPractice);
	}
	
	/// <summary>
	/// Cup race. The seating and ghost handling are the same as InitializeLeague. The track is read
	/// from the cup class instead of a race number, and the class's rank table is stored on the
	/// race.
	/// </summary>
	public void InitializeCup( int carNo, int classNo,
		Dictionary<Int16,tellalix.protocol.player_cup_position_car_info> positionTableDic,
		tellalix.protocol.player_cup_class_rank_table_info rankTable,
		tellalix.protocol.player_ghost_play_table_info	ghostPlayTable,
		int teamSkillLv, int teamSkillDur, int teamSkillVol,
		short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		int carCount = positionTableDic.Count;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount += 1;
		}
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.GHOST_POSITION);
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		// Copies the class rank table through its constructor into m_raceData, as the league path
		// does for its rank table.
		m_raceData.cupRaceRankTable      	= new tellalix.protocol.player_cup_class_rank_table_info (rankTable);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		
		string playerPID                    = AuthConnector.playerID.ToString();
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		m_raceData.carNo		            = carNo;
		m_raceData.classNo                  = classNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		
		int counter = 1;
		int startPosition = 0;
		foreach (var carInfo in positionTableDic) {
			if (counter > carCount) {
				break;	
			}
			
			// 車情報
			uint p_id_1 = (uint)carInfo.Value.GetPropTable((Int16)GameCupPositionCarInfoParamIndex.UNIQ_NO_1);
			uint p_id_2 = (uint)carInfo.Value.GetPropTable((Int16)GameCupPositionCarInfoParamIndex.UNIQ_NO_2);
			long uid = (long) p_id_1<< 32 | p_id_2;
			string userName  = carInfo.Value.GetTextTable((Int16)GameCupPositionCarInfoParamIndex.USER_NAME);
			int driverNo     = carInfo.Value.GetPropTable((Int16)GameCupPositionCarInfoParamIndex.DRIVER_NO);
			int mechanicNo   = carInfo.Value.GetPropTable((Int16)GameCupPositionCarInfoParamIndex.MECHANIC_NO);
			int opponentCarNo = carInfo.Value.GetPropTable((int)GameCupPositionCarInfoParamIndex.CAR_NO);
			int opponentCarLv = carInfo.Value.GetPropTable((int)GameCupPositionCarInfoParamIndex.CAR_LEVEL);
			if (playerPID == uid.ToString()) {
				m_raceData.startPosition[0]	 = startPosition++;
				raceCarDataTable[0].userName = userName;
				raceCarDataTable[0].driverNo = driverNo;
				raceCarDataTable[0].mechanicNo = mechanicNo;
			} else {
				m_raceData.startPosition[counter]	 = startPosition++;
				// プレイヤー車
				
				tellalix.protocol.game_car_info playerCarInfo3     = carDictionry[(Int16)opponentCarNo];
				Dictionary<Int16,tellalix.protocol.game_car_level_stat_info> levelStatTable = playerCarInfo3.GetLevelStatTableInfo().GetLevelStatTable();
				tellalix.protocol.game_car_level_stat_info levelStat = levelStatTable[(Int16)opponentCarLv];
				raceCarDataTable[counter] = new RaceCarData(opponentCarNo, playerCarInfo3, levelStat, driverNo, mechanicNo, userName, 1, 1, 100);
				counter++;
			}
		}
		
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[counter]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, ghostPlayTable.GetTextTable((int)GamePlayerGhostPlayTableParamIndex.USER_NAME), 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		                     = raceCarDataTable;
		
		// カップ情報取得
		tellalix.protocol.game_cup_class_info classInfo = null;
		// If the class lookup fails, the cup number and track fields stay as the new RaceData set
		// them. The mode is still set to Cup and the scene still changes.
		if(CupManager.instance.CupClassInfo.GetClassTable((Int16)classNo, out classInfo ))
		{
			// Each cup entry overwrites the same fields, so the entry enumerated last decides the
			// cup, track, laps, weather and obstacles.
			foreach (var cupInfo in classInfo.GetCupTable()) {
				int isReverseTrack			                     = cupInfo.Value.GetPropTable((Int16)GameCupInfoParamIndex.ISREVERSE_TRACK);
				m_raceData.cupNo                                 = cupInfo.Key;
				m_raceData.trackNo                               = cupInfo.Value.GetPropTable((Int16)GameCupInfoParamIndex.TRACK_NO);
				m_raceData.isReverseTrack                        = (isReverseTrack == 1) ? false : true;
				m_raceData.numOfLap._Value                       = cupInfo.Value.GetPropTable((Int16)GameCupInfoParamIndex.LAP_COUNT);
				m_raceData.weather				                 = cupInfo.Value.GetPropTable((Int16)GameCupInfoParamIndex.WEATHER);
				m_raceData.obstacles		                     = cupInfo.Value.GetPropTable((Int16)GameCupInfoParamIndex.OBSTACLE);
			}
		}
		
		m_raceData.raceMode = RaceMode.Cup;
	
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartCup);
	}
	
	/// <summary>
	/// Expert cup version of InitializeCup. It reads the expert position, rank and class tables but
	/// sets the same Cup race mode and loading screen.
	/// </summary>
	public void InitializeExpertCup( int carNo, int classNo,
		Dictionary<Int16,tellalix.protocol.player_expert_cup_position_car_info> positionTableDic,
		tellalix.protocol.player_expert_cup_class_rank_table_info rankTable,
		tellalix.protocol.player_ghost_play_table_info	ghostPlayTable,
		int teamSkillLv, int teamSkillDur, int teamSkillVol,
		short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		int carCount = positionTableDic.Count;
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			carCount += 1;
		}
		
		m_raceData                          = new RaceData(carCount);
		m_raceData.ghostPosition		    = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.GHOST_POSITION);
		m_raceData.ghostCarNo               = ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO);
		m_raceData.ghostPlayTable           = ghostPlayTable;
		m_raceData.teamSkillLv				= teamSkillLv;
		m_raceData.teamSkillDur				= teamSkillDur;
		m_raceData.teamSkillVol				= teamSkillVol;
		GetItemInfo(m_raceData, items);
		
		m_raceData.expertCupRaceRankTable      	= new tellalix.protocol.player_expert_cup_class_rank_table_info (rankTable);
		
		// プレイヤー車情報
		tellalix.protocol.player_car_info playerCarInfo = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey ((Int16)carNo)) {
			playerCarInfo = DataManager.instance.playerCarDictionary [(Int16)carNo];	
		}
		
		string playerPID                    = AuthConnector.playerID.ToString();
		int playerCarLv = playerCarInfo.GetPropTable((int)PlayerCarInfoParamIndex.CAR_LEVEL);
		m_raceData.carNo		            = carNo;
		m_raceData.classNo                  = classNo;
		m_raceData.carLv		            = playerCarLv;
		
		RaceCarData[] raceCarDataTable	    = new RaceCarData[carCount];
		
		Dictionary<Int16,tellalix.protocol.game_car_info> carDictionry = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info playerCarInfo2 = carDictionry[(Int16)carNo];
		raceCarDataTable[0] 			    = new RaceCarData(carNo,playerCarInfo2, levelStatInfo, 0, 0, "", 1, 1, 100);
		
		int counter = 1;
		int startPosition = 0;
		foreach (var carInfo in positionTableDic) {
			if (counter > carCount) {
				break;	
			}
			
			// 車情報
			uint p_id_1 = (uint)carInfo.Value.GetPropTable((Int16)GameExpertCupPositionCarInfoParamIndex.UNIQ_NO_1);
			uint p_id_2 = (uint)carInfo.Value.GetPropTable((Int16)GameExpertCupPositionCarInfoParamIndex.UNIQ_NO_2);
			long uid = (long) p_id_1<< 32 | p_id_2;
			string userName  = carInfo.Value.GetTextTable((Int16)GameExpertCupPositionCarInfoParamIndex.USER_NAME);
			int driverNo     = carInfo.Value.GetPropTable((Int16)GameExpertCupPositionCarInfoParamIndex.DRIVER_NO);
			int mechanicNo   = carInfo.Value.GetPropTable((Int16)GameExpertCupPositionCarInfoParamIndex.MECHANIC_NO);
			int opponentCarNo = carInfo.Value.GetPropTable((int)GameExpertCupPositionCarInfoParamIndex.CAR_NO);
			int opponentCarLv = carInfo.Value.GetPropTable((int)GameExpertCupPositionCarInfoParamIndex.CAR_LEVEL);
			
			if (playerPID == uid.ToString()) {
				m_raceData.startPosition[0]	 = startPosition++;
				raceCarDataTable[0].userName = userName;
				raceCarDataTable[0].driverNo = driverNo;
				raceCarDataTable[0].mechanicNo = mechanicNo;
			} else {
				m_raceData.startPosition[counter]	 = startPosition++;
				// プレイヤー車
				
				tellalix.protocol.game_car_info playerCarInfo3     = carDictionry[(Int16)opponentCarNo];
				Dictionary<Int16,tellalix.protocol.game_car_level_stat_info> levelStatTable = playerCarInfo3.GetLevelStatTableInfo().GetLevelStatTable();
				tellalix.protocol.game_car_level_stat_info levelStat = levelStatTable[(Int16)opponentCarLv];
				raceCarDataTable[counter] = new RaceCarData(opponentCarNo, playerCarInfo3, levelStat, driverNo, mechanicNo, userName, 1, 1, 100);
				counter++;
			}
		}
		
		if (ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO) > 0) {
			raceCarDataTable[counter]       = new RaceCarData(ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.CAR_NO), 
				null, null, ghostPlayTable.GetPropTable((int)GamePlayerGhostPlayTableParamIndex.DRIVER_NO), 
					0, ghostPlayTable.GetTextTable((int)GamePlayerGhostPlayTableParamIndex.USER_NAME), 1, 1, 100);				
		}
		
		m_raceData.raceCarData 		                     = raceCarDataTable;
		
		// カップ情報取得
		tellalix.protocol.game_expert_cup_class_info classInfo = null;
		if(ExpertCupManager.instance.CupClassInfo.GetExpertClassTable((Int16)classNo, out classInfo ))
		{
			// As in InitializeCup, the last expert cup entry enumerated decides the track fields.
			foreach (var cupInfo in classInfo.GetExpertCupTable()) {
				int isReverseTrack			                     = cupInfo.Value.GetPropTable((Int16)GameExpertCupInfoParamIndex.ISREVERSE_TRACK);
				m_raceData.cupNo                                 = cupInfo.Key;
				m_raceData.trackNo                               = cupInfo.Value.GetPropTable((Int16)GameExpertCupInfoParamIndex.TRACK_NO);
				m_raceData.isReverseTrack                        = (isReverseTrack == 1) ? false : true;
				m_raceData.numOfLap._Value                       = cupInfo.Value.GetPropTable((Int16)GameExpertCupInfoParamIndex.LAP_COUNT);
				m_raceData.weather				                 = cupInfo.Value.GetPropTable((Int16)GameExpertCupInfoParamIndex.WEATHER);
				m_raceData.obstacles		                     = cupInfo.Value.GetPropTable((Int16)GameExpertCupInfoParamIndex.OBSTACLE);
			}
		}
		
		m_raceData.raceMode = RaceMode.Cup;
	
		TransitionManager.instance.TransitionMainToRace(LoadingScreenController.LoadingScreenType.StartCup);
	}
	
	/// <summary>
	/// Scales a level cap by a percentage and truncates toward zero, never going below 1. Max 30 at
	/// 50 percent gives 15, and max 10 at 5 percent gives 0.5, which truncates to 0 and is raised
	/// to 1.
	/// </summary>
	private int GetAILevel(int max, int percent)
	{
		float levelF = (float)max * (float) percent * 0.01f;
		int level = (int)levelF;
		if (level <= 0) {
			level = 1;	
		}
		return level;
	}
	
	
	/// <summary>
	/// Maps the stage table's mode number to RaceMode. Any number outside the five known indices
	/// falls back to Normal.
	/// </summary>
	private RaceMode GetRaceMode(int mode)
	{
		switch (mode) {
			case (int)RaceModeIndex.NORMAL:
				return RaceMode.Normal;
			case (int)RaceModeIndex.TIME_EXTEND:
				return RaceMode.TimeExtend;
			case (int)RaceModeIndex.ELIMINATION:
				return RaceMode.Elimination;
			case (int)RaceModeIndex.BOSS:
				return RaceMode.Boss;
			case (int)RaceModeIndex.REVERSE:
				return RaceMode.Reverse;			
		}
		
		return RaceMode.Normal;
	}

	/// <summary>
	/// Removes the ghost from the current race data. SetGhostInfo(null) is called on the ghost play
	/// table before the reference is dropped, so the table itself also stops holding ghost info.
	/// raceData must already be set before this is called.
	/// </summary>
	public void ResetGhostCar()
	{
		raceData.ghostCarNo = 0;
		raceData.ghostPosition = 0;
		raceData.ghostCarGo = null;
		if (raceData.ghostPlayTable != null) {
			raceData.ghostPlayTable.SetGhostInfo(null);
		}
		raceData.ghostPlayTable = null;
	}	
}
