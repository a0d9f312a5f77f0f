/*
 * Starts a race from the garage for whichever mode GameManager.raceMode holds. A dispatcher picks
 * one setup method per mode, and each setup reads the selected car (mSelectCarNo), the chosen race
 * items (mRaceItemList) and mode state from the manager singletons. Practice and Bluetooth races
 * are set up locally with a random crew bonus and start their Init coroutine directly; the
 * Bluetooth setup first notifies the other peers by RPC. The cup, expert cup, league, clan match
 * and clan mission setups send a NetSender request instead. Their answer callbacks store
 * RaceManager.raceServerKey and copy the answer's tables, then start the matching Init coroutine
 * on success, or show a popup or ShowErrorResult otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
	/// <summary>
	/// Takes no arguments and starts at most one setup method, chosen by GameManager.raceMode; a
	/// mode with no branch here gets only the sound. The cup and expert cup branches check the
	/// selected class's remaining chances before anything is sent, and open a popup instead of
	/// starting when none are left.
	/// </summary>
	void PingTestComplete()
	{
		// The clip plays before the mode check, so it is heard even when a popup then blocks the
		// start.
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RACE_START);
		
		if( GameManager.raceMode == GameManager.RaceMode.RACE_MISSION )
		{
			StartMissionRace();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION )
		{
			StartClanMissionRace();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION )
		{
			StartSpecialMissionRace();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE )
		{
			// Integer division takes the grade from the car number's thousands. For example, car
			// 3105 gives grade 3, which passes when mChallengeLimitCarGrade is 3 or more and fails
			// when it is 2.
			int selectCarGrade = (int)mSelectCarNo/1000;
			//limit check
			if( mChallengeLimitCarGrade >= selectCarGrade )
			{
				// RemainChance is indexed by the selected class number, and a count of zero or
				// less stops the start here. StartCupRace is therefore reached from this branch
				// only with a positive count, which it sends to the server as
				// CUP_CHALLENGE_LEFT_COUNT.
				if(CupManager.instance.RemainChance[CupManager.instance.SelectClassNo] <= 0 )
				{
					// Close ID 24 is the same one the expert branch uses for its no-chance popup.
					popupUIManager.OpenSinglePopup(Localization.Localize("CUI_POPUP_TITLE"),Localization.Localize("CUI_POPUP_NO_MORE_CHANCE"),Localization.Localize("OK"),24);
				}
				else
				{
					StartCupRace();
				}
			}
			else
			{
				// Reached when the selected car's grade is above the challenge limit; no request
				// is sent.
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_SELECT_CAR_ERROR_TITLE"), Localization.Localize("POPUP_SELECT_CAR_ERROR_CUP_LIMIT_DESC"),
				                               Localization.Localize("OK"), 1);
			}
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE )
		{
			// Unlike the cup branch, no car grade limit is checked here; only the remaining
			// chances for the selected expert class decide whether StartExpertCupRace runs.
			if(ExpertCupManager.instance.RemainChance[ExpertCupManager.instance.SelectClassNo] <= 0 )
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("CUI_TYPE_EXPERT"),Localization.Localize("CUI_POPUP_NO_MORE_CHANCE"),Localization.Localize("OK"),24);
			}
			else
			{
				StartExpertCupRace();
			}
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_LEAGUE )
		{
			StartLeagueRace();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MATCH_RECORD )
		{
			StartClanMatchRace();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MATCH_ATTACK )
		{
			StartClanMatchAttack();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MATCH_DEFENCE )
		{
			StartClanMatchDefence();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE )
		{
			StartPracticeRace();
		}
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH )
		{
			StartBlueToothRace();
		}
 	}
	
	#region SetUp Race...
	/// <summary>
	/// Sets up a Bluetooth race without a server request. It rolls the crew bonus, looks up the
	/// selected car's level stats, announces the start to the other peers and then starts
	/// InitBlueToothRace. mSelectCarNo must be a key of playerCarDictionary, since carInfo is used
	/// below without a check.
	/// </summary>
	void StartBlueToothRace()
	{
		player_car_info carInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		// The crew team skill level chooses the bonus row below. Levels outside 1 to 5 give zero
		// multipliers even when the bonus is granted.
		int crewSkillLevel = CrewDataManager.instance.GetCurrentTeamSkillLv();
		
		int bonus1Multi, bonus2Multi;
		
		System.Random rand = new System.Random();
		// Next(1,10) excludes its upper bound, so num runs from 1 to 9. The test num <= 3 grants
		// the bonus on three of nine rolls, one in three, unless item 22604 is among the race
		// items, in which case it is granted every time.
		int num = rand.Next(1,10);
		
		if( mRaceItemList.Contains((short)22604)  ||  num  <= 3 )
		{
			// Each skill level adds 1 to the first multiplier and 5 to the second. Level 1 gives 5
			// and 30, level 3 gives 7 and 40, and level 5 gives 9 and 50.
			switch(crewSkillLevel)
			{
			case 1:
				bonus1Multi = 5;
				bonus2Multi = 30;
				break;
			case 2:
				bonus1Multi = 6;
				bonus2Multi = 35;
				break;
			case 3:
				bonus1Multi = 7;
				bonus2Multi = 40;
				break;
			case 4:
				bonus1Multi = 8;
				bonus2Multi = 45;
				break;
			case 5:
				bonus1Multi = 9;
				bonus2Multi = 50;
				break;
			default:
				bonus1Multi = 0;
				bonus2Multi = 0;
				break;
			}
		}
		else
		{
			bonus1Multi = 0;
			bonus2Multi = 0;
		}
		
		// The car type's info supplies the level stat table that statInfo is read from below.
		game_car_info selectedCarInfo = GarageDataManager.instance.GetGameCarInfo(mSelectCarNo);
		
		// The player car's level picks the row of the level stat table; the same level is also
		// sent in the RPC.
		int carLevel = carInfo.GetPropTable(PlayerCarInfoProp.LEVEL);
		
		game_car_level_stat_info statInfo = null;
		
		selectedCarInfo.GetLevelStatTableInfo().GetLevelStatTable((short)carLevel, out statInfo);
		
		string nickName = DataManager.instance.playerNickName;
		
		// The crew team card number and its level come from the player's crew set and are sent to
		// the peers along with the car data.
		int crewNo = DataManager.instance.playerCrewSetInfo.GetPropTable(CrewSetProp.TEAM_CARD_NO);
		int crewLevel = DataManager.instance.playerCrewSetInfo.GetPropTable(CrewSetProp.TEAM_CARD_LEVEL);
		
		NetworkViewID identifier = NetworkGameManager.instance.myCarNVID;
		
		// RPCMode.Others sends OnStartRaceClicked to every connected peer except this one. It
		// carries this player's car view ID, car number, crew card number, car level, crew card
		// level and nickname, and it is sent before the local setup coroutine starts.
		NetworkGameManager.instance._networkView.RPC("OnStartRaceClicked", RPCMode.Others,
		                    identifier, (int)mSelectCarNo, crewNo, carLevel, crewLevel, nickName);
		
		// ToArray hands the coroutine a new array, so later changes to mRaceItemList do not reach
		// it.
		StartCoroutine(InitBlueToothRace(crewSkillLevel, bonus1Multi, bonus2Multi, 
		                                mRaceItemList.ToArray(), statInfo));
	}
	
	/// <summary>
	/// Sets up a practice race against the record that RankData holds for the current track, with
	/// no server request. It rolls the same crew bonus as StartBlueToothRace, rebuilds a ghost play
	/// table from the saved data and starts InitPracticeRace.
	/// </summary>
	void StartPracticeRace()
	{
		player_car_info carInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		int currentCrewLevel = CrewDataManager.instance.GetCurrentTeamSkillLv();
		int bonus1Multi, bonus2Multi;
		
		System.Random rand = new System.Random();
		int num = rand.Next(1,10);
		
		// Same bonus rule as the Bluetooth race: the bonus applies if item 22604 is in the list or
		// the roll is 1 to 3 out of 1 to 9.
		if( mRaceItemList.Contains((short)22604)  ||  num  <= 3 )
		{
			switch(currentCrewLevel)
			{
			case 1:
				bonus1Multi = 5;
				bonus2Multi = 30;
				break;
			case 2:
				bonus1Multi = 6;
				bonus2Multi = 35;
				break;
			case 3:
				bonus1Multi = 7;
				bonus2Multi = 40;
				break;
			case 4:
				bonus1Multi = 8;
				bonus2Multi = 45;
				break;
			case 5:
				bonus1Multi = 9;
				bonus2Multi = 50;
				break;
			default:
				bonus1Multi = 0;
				bonus2Multi = 0;
				break;
			}
		}
		else
		{
			bonus1Multi = 0;
			bonus2Multi = 0;
		}

		int recordTime = 0;
		int selectedCarNo = 0;
		int selectedCarLevel = 0;
		int prevCrewLevel = 0;
		
		// The track key from PracticeManager is the one key for both the saved record and the
		// saved ghost data.
		string key = PracticeManager.instance.GetTrackKeyString();
		
		// LoadPracticeData runs before LoadRaceData and LoadGhostData, which both read by the same
		// track key.
		RankData.instance.LoadPracticeData();
		RankData.instance.LoadRaceData(key ,out recordTime ,out selectedCarNo ,out selectedCarLevel ,out prevCrewLevel); 
		
		// The ghost table is filled by hand with step 1 and the saved record's time, car level,
		// crew level and car number. It is the same player_ghost_play_table_info type that the
		// server answers carry in the cup, league and clan modes.
		player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info();
		
		ghostPlayInfo.SetPropTable(PlayerGhostPlayInfoProp.STEP_NO, 1);
		ghostPlayInfo.SetPropTable(PlayerGhostPlayInfoProp.RECORD_TIME,recordTime);
		ghostPlayInfo.SetPropTable(PlayerGhostPlayInfoProp.CAR_LEVEL,selectedCarLevel);
		ghostPlayInfo.SetPropTable(PlayerGhostPlayInfoProp.CREW_LEVEL,prevCrewLevel);
		ghostPlayInfo.SetPropTable((short)GamePlayerGhostPlayTableParamIndex.CAR_NO,selectedCarNo);
		ghostPlayInfo.SetGhostInfo(RankData.instance.LoadGhostData(key));
		
		// The null and length checks let a missing or empty ghost pass through unchanged; only
		// non-empty data is replaced by its decompressed bytes.
		if( ghostPlayInfo.GetGhostInfo() != null && ghostPlayInfo.GetGhostInfo().Length > 0 )
		{
			byte[] ghostInfo = Decompress(ghostPlayInfo.GetGhostInfo());
			ghostPlayInfo.SetGhostInfo(ghostInfo);
		}
		
		game_car_info selectedCarInfo = GarageDataManager.instance.GetGameCarInfo(mSelectCarNo);
		
		game_car_level_stat_info statInfo = null;
		
		// The car level is read inline here for the stat lookup, so the same precondition holds:
		// mSelectCarNo must be a key of playerCarDictionary.
		selectedCarInfo.GetLevelStatTableInfo().GetLevelStatTable((short)carInfo.GetPropTable(PlayerCarInfoProp.LEVEL),out statInfo);
		
		StartCoroutine(InitPracticeRace(ghostPlayInfo, currentCrewLevel, bonus1Multi, bonus2Multi, mRaceItemList.ToArray(),statInfo));
	}

	/// <summary>
	/// Asks the server to start a cup race for the selected class and, on success, starts
	/// InitCupRace with the tables the answer returns. It returns without sending anything when the
	/// class is not found in CupClassInfo or has no cups.
	/// </summary>
	void StartCupRace()
	{
		NetSender<gc_ls_player_cup_race_start_req, gc_ls_player_cup_race_start_ans> msg = new NetSender<gc_ls_player_cup_race_start_req, gc_ls_player_cup_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info requestTable = msg.GetReq().GetRequestInfo();
				
		int classNo = CupManager.instance.SelectClassNo;
		
		int cupClassLevel = 0, cupNo = 0;
		
		game_cup_class_info classInfo = null;
		
		if( CupManager.instance.CupClassInfo.GetClassTable((short)classNo, out classInfo) )
		{
			if( classInfo.GetCupTable().Count == 0)
				return;
			
			// The loop overwrites cupNo and cupClassLevel on every pass, so the request carries
			// the values of the last pair the cup table yields.
			foreach( KeyValuePair<short, game_cup_info> pair in classInfo.GetCupTable() )
			{
				cupNo = pair.Key;
		
				cupClassLevel = pair.Value.GetPropTable(GameCupInfoProp.LEVEL);
			}
		}
		else
		{
			return;
		}
					
		player_car_info carInfo = null;
				
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		int level = carInfo.GetPropTable(PlayerCarInfoProp.LEVEL);
				
		// The car's placed team card number is sent under the PlayerCarInfoProp key, while the cup
		// fields below use the PlayerCupChallengeInfoProp keys.
		int placeTeamCardNo =  carInfo.GetPropTable(PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		requestTable.SetPropTable(PlayerCarInfoProp.PLACE_TEAM_CARD_NO, placeTeamCardNo);
		
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CUP_CLASS_NO, classNo);
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CUP_NO, cupNo);
		
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CAR_NO, (int)mSelectCarNo);
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CAR_LEVEL, level);
		
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CUP_LEVEL, cupClassLevel);
			
		// The remaining chance count is sent with the request; PingTestComplete only calls this
		// method when that count is above zero.
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CUP_CHALLENGE_LEFT_COUNT, CupManager.instance.RemainChance[CupManager.instance.SelectClassNo]);
		
		// Auto drive is sent in the CUP_BOOSTER field as 1 when on and 0 when off.
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CUP_BOOSTER, GameManager.isAutoDrive ? 1 : 0);
		
		msg.GetReq().SetRequestInfo(requestTable);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		// AUTO_RELOAD is set to 1 after SetRequestInfo, on the request info fetched again from the
		// request. Every server-backed setup in this class sets it the same way.
		msg.GetReq().GetRequestInfo().SetPropTable(PlayerCupChallengeInfoProp.AUTO_RELOAD, 1);
		
		// The callback runs when the answer arrives, and only the success branch reads the
		// answer's tables.
		msg.Send(res=>
		{
			var answer = res;
			
			var result = answer.GetResult();
			
			// Success starts the race; any other result is shown as an error.
			if( result == (int)CupErrorCode.COMPLETE_OR_SUCCESS )
			{
				// The server key is stored in the static RaceManager.raceServerKey before the race
				// coroutine is started.
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(PlayerCupChallengeInfoProp.SERVER_KEY);
				
				// The same values the league start takes from its answer.
				Dictionary<short, player_cup_position_car_info> carDictionary = new Dictionary<short, player_cup_position_car_info>( answer.GetPositionTable() );
				player_cup_class_rank_table_info rankTable = new player_cup_class_rank_table_info( answer.GetRankTableInfo() );
				player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info( answer.GetGhostTableInfo() );
				// A zero-length ghost array skips Decompress and is passed on as it came.
				if( ghostPlayInfo.GetGhostInfo().Length > 0 )
					ghostPlayInfo.SetGhostInfo( Decompress(ghostPlayInfo.GetGhostInfo()) );
				// The reward values are read with PlayerLeagueProp keys, even though this is the
				// cup answer.
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.base_race_exp);
				int baseGold = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.base_race_win_cash);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.hire_card_bonus1);
				// The returned items are copied into a new array of the same length before they
				// are passed on.
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				// Unlike the league and clan setups, this success path does not pass money or car
				// info from the answer to DataManager before starting InitCupRace.
				StartCoroutine(InitCupRace(carDictionary, rankTable, ghostPlayInfo, baseEXP, baseGold, crewBonus, copiedItems, statInfo));
			}
			else
			{
				ShowErrorResult(result);
			}
		}); 
	}
	
	/// <summary>
	/// Expert cup counterpart of StartCupRace. It follows the same rules: return when the class is
	/// missing or empty, use the last cup in the table, and show any result but success as an
	/// error. Several fields use the GameExpertCupProp keys instead of PlayerCupChallengeInfoProp.
	/// </summary>
	void StartExpertCupRace()
	{
		NetSender<gc_ls_player_expert_cup_race_start_req, gc_ls_player_expert_cup_race_start_ans> msg = new NetSender<gc_ls_player_expert_cup_race_start_req, gc_ls_player_expert_cup_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info requestTable = msg.GetReq().GetRequestInfo();
		
		int classNo = ExpertCupManager.instance.SelectClassNo;
		
		int cupClassLevel = 0, cupNo = 0;
		
		game_expert_cup_class_info classInfo = null;
		
		if( ExpertCupManager.instance.CupClassInfo.GetExpertClassTable((short)classNo, out classInfo) )
		{
			if( classInfo.GetExpertCupTable().Count == 0)
				return;
			
			foreach( KeyValuePair<short, game_expert_cup_info> pair in classInfo.GetExpertCupTable() )
			{
				cupNo = pair.Key;
				cupClassLevel = pair.Value.GetPropTable(GameCupInfoProp.LEVEL);
			}
		}
		else
		{
			return;
		}
		
		player_car_info carInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		int level = carInfo.GetPropTable(PlayerCarInfoProp.LEVEL);
		int placeTeamCardNo =  carInfo.GetPropTable(PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		requestTable.SetPropTable(PlayerCarInfoProp.PLACE_TEAM_CARD_NO, placeTeamCardNo);
		
		// The class number goes under the PlayerRequestInfoProp key and the car number under the
		// PlayerCupChallengeInfoProp key. Unlike the cup request, no CUP_BOOSTER field is sent.
		requestTable.SetPropTable(PlayerRequestInfoProp.CUP_CLASS_NO, classNo);
		requestTable.SetPropTable(GameExpertCupProp.CUP_NO, cupNo);
		
		requestTable.SetPropTable(PlayerCupChallengeInfoProp.CAR_NO, (int)mSelectCarNo);
		requestTable.SetPropTable(GameExpertCupProp.CAR_LEVEL, level);
		
		requestTable.SetPropTable(GameExpertCupProp.CUP_LEVEL, cupClassLevel);
		
		// The count comes from ExpertCupManager, and PingTestComplete has already checked that it
		// is above zero.
		requestTable.SetPropTable(GameExpertCupProp.CUP_CHALLENGE_LEFT_COUNT, ExpertCupManager.instance.RemainChance[ExpertCupManager.instance.SelectClassNo]);
		
		msg.GetReq().SetRequestInfo(requestTable);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		msg.GetReq().GetRequestInfo().SetPropTable(PlayerCupChallengeInfoProp.AUTO_RELOAD, 1);
		
		msg.Send(res=>
		         {
			var answer = res;
			
			var result = answer.GetResult();
			
			if( result == (int)CupErrorCode.COMPLETE_OR_SUCCESS )
			{
				// The server key is read here with the GameExpertCupProp key.
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(GameExpertCupProp.SERVER_KEY);
				
				// The same values the league start takes from its answer.
				Dictionary<short, player_expert_cup_position_car_info> carDictionary = new Dictionary<short, player_expert_cup_position_car_info>( answer.GetPositionTable() );
				player_expert_cup_class_rank_table_info rankTable = new player_expert_cup_class_rank_table_info( answer.GetRankTableInfo() );
				player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info( answer.GetGhostTableInfo() );
				if( ghostPlayInfo.GetGhostInfo().Length > 0 )
					ghostPlayInfo.SetGhostInfo( Decompress(ghostPlayInfo.GetGhostInfo()) );
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.base_race_exp);
				int baseGold = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.base_race_win_cash);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.hire_card_bonus1);
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				// As in the cup flow, money and car info are not updated from the answer before
				// InitExpertCupRace starts.
				StartCoroutine(InitExpertCupRace(carDictionary, rankTable, ghostPlayInfo, baseEXP, baseGold, crewBonus, copiedItems, statInfo));
			}
			else
			{
				ShowErrorResult(result);
			}
		}); 
	}
	
	/// <summary>
	/// Asks the server to start a league race on LeagueManager's selected track with the selected
	/// car. On success it reports any achievement and passes the answer's money and car data to
	/// DataManager before starting InitLeagueRace. A LEAGUE_END answer opens a popup and updates
	/// the league progress instead.
	/// </summary>
	void StartLeagueRace()
	{
		NetSender<gc_ls_player_league_race_start_req, gc_ls_player_league_race_start_ans> msg = new NetSender<gc_ls_player_league_race_start_req, gc_ls_player_league_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info RequestInfo = msg.GetReq().GetRequestInfo();
		
		// The league number is sent only when LeagueProgress is 1; in any other progress state the
		// request carries no leagueno.
		if( LeagueManager.instance.LeagueProgress == 1 )
		{
			int leagueno = LeagueManager.instance.leagueInfo.GetPropTable( PlayerLeagueProp.leagueno );
			
			RequestInfo.SetPropTable( PlayerLeagueProp.leagueno, leagueno );
		}
		
		RequestInfo.SetPropTable( PlayerLeagueProp.trackno, LeagueManager.instance.selectTrackNo );
		RequestInfo.SetPropTable( PlayerLeagueProp.carno, (int)mSelectCarNo );
		
		player_car_info selectedCarInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			selectedCarInfo =  DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		// Only the placed team card number is read from the car info; the car number itself comes
		// from mSelectCarNo.
		int vehiclecardno =  selectedCarInfo.GetPropTable( PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		
		RequestInfo.SetPropTable( PlayerLeagueProp.vehiclecardno, vehiclecardno );
		
		msg.GetReq().SetRequestInfo(RequestInfo);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		msg.GetReq().GetRequestInfo().SetPropTable( PlayerCupChallengeInfoProp.AUTO_RELOAD, 1 );
		
		msg.Send(answer => 
		{
			var result = answer.GetResult(); 
			
			if( result == (int)LeagueError.COMPLETE_OR_SUCCESS )
			{
				// An achievement number above zero is sent to GoogleAchieveManager; zero and
				// negative values are skipped.
				var achieveId = answer.GetAnswerInfo().GetPropTable((short)gc_ls_player_league_race_start_ans.achievementno);
				if(achieveId > 0) {
					GoogleAchieveManager.SendAchievement(achieveId);
				}
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.race_server_key);
				
				// The answer's money info goes to DataManager and the coin display is refreshed
				// before the car table is passed on.
				DataManager.instance.UpdatePlayerMoneyInfo( answer.GetMoneyInfo().GetPropTable() );
				ShowPlayerCoin();
				
				DataManager.instance.UpdatePlayerCarInfoDic( answer.GetCarTableInfo().GetCarTable() ); //update
				
				// The position table is copied into a new dictionary, so the coroutine does not
				// hold the answer's own dictionary.
				Dictionary<short, player_league_position_car_info> carDictionary = 
					new Dictionary<short, player_league_position_car_info>( answer.GetPositionTableInfo().GetPositionTable() );
				
				player_league_race_rank_table_info rankTable = new player_league_race_rank_table_info(answer.GetRaceRankTableInfo() );
				
				player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info( answer.GetGhostTableInfo() );
				
				if( ghostPlayInfo.GetGhostInfo().Length > 0 )
				{
					byte[] ghostInfo = Decompress(ghostPlayInfo.GetGhostInfo());
					
					ghostPlayInfo.SetGhostInfo(ghostInfo);
				}
				
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.base_race_exp);
				int baseGold = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.base_race_win_cash);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.hire_card_bonus1);
				
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				StartCoroutine(InitLeagueRace(carDictionary, rankTable, ghostPlayInfo, 
				                              baseEXP, baseGold, crewBonus, 
				                              copiedItems, statInfo));
			}
			else if( result == (int)LeagueError.LEAGUE_END )
			{
				string message = Localization.Localize("LUI_LEAGUE_END");
				
				string title = Localization.Localize("TITLE_LEAGUE");
				
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.LEAGUE_EXIT );
				
				// The answer's league_current value becomes the new progress; this happens after
				// the popup with the LEAGUE_EXIT close ID has been opened.
				int newProgress = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.league_current);
				
				LeagueManager.instance.UpdateLeagueProgress(newProgress);
			}
			else
			{
				ShowErrorResult(result);
			}
		});
	}
	
	/// <summary>
	/// Asks the server to start a clan match defence race for the step and unique number selected
	/// in ClanManager. Its request and answer handling match StartClanMatchAttack in every step
	/// except the message types and the coroutine it starts, InitClanMatchDefenceRace.
	/// </summary>
	void StartClanMatchDefence()
	{
		ClanManager clanMgr = ClanManager.instance;
		
		NetSender<gc_ls_player_clan_match_defence_race_start_req, gc_ls_player_clan_match_defence_race_start_ans> msg = new NetSender<gc_ls_player_clan_match_defence_race_start_req, gc_ls_player_clan_match_defence_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info RequestInfo = msg.GetReq().GetRequestInfo();
		
		player_car_info carInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		int vehiclecardno = carInfo.GetPropTable( PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		
		RequestInfo.SetPropTable( PlayerLeagueProp.vehiclecardno, vehiclecardno );
		
		// The clan match season from ClanManager is sent as STEP_NO, and the selected unique
		// number as UNIQUE_NO below; the car number goes under the league key.
		RequestInfo.SetPropTable(PlayerClanMatchProp.STEP_NO, (int)clanMgr.mClanMatchSeason);
		
		RequestInfo.SetPropTable(PlayerLeagueProp.carno, (int)mSelectCarNo);
		RequestInfo.SetPropTable(PlayerClanMatchProp.UNIQUE_NO, (int)clanMgr.mSelectUniqueNo);
		
		msg.GetReq().SetRequestInfo(RequestInfo);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		msg.GetReq().GetRequestInfo().SetPropTable(PlayerCupChallengeInfoProp.AUTO_RELOAD, 1);
		
		msg.Send(answer => 
		{
			var result = answer.GetResult(); 
			
			if( result == (int)ClanError.COMPLETE_OR_SUCCESS )
			{
				// The achievement key is taken from the league answer type, even in this clan
				// answer.
				var achieveId = answer.GetAnswerInfo().GetPropTable((short)gc_ls_player_league_race_start_ans.achievementno);
				if(achieveId > 0) {
					GoogleAchieveManager.SendAchievement(achieveId);
				}
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.race_server_key);
				
				DataManager.instance.UpdatePlayerMoneyInfo( answer.GetMoneyInfo().GetPropTable() );
				ShowPlayerCoin();
				
				DataManager.instance.UpdatePlayerCarInfoDic( answer.GetCarTableInfo().GetCarTable() ); //update
				
				// The reward values use PlayerClanMatchProp keys here, where the cup and league
				// answers use PlayerLeagueProp keys.
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.BASE_EXP);
				int baseGold = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.BASE_GOLD);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.HIRE_CARD_BONUS_1);
				
				player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info( answer.GetGhostTableInfo() );
				
				if( ghostPlayInfo.GetGhostInfo().Length > 0 )
				{
					byte[] ghostInfo = Decompress(ghostPlayInfo.GetGhostInfo());
					
					ghostPlayInfo.SetGhostInfo(ghostInfo);
				}
				
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				StartCoroutine(InitClanMatchDefenceRace(ghostPlayInfo, baseEXP, baseGold, crewBonus, copiedItems, statInfo));
			}
			else if( result == (int)ClanError.INVALID_STEP_NO )
			{
				// On INVALID_STEP_NO the popup shows the CLAN_CLANBATTLE_PHASECHANGE2 text and no
				// race starts; no local data is changed.
				string message = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
				
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMATCH_DEFENCE_NOT_ATTACKED );
			}
			else if( result == (int)ClanError.CLAN_BAN)
			{
				//if clan ban
				string message = Localization.Localize("CLAN_BAN_POPUP_DESC");
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMATCH_DEFENCE_BANNED );
			}
			else
			{
				ShowErrorResult(result);	
			}
		});
	}
	
	/// <summary>
	/// Starts a clan match attack race. The request carries the same fields as the defence start,
	/// including the selected unique number, and the answer is handled the same way, ending in
	/// InitClanMatchAttackRace.
	/// </summary>
	void StartClanMatchAttack()
	{
		ClanManager clanMgr = ClanManager.instance;
		
		NetSender<gc_ls_player_clan_match_attack_race_start_req, gc_ls_player_clan_match_attack_race_start_ans> msg = new NetSender<gc_ls_player_clan_match_attack_race_start_req, gc_ls_player_clan_match_attack_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info RequestInfo = msg.GetReq().GetRequestInfo();
		
		player_car_info carInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		int vehiclecardno = carInfo.GetPropTable( PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		
		RequestInfo.SetPropTable( PlayerLeagueProp.vehiclecardno, vehiclecardno );
		
		RequestInfo.SetPropTable(PlayerClanMatchProp.STEP_NO, (int)clanMgr.mClanMatchSeason);
		
		RequestInfo.SetPropTable(PlayerLeagueProp.carno, (int)mSelectCarNo);
		RequestInfo.SetPropTable(PlayerClanMatchProp.UNIQUE_NO, (int)clanMgr.mSelectUniqueNo);
		
		msg.GetReq().SetRequestInfo(RequestInfo);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		msg.GetReq().GetRequestInfo().SetPropTable(PlayerCupChallengeInfoProp.AUTO_RELOAD, 1);
		
		msg.Send(answer => 
		{
			var result = answer.GetResult(); 
			
			if( result == (int)ClanError.COMPLETE_OR_SUCCESS )
			{
				var achieveId = answer.GetAnswerInfo().GetPropTable((short)gc_ls_player_league_race_start_ans.achievementno);
				if(achieveId > 0) {
					GoogleAchieveManager.SendAchievement(achieveId);
				}
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.race_server_key);
				
				DataManager.instance.UpdatePlayerMoneyInfo( answer.GetMoneyInfo().GetPropTable() );
				ShowPlayerCoin();
				
				DataManager.instance.UpdatePlayerCarInfoDic( answer.GetCarTableInfo().GetCarTable() ); //update
				
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.BASE_EXP);
				int baseGold = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.BASE_GOLD);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.HIRE_CARD_BONUS_1);
				
				player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info( answer.GetGhostTableInfo() );
				
				if( ghostPlayInfo.GetGhostInfo().Length > 0 )
				{
					byte[] ghostInfo = Decompress(ghostPlayInfo.GetGhostInfo());
					
					ghostPlayInfo.SetGhostInfo(ghostInfo);
				}
				
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				StartCoroutine(InitClanMatchAttackRace(ghostPlayInfo, baseEXP, baseGold, crewBonus, copiedItems, statInfo));
			}
			else if( result == (int)ClanError.INVALID_STEP_NO )
			{
				string message = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
				
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				// This step popup and the ban popup below use the CLANMATCH_DEFENCE close IDs, the
				// same ones as in the defence start.
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMATCH_DEFENCE_NOT_ATTACKED );
			}
			else if( result == (int)ClanError.CLAN_BAN )
			{
				string message = Localization.Localize("CLAN_BAN_POPUP_DESC");
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMATCH_DEFENCE_BANNED );
			}
			else
			{
				ShowErrorResult(result);	
			}
		});
	}
	
	/// <summary>
	/// Starts a clan match record race. It is built like the attack and defence starts, but it
	/// sends the selected track unique number as TRACK_NO instead of a UNIQUE_NO, and a wrong step
	/// comes back as INVALID_RECORD_STEP_NO.
	/// </summary>
	void StartClanMatchRace()
	{
		ClanManager clanMgr = ClanManager.instance;
		
		NetSender<gc_ls_player_clan_match_record_race_start_req, gc_ls_player_clan_match_record_race_start_ans> msg = new NetSender<gc_ls_player_clan_match_record_race_start_req, gc_ls_player_clan_match_record_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info RequestInfo = msg.GetReq().GetRequestInfo();
		
		player_car_info carInfo = null;
		
		if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
		}
		
		int vehiclecardno = carInfo.GetPropTable( PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		
		RequestInfo.SetPropTable( PlayerLeagueProp.vehiclecardno, vehiclecardno );
		
		RequestInfo.SetPropTable(PlayerClanMatchProp.STEP_NO, (int)clanMgr.mClanMatchSeason);
		
		RequestInfo.SetPropTable(PlayerLeagueProp.carno, (int)mSelectCarNo);
		// mSelectTrackUniqueNo is cast to int, like the other ClanManager selections sent in the
		// clan requests.
		RequestInfo.SetPropTable(PlayerClanMatchProp.TRACK_NO, (int)clanMgr.mSelectTrackUniqueNo);
		
		msg.GetReq().SetRequestInfo(RequestInfo);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		msg.GetReq().GetRequestInfo().SetPropTable(PlayerCupChallengeInfoProp.AUTO_RELOAD, 1);
		
		msg.Send(answer => 
		{
			var result = answer.GetResult(); 
			
			if( result == (int)ClanError.COMPLETE_OR_SUCCESS )
			{
				var achieveId = answer.GetAnswerInfo().GetPropTable((short)gc_ls_player_league_race_start_ans.achievementno);
				if(achieveId > 0) {
					GoogleAchieveManager.SendAchievement(achieveId);
				}
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.race_server_key);
				
				DataManager.instance.UpdatePlayerMoneyInfo( answer.GetMoneyInfo().GetPropTable() );
				ShowPlayerCoin();
				
				DataManager.instance.UpdatePlayerCarInfoDic( answer.GetCarTableInfo().GetCarTable() ); //update
				
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.BASE_EXP);
				int baseGold = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.BASE_GOLD);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerClanMatchProp.HIRE_CARD_BONUS_1);
				
				player_ghost_play_table_info ghostPlayInfo = new player_ghost_play_table_info( answer.GetGhostTableInfo() );
				
				if( ghostPlayInfo.GetGhostInfo().Length > 0 )
				{
					byte[] ghostInfo = Decompress(ghostPlayInfo.GetGhostInfo());
					
					ghostPlayInfo.SetGhostInfo(ghostInfo);
				}
				
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				StartCoroutine(InitClanMatchRecordRace(ghostPlayInfo, baseEXP, baseGold, crewBonus, copiedItems, statInfo));
			}
			else if( result == (int)ClanError.INVALID_RECORD_STEP_NO )
			{
				// The record race has its own phase change text and its own close IDs for both the
				// step popup and the ban popup.
				string message = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE1");
				
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMATCH_RECORD_INVALID_STEP);
			}
			else if( result == (int)ClanError.CLAN_BAN )
			{
				//if clan ban
				string message = Localization.Localize("CLAN_BAN_POPUP_DESC");
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMATCH_RECORD_BANNED );
			}
			else
			{
				ShowErrorResult(result);	
			}
		});
	}
	
	/// <summary>
	/// Starts a clan mission race with either an owned car or, in rent mode, a rented car chosen by
	/// mSelectRentUserNo. The car level is sent in both cases, but the team card number and the
	/// rent player number are each sent only in their own mode. On success the position table is
	/// kept on ClanMissionManager, and InitClanMissionRace is given no ghost.
	/// </summary>
	void StartClanMissionRace()
	{
		int missionNo = ClanMissionManager.instance.mSelectMissionNo;
		
		int level = 0;
		int gachaBonus = 0;
		
		if(mIsRentMode)
		{
			// In rent mode the level comes from the rent car info and is also stored in the static
			// GarageDataManager.rentCarLevel; playerCarDictionary is not read.
			player_clan_rent_car_info carInfo = garageDataManager.GetRentCarInfo( mSelectRentUserNo );
			
			level = carInfo.GetPropTable( PlayerClanRentCarInfoProp.LEVEL );
			
			GarageDataManager.rentCarLevel = level;
		}
		else
		{
			player_car_info carInfo = null;
			
			if( DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo) )
			{
				carInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
			}
			
			level = carInfo.GetPropTable( PlayerCarInfoProp.LEVEL);
			
			// gachaBonus holds the owned car's placed team card number, and it is sent only when
			// not in rent mode.
			gachaBonus = carInfo.GetPropTable(PlayerCarInfoProp.PLACE_TEAM_CARD_NO);
		}
		
		NetSender<gc_ls_player_clan_mission_race_start_req, gc_ls_player_clan_mission_race_start_ans> msg = new NetSender<gc_ls_player_clan_mission_race_start_req, gc_ls_player_clan_mission_race_start_ans>(); 
		
		msg.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info RequestInfo = msg.GetReq().GetRequestInfo();
		
		if(!mIsRentMode)
		{
			RequestInfo.SetPropTable(PlayerCarInfoProp.PLACE_TEAM_CARD_NO, gachaBonus);
		}
		
		RequestInfo.SetPropTable(PlayerCountryInfoProp.MISSION_NO, missionNo );
		// mSelectCarNo is sent as the car number in both modes.
		RequestInfo.SetPropTable(PlayerLeagueProp.carno, (int)mSelectCarNo );
		
		RequestInfo.SetPropTable(PlayerCarInfoProp.LEVEL, level);
		
		// The clan's lose count from ClanMissionManager is sent with the request.
		RequestInfo.SetPropTable(PlayerClanMissionRaceInfoProp.CLAN_LOSE_COUNT, ClanMissionManager.instance.mClanLoseCount );
		
		msg.GetReq().SetRequestInfo(RequestInfo);
		
		msg.GetReq().SetGameItems(mRaceItemList.ToArray());
		
		if( mIsRentMode )
		{
			// Only a rent race puts the rent player number on the request.
			msg.GetReq().SetRentPlayerNo(mSelectRentUserNo);
		}
		
		msg.GetReq().GetRequestInfo().SetPropTable(PlayerCupChallengeInfoProp.AUTO_RELOAD, 1);
		
		msg.Send(answer => 
		{
			var result = answer.GetResult(); 
			
			if( result == (int)ClanMissionError.COMPLETE_OR_SUCCESS )
			{
				var achieveId = answer.GetAnswerInfo().GetPropTable((short)gc_ls_player_league_race_start_ans.achievementno);
				if(achieveId > 0) {
					GoogleAchieveManager.SendAchievement(achieveId);
				}
				RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable(PlayerLeagueProp.race_server_key);
				
				DataManager.instance.UpdatePlayerMoneyInfo( answer.GetMoneyInfo().GetPropTable() );
				ShowPlayerCoin();
				
				DataManager.instance.UpdatePlayerCarInfoDic( answer.GetCarTableInfo().GetCarTable() ); //update
				
				// The position table is stored on ClanMissionManager rather than passed to the
				// coroutine.
				ClanMissionManager.instance.mClanMissionPositionTableInfo = new game_race_position_table_info( answer.GetPositionTable() );
				
				// The reward values here use PlayerCountryInfoProp keys, unlike the league and
				// clan match answers.
				int baseEXP = answer.GetAnswerInfo().GetPropTable(PlayerCountryInfoProp.BASE_RACE_EXP);
				int baseCash = answer.GetAnswerInfo().GetPropTable(PlayerCountryInfoProp.BASE_RACE_WIN_CASH);
				int crewBonus = answer.GetAnswerInfo().GetPropTable(PlayerCountryInfoProp.HIRE_CARD_BONUS_1);
				
				short[] copiedItems = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(), copiedItems, answer.GetGameItems().Length);
				
				game_car_level_stat_info statInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
				
				StartCoroutine(InitClanMissionRace(baseEXP, baseCash, crewBonus, copiedItems, statInfo));	
			}
			else if( result == (int)ClanMissionError.END_MISSION )
			{
				string message = Localization.Localize("COMISSION_POPUP_ENDMISSION");
				
				string title = Localization.Localize("COMISSION_TITLE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMISSION_END_MISSION);
			}
			else if( result == (int)ClanMissionError.CLAN_BAN )
			{
				// A ban uses the same CLANMISSION_END_MISSION close ID as the end-mission popup
				// above.
				string message = Localization.Localize("CLAN_BAN_POPUP_DESC");
				string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
				popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)CloseID.CLANMISSION_END_MISSION);
			}
			else
			{
				ShowErrorResult(result);	
			}
		});
	}
	#endregion
}
