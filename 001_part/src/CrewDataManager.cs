/*
 * Manages the player's crew on top of DataManager. It exposes DataManager's crew tables and keeps
 * a local cache of the crew numbers in the four team slots. From those numbers it derives labels,
 * colours, texture names and the team skill grade. A crew number is decoded by its digits: job
 * from the thousands place, grade from the hundreds and a code from the last two. Sell and scout
 * requests go to the server through NetSender. On success their callbacks write the answer back
 * into DataManager and re-read the slot cache, then pass the result code to the caller.
 */
using UnityEngine;
using System;
using Common;
using tellalix.protocol;
using System.Collections.Generic;

public class CrewDataManager
{
	private static CrewDataManager m_instance;

	DataManager dataMan;
	
	public short[] driverStatPropValue = {449, 444, 445, 446};
	public short[] mechanicStatPropValue = {450, 458, 670, 459};
	public short[] engineerStatPropValue = {700, 701, 703, 704, 702};
	public short[] managerStatPropValue = {705, 706, 707, 708};
	
	/// <summary>
	/// Cached crew numbers of the four team slots, where 0 marks an empty slot. setMyCrewNo loads
	/// them and ChangeMyCrewTeam edits them in place. Most team queries below read only these
	/// fields.
	/// </summary>
	private int m_myDriveNo;
	private int m_myMechanicNo;
	private int m_myEngineerNo;
	private int m_myManagerNo;

	private CrewJob m_changeTargetCrewJob;
	private int m_changeTargetCrewNo;
	
	/// <summary>
	/// Key into the scout table. RequestScoutGacha reads it, so it has to be set before that call.
	/// </summary>
	public short selectedGachaType;

	/// <summary>
	/// Set by RequestScoutGacha to the coin change beyond the scout's coin bonus.
	/// </summary>
	public int maxLevelCoinValue = 0;
	/// <summary>
	/// Results of the latest scout: the answer's two crew tables, their crew numbers, and whichever
	/// of the two was picked as the scouted crew.
	/// </summary>
	public tellalix.protocol.player_crew_table_info gachaCrew = null;
	public short gachaCrewNo = 0;
	public tellalix.protocol.player_crew_table_info absorbedCrew = null;
	public short absorbedCrewNo = 0;
	public tellalix.protocol.player_crew_table_info consumerCrew = null;
	public short consumerCrewNo = 0;
	
	public enum CrewJob {
		DRIVER = 1,
		MECHANIC = 2,
		ENGINEER = 3,
		MANAGER = 4,
	}

	
	/// <summary>
	/// Reads the slots right away, so DataManager's crew set info has to be loaded before instance
	/// is first used. The constructor is public, so an instance created directly keeps its own
	/// separate slot cache.
	/// </summary>
	public CrewDataManager ()
	{
		dataMan = DataManager.instance;
		setMyCrewNo();
	}
	
	
	public static CrewDataManager instance
	{
		get{
			if(m_instance == null)
			{
				m_instance = new CrewDataManager();
			}
			
			return m_instance;
		}
	}
	
	


	///////////////////////////////////////////////////////////////////
	/// <summary>
	/// 보유 승무원 정보	
	/// Windows/Game/array_plyer_crew_table_info 참조
	/// </summary>
	public Dictionary<short, tellalix.protocol.player_crew_info> playerCrewInfo
	{
		get{
			return dataMan.playerCrewInfo;
		}
	}
	public tellalix.protocol.player_crew_table_info removedCrewInfo
	{
		get{
			return dataMan.removedCrewInfo;
		}
	}
	public short removedCrewNo
	{
		get{
			return dataMan.removedCrewNo;
		}
	}
	/// <summary>
	/// 4명의 나의 팀원 정보.
	/// Windows/Game/player_crew_set_info 참조
	/// </summary>
	public tellalix.protocol.player_crew_set_info playerCrewSetInfo
	{
		get{
			return dataMan.playerCrewSetInfo;
		}
	}
	///////////////////////////////////////////////////////////////////
	/// <summary>
	/// gameCrewInfo 항목 설명 Windows/Game/array_game_crew_info 참고
	/// </summary>
	public Dictionary<short, tellalix.protocol.game_crew_info> gameCrewInfo
	{
		get{
			return dataMan.gameCrewInfo;
		}
	}

	public Dictionary<short, tellalix.protocol.game_crew_level_info> gameCrewLevelInfo
	{
		get
		{
			return dataMan.gameCrewLevelInfo;
		}
	}

	public int[] gameCrewOpenLvTable
	{
		get{
			return dataMan.gameCrewOpenLvTable;
		}
	}
	/// <summary>
	/// 입력한 플레이어 레벨에서 오픈한 크루 4개중 가장 낮은 list의 이름 출력
	/// </summary>
	public string EnabledCrewMember(int playerLv)
	{
		// Reads gameCrewOpenLvTable as four ascending thresholds at indexes 0 to 3 and returns the
		// label of the band that holds playerLv. With {1, 5, 10, 20}, level 7 gives the mechanic
		// label, level 25 gives the manager label, and a level below the first entry gives an
		// empty string.
		if(playerLv < gameCrewOpenLvTable[1] && playerLv >= gameCrewOpenLvTable[0])
		{
			return Localization.Localize("CSUI_LABEL_DRIVER");
		}
		else if(playerLv < gameCrewOpenLvTable[2] && playerLv >= gameCrewOpenLvTable[1])
		{
			return Localization.Localize("CSUI_LABEL_MECHANIC");	
		}
		else if(playerLv < gameCrewOpenLvTable[3] && playerLv >= gameCrewOpenLvTable[2])
		{
			return Localization.Localize("CSUI_LABEL_ENGINEER");	
		}
		else if(playerLv >= gameCrewOpenLvTable[3])
		{
			return Localization.Localize("CSUI_LABEL_MANAGER");	
		}
		
		return string.Empty;
	}
	
	public void SetCrewFrameColor(UISprite target, int grade) {
		
		// Grades 1 to 5 map to fixed colours and any other grade to black; every branch overwrites
		// the value read from target.color. The UITexture overload below repeats the same table,
		// so the two have to change together.
		Color c = target.color;
		
		switch(grade){
		case 1:
			c = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
			break;
		case 2:
			c = new Color(83.0f/255.0f, 140.0f/255.0f, 232.0f/255.0f);
			break;
		case 3:
			c = new Color(100.0f/255.0f, 163.0f/255.0f, 85.0f/255.0f);
			break;
		case 4:
			c = new Color(202.0f/255.0f, 103.0f/255.0f, 75.0f/255.0f);
			break;
		case 5:
			c = new Color(248.0f/255.0f, 193.0f/255.0f, 30.0f/255.0f);
			break;
		default:
			c = new Color(0/255.0f, 0/255.0f, 0/255.0f);
			break;
		}
		
		target.color = c;
	}
	
	public void SetCrewFrameColor(UITexture target, int grade) {
		
		Color c = target.color;
		
		switch(grade){
		case 1:
			c = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
			break;
		case 2:
			c = new Color(83.0f/255.0f, 140.0f/255.0f, 232.0f/255.0f);
			break;
		case 3:
			c = new Color(100.0f/255.0f, 163.0f/255.0f, 85.0f/255.0f);
			break;
		case 4:
			c = new Color(202.0f/255.0f, 103.0f/255.0f, 75.0f/255.0f);
			break;
		case 5:
			c = new Color(248.0f/255.0f, 193.0f/255.0f, 30.0f/255.0f);
			break;
		default:
			c = new Color(0/255.0f, 0/255.0f, 0/255.0f);
			break;
		}
		
		target.color = c;
	}


	public CrewJob changeTargetCrewJob {
		
		get{
			return m_changeTargetCrewJob;
		}
		set{
			m_changeTargetCrewJob = value;
		}
	}

	public int changeTargetCrewNo {

		get{
			// Returns the crew currently in the slot of the selected job. Only a value outside the
			// four jobs falls back to m_changeTargetCrewNo.
			switch(m_changeTargetCrewJob)
			{
			case CrewJob.DRIVER:
				return m_myDriveNo;
			case CrewJob.MECHANIC:
				return m_myMechanicNo;
			case CrewJob.ENGINEER:
				return m_myEngineerNo;
			case CrewJob.MANAGER:
				return m_myManagerNo;
			default:
				return m_changeTargetCrewNo;
			}
		}
	}
	
	void Start ()
	{
		
	}	
	
	void Update ()
	{
		
	}
	
	//취소 누르면 부를 함수
	public void setMyCrewNo() {
		// Reads the slots in driver, mechanic, engineer, manager order, which also discards any
		// local edits made by ChangeMyCrewTeam.
		m_myDriveNo = dataMan.playerCrewSetInfo.GetPropTable((short)688);
		m_myMechanicNo = dataMan.playerCrewSetInfo.GetPropTable((short)689);
		m_myEngineerNo = dataMan.playerCrewSetInfo.GetPropTable((short)690);
		m_myManagerNo = dataMan.playerCrewSetInfo.GetPropTable((short)691);
	}

	public bool IsTeamSkillEnabled() {
		
		// The team skill needs all four slots filled, so a single empty slot disables it.
		if(m_myDriveNo == 0 || m_myMechanicNo == 0 || m_myEngineerNo == 0 || m_myManagerNo == 0){
			return false;
		}
		
		return true;
	}

	public int GetCrewJob(int crewNo) {

		// The job is the thousands digit: 12305 % 10000 = 2305, and 2305 / 1000 = 2, a mechanic.
		return crewNo % 10000 / 1000;
	}
	
	public string GetCrewJobString(int job) {
		
		switch(job) {
		case 1:
			return Localization.Localize("CSUI_LABEL_DRIVER");
		case 2:
			return Localization.Localize("CSUI_LABEL_MECHANIC");
		case 3:
			return Localization.Localize("CSUI_LABEL_ENGINEER");
		case 4:
			return Localization.Localize("CSUI_LABEL_MANAGER");
		default:
			return string.Empty;
		}
	}
	
	public string GetCrewInfoString(int job) {
		
		switch(job) {
		case 1:
			return "ERROR!!";
		case 2:
			return Localization.Localize("CSUI_INFO_MECHANIC");
		case 3:
			return Localization.Localize("CSUI_INFO_ENGINEER");
		case 4:
			return Localization.Localize("CSUI_INFO_MANAGER");
		default:
			return string.Empty;
		}
	}
	
	public string GetCrewTextureNameString(int crewNo) {
		
		// The job picks the prefix and the last two digits give the code, which follows a fixed
		// "0". So 12305 gives "crew_me_05l", while code 12 gives "crew_me_012l".
		int crewJob = crewNo % 10000 / 1000;
		int crewCode = crewNo % 100;
		
		switch(crewJob) {


		case 1:
			return "crew_dr_0"+crewCode.ToString()+"l";
		case 2:
			return "crew_me_0"+crewCode.ToString()+"l";
		case 3:
			return "crew_en_0"+crewCode.ToString()+"l";
		case 4:
			return "crew_ma_0"+crewCode.ToString()+"l";
		default:
			return string.Empty;
		}
	}
	
	public bool IsThisCrewInMyTeam(int crewNo) {
		
		// Compares only against the cached slots, so passing 0 returns true whenever a slot is
		// empty.
		if(m_myDriveNo == crewNo || m_myMechanicNo == crewNo || m_myEngineerNo == crewNo || m_myManagerNo == crewNo){
			return true;
		}

		return false;
	}
	
	public string GetChangeTargetString() {

		switch(changeTargetCrewJob){
			
		case CrewJob.DRIVER:
			return Localization.Localize("CSUI_LABEL_DRIVER");
		case CrewJob.MECHANIC:
			return Localization.Localize("CSUI_LABEL_MECHANIC");
		case CrewJob.ENGINEER:
			return Localization.Localize("CSUI_LABEL_ENGINEER");
		case CrewJob.MANAGER:
			return Localization.Localize("CSUI_LABEL_MANAGER");
		default:
			return string.Empty;
		}
		
	}



	public string GetCurrnetTeamSkillString() {
		
		if(!IsTeamSkillEnabled()){
			return string.Empty;
		}

		// The hundreds digit is the crew grade, and the team skill grade is the lowest of the
		// four. Slots 11301, 12201, 13501 and 14401 give grades 3, 2, 5 and 4, so the grade-2 text
		// is returned.
		int d = m_myDriveNo % 1000 / 100;
		int m = m_myMechanicNo % 1000 / 100;
		int e = m_myEngineerNo % 1000 / 100;
		int ma = m_myManagerNo % 1000 / 100;
		
		int minimalCrewGrade = Mathf.Min(Mathf.Min(Mathf.Min(d, m), e), ma);

		switch(minimalCrewGrade) {
		case 1:
			return Localization.Localize("CSUI_TEAMSKILL_GRADE_1");
		case 2:
			return Localization.Localize("CSUI_TEAMSKILL_GRADE_2");
		case 3:
			return Localization.Localize("CSUI_TEAMSKILL_GRADE_3");
		case 4:
			return Localization.Localize("CSUI_TEAMSKILL_GRADE_4");
		case 5:
			return Localization.Localize("CSUI_TEAMSKILL_GRADE_5");
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Gives the same minimum grade as GetCurrnetTeamSkillString, but as a number, and returns 0
	/// when any slot is empty.
	/// </summary>
	public int GetCurrentTeamSkillLv() {
		
		if(!IsTeamSkillEnabled()){
			return 0;
		}
		
		int d = m_myDriveNo % 1000 / 100;
		int m = m_myMechanicNo % 1000 / 100;
		int e = m_myEngineerNo % 1000 / 100;
		int ma = m_myManagerNo % 1000 / 100;
		
		int minimalCrewGrade = Mathf.Min(Mathf.Min(Mathf.Min(d, m), e), ma);
		
		return minimalCrewGrade;
	}
	
	public void ChangeMyCrewTeam(CrewJob chageCrewJob, short changedCrewNo, System.Action<int> OnComplete) {

		// The cache changes before the request is sent and is not restored here if the server
		// refuses. setMyCrewNo reloads it from DataManager.
		switch(chageCrewJob) {
		case CrewJob.DRIVER:
			m_myDriveNo = changedCrewNo;
			break;
		case CrewJob.MECHANIC:
			m_myMechanicNo = changedCrewNo;
			break;
		case CrewJob.ENGINEER:
			m_myEngineerNo = changedCrewNo;
			break;
		case CrewJob.MANAGER:
			m_myManagerNo = changedCrewNo;
			break;
		default:
			break;
		}

		// The server receives all four slots, always in driver, mechanic, engineer, manager order.
		int[] crewArray = new int[4]{m_myDriveNo, m_myMechanicNo, m_myEngineerNo, m_myManagerNo};

        dataMan.RequestPlayerCrewSetClientToServer(crewArray, OnComplete);
	}
	
	
	
	public int GetScoutCost(short type)
	{
		game_scout_info scoutInfo = new game_scout_info();
		// Both this method and GetScoutBonus return 0 when the type has no scout table entry, and
		// callers cannot tell that apart from a real value of 0.
		if(dataMan.gameScoutTableInfo.GetScoutTable(type, ref scoutInfo))
		{
			return scoutInfo.GetPropTable((short)game_scout_info.PropName.COST);
		}
		
		return 0;
	}
	
	public int GetScoutBonus(short type)
	{
		game_scout_info scoutInfo = new game_scout_info();
		if(dataMan.gameScoutTableInfo.GetScoutTable(type, ref scoutInfo))
		{
			return scoutInfo.GetPropTable((short)game_scout_info.PropName.COIN_BONUS);
		}
		return 0;
	}
	
	
	public bool isValidCrewNo(short crewNo)
	{
		// Decodes a five-digit number 1JGCC: a leading 1, job J from 1 to 4 and grade G from 1 to
		// 5. 12305 passes and 11050 fails on grade 0. The bounds also reject 11100 and anything
		// from 14600 up.
		int job = crewNo / 10000;
		
		int type = (crewNo % 10000) / 1000;
		
		int num = (crewNo % 1000) / 100;
		
		if(crewNo <= 11100 || crewNo >= 14600 || job != 1 || type <= 0 || type > 4 || num <= 0 || num > 5)
		{
			return false;
		}
		
		return true;
	}
	
	
	public void RequestCrewSell(int sellCoin, int CrewNo, System.Action<int> OnComplete)
	{
		NetSender<gc_ls_player_crew_sell_req, gc_ls_player_crew_sell_ans> sender = new NetSender<gc_ls_player_crew_sell_req, gc_ls_player_crew_sell_ans>();
		
		// The request carries the client's current money info, and RANDOM_RESEED_FLAG is set after
		// the request info is attached.
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info request = new player_request_info();
		request.SetPropTable((short)player_request_info.PropName.SELL_COIN_VALUE, sellCoin);
		request.SetPropTable((short)player_request_info.PropName.SELL_CREW_NO, CrewNo);
		sender.GetReq().SetRequestInfo(request);
		sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info.PropName.RANDOM_RESEED_FLAG, 1);
		
		sender.Send((answer)=>{
			gc_ls_player_crew_sell_ans ans = answer;
			int result = ans.GetResult();
			
			// On result 1, the answer's money, crew table and crew set replace DataManager's
			// copies, and setMyCrewNo reloads the slot cache from the new set. Any other result
			// leaves the local data untouched.
			if(result == 1)
			{
				player_money_info money = new player_money_info(ans.GetMoneyInfo());
				dataMan.UpdatePlayerMoneyInfo(money.GetPropTable());
				
				player_crew_table_info crewInfo = new player_crew_table_info(ans.GetCrewTableInfo());
				
				dataMan.ChangePlayerCrewTable(crewInfo);
				
				player_crew_set_info crewSetInfo = new player_crew_set_info(ans.GetCrewSetInfo());

				dataMan.ChangePlayerCrewSetInfo(crewSetInfo);
				setMyCrewNo();
			}
			

			// OnComplete receives the raw result for success and failure alike.
			OnComplete(result);
			});
	}
	
	
	public void RequestScoutGacha(System.Action<int> OnComplete)
	{
		NetSender<gc_ls_player_scout_run_req, gc_ls_player_scout_run_ans> sender = new NetSender<gc_ls_player_scout_run_req, gc_ls_player_scout_run_ans>();
		
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info request = new player_request_info();
		
		game_scout_info scoutInfo = new game_scout_info();
		// An unknown selectedGachaType makes the method return before anything is sent, and
		// OnComplete is then never called.
		if(!dataMan.gameScoutTableInfo.GetScoutTable(selectedGachaType, ref scoutInfo)) {
			return;
		}

		request.SetPropTable((short)player_request_info.PropName.SCOUT_CODE, scoutInfo.GetPropTable((short)game_scout_info.PropName.SCOUT_CODE));
		request.SetPropTable((short)player_request_info.PropName.NEW_CREW_COUNT, scoutInfo.GetPropTable((short)game_scout_info.PropName.NEW_CREW_COUNT));
		request.SetPropTable((short)player_request_info.PropName.COST, scoutInfo.GetPropTable((short)game_scout_info.PropName.COST));
		request.SetPropTable((short)player_request_info.PropName.RAND_SEED_1, scoutInfo.GetPropTable((short)game_scout_info.PropName.RAND_SEED_1));
		request.SetPropTable((short)player_request_info.PropName.RAND_SEED_2, scoutInfo.GetPropTable((short)game_scout_info.PropName.RAND_SEED_2));
		request.SetPropTable((short)player_request_info.PropName.COIN_BONUS, scoutInfo.GetPropTable((short)game_scout_info.PropName.COIN_BONUS));
		
		
		sender.GetReq().SetRequestInfo(request);
		
		sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info.PropName.RANDOM_RESEED_FLAG, 1);
		
		sender.Send((answer)=>{
			gc_ls_player_scout_run_ans ans = answer;
			
			
			int result = ans.GetResult();
			
			if(result == 1) {
                int achieveNo = ans.GetAnswerInfo().GetPropTable((short)player_answer_info.PropName.ACHIEVE);

                if (achieveNo > 0) {
                    GoogleAchieveManager.SendAchievement(achieveNo);
                }
								
								player_crew_table_info myCrewInfo		= new player_crew_table_info(ans.GetCrewTableInfo());
								player_crew_table_info absorbedInfo	= new player_crew_table_info(ans.GetAbsorbCrewTableInfo());
								
								player_crew_set_info crewSetInfo		= new player_crew_set_info( ans.GetCrewSetInfo());
								
								player_money_info money				= new player_money_info(ans.GetMoneyInfo());

				// Copies of the answer's two crew tables: absorbedCrew from the absorb table and
				// consumerCrew from the player's crew table.
				absorbedCrew = null;
				consumerCrew = null;
				absorbedCrew = new player_crew_table_info(absorbedInfo);
				consumerCrew = new player_crew_table_info(myCrewInfo);
				
				int oldMoney = dataMan.playerCoin;
				int newMoney = money.GetPropTable((short)player_money_info.PropName.COIN_VALUE);
				
				// The coin change beyond the scout's coin bonus, read before UpdatePlayerMoneyInfo
				// below: old 1000, new 1700 and bonus 500 give 200.
				int diff = newMoney - oldMoney - scoutInfo.GetPropTable((short)game_scout_info.PropName.COIN_BONUS);
				
				maxLevelCoinValue = diff;
								
								dataMan.UpdatePlayerMoneyInfo(money.GetPropTable());

								dataMan.UpdatePlayerCrewTable(myCrewInfo);

								// Each loop keeps the last key it visits, which is the crew number
								// when the table has one entry. An empty table leaves the field
								// holding its value from an earlier scout.
								foreach(KeyValuePair<short, player_crew_info> info in absorbedCrew.GetCrewTable()) {
										absorbedCrewNo = info.Key;
								}
								foreach(KeyValuePair<short, player_crew_info> info in consumerCrew.GetCrewTable()) {
										consumerCrewNo = info.Key;
								}
								
								// The stale number is zeroed only when exactly one table is empty.
								// When both are empty, both fields keep their earlier values for
								// the selection below.
								if(consumerCrew.GetCrewTable().Count == 0 && absorbedCrew.GetCrewTable().Count != 0){
									consumerCrewNo = 0;
								}
								else if(consumerCrew.GetCrewTable().Count != 0 && absorbedCrew.GetCrewTable().Count == 0){
									absorbedCrewNo = 0;
								}
								else if(consumerCrew.GetCrewTable().Count == 0 && absorbedCrew.GetCrewTable().Count == 0){
									// should not go through this
								}
								
								// case 1:
								if(consumerCrewNo == 0)
								{
										// An empty consumer side makes the absorbed table the
										// scouted crew, and an empty absorbed side picks the
										// consumer table.
										gachaCrew = absorbedCrew;
								}
								// case 2:
								else if(absorbedCrewNo == 0)
								{
										gachaCrew = consumerCrew;
								}
								// case 3:
								else if(absorbedCrewNo == consumerCrewNo)
								{
										// When both sides hold the same crew number, the one with
										// the lower LAST_SALE_VALUE is picked, and ties go to
										// absorbedCrew. Consumer 300 against absorbed 500 picks
										// consumerCrew.
										int oldCoin = consumerCrew.GetCrewTable()[consumerCrewNo].GetPropTable((short)player_crew_info.PropName.LAST_SALE_VALUE);
										
										int newCoin = absorbedCrew.GetCrewTable()[absorbedCrewNo].GetPropTable((short)player_crew_info.PropName.LAST_SALE_VALUE);
										
										if(oldCoin < newCoin)
										{
												gachaCrew = consumerCrew;
										}
										else
										{
												gachaCrew = absorbedCrew;
										}
										
								}
								// case 4:
								else if(removedCrewInfo.GetCrewTable().ContainsKey(absorbedCrewNo))
								{
										gachaCrew = consumerCrew;
								}
								// case 5:
								else
								{
										gachaCrew = absorbedCrew;
								}
								
								//팀 정보 확인
								player_crew_set_info setInfo = new player_crew_set_info();
								
								// Builds the new team from the answer's crew set, keeping the
								// cached slot wherever the answer gives 0. The result is then
								// stored and the cache is reloaded from it.
								int tempDriveNo = crewSetInfo.GetPropTable((short)player_crew_set_info.PropName.DRIVER_NO);
				int tempMechanicNo = crewSetInfo.GetPropTable((short)player_crew_set_info.PropName.MECHANIC_NO);
				int tempEngineerNo = crewSetInfo.GetPropTable((short)player_crew_set_info.PropName.ENGINEER_NO);
				int tempManagerNo = crewSetInfo.GetPropTable((short)player_crew_set_info.PropName.MANAGER_NO);
				
				if(tempDriveNo != 0) {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.DRIVER_NO, tempDriveNo);
				}
				else {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.DRIVER_NO, m_myDriveNo);
				}
				
				if(tempMechanicNo != 0) {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.MECHANIC_NO, tempMechanicNo);
				}
				else {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.MECHANIC_NO, m_myMechanicNo);
				}
				
				if(tempEngineerNo != 0) {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.ENGINEER_NO, tempEngineerNo);
				}
				else {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.ENGINEER_NO, m_myEngineerNo);
				}
				
				if(tempManagerNo != 0) {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.MANAGER_NO, tempManagerNo);
				}
				else {
					setInfo.SetPropTable((short)player_crew_set_info.PropName.MANAGER_NO, m_myManagerNo);
				}
				
				dataMan.ChangePlayerCrewSetInfo(setInfo);
				setMyCrewNo();
			}
			

			// Called once the answer arrives, whatever the result.
			OnComplete(result);
			});
	}
}
