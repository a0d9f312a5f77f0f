/*
 * RankData is a lazily created singleton that keeps per-device client state in memory and mirrors
 * each part of it to its own JSON file under Application.persistentDataPath. That state covers
 * previous league, cup and race ranks and points, "new" badge markers, tooltip and popup flags,
 * network error counts, clan and crew records, and practice ghost data. The constructor loads each
 * file through GameDataFormatter.DeSerialize and puts an empty default object in place of any file
 * that is missing or unreadable, so the accessors can use the fields without null checks. Practice
 * data is the exception: it is loaded only by LoadPracticeData. Most flag and badge setters save
 * their file as soon as they change it. The rank methods compare incoming values with the stored
 * ones, return the earlier values through out parameters and store the new ones for the next call,
 * but they change memory only and rely on a separate Serialize... call.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using tellalix.protocol;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ICSharpCode.SharpZipLib.Zip;
using Common;

/// <summary>
/// All state lives in instance fields of the one object returned by instance, so callers go through
/// RankData.instance rather than constructing their own.
/// </summary>
public class RankData
{
	//출력할 리그 순위표	
	private LeagueRankData leagueRankData;

	//메인메뉴에서 출력할 순위표
	private LeagueRankData leagueRankDataForMain;

	//보상시 출력할 리그 순위표	
	private AmateurLeagueRankData amateurLeagueRankData;

	//메인메뉴에서 출력할 순위표	
	private AmateurLeagueRankData amateurLeagueRankDataForMain;
	
	//출력할 컵 순위표
	private CupClassRank cupClassRank;

	//메인 트랙에서 출력할 컵 순위표
	private CupClassRank cupClassRankInTrack;
	
	//출력할 컵 순위표
	private CupClassRank expertCupClassRank;
	
	//메인 트랙에서 출력할 컵 순위표
	private CupClassRank expertCupClassRankInTrack;
	
	//출력할 리그 레이스 순위표 데이터
	private LeagueRaceRankData leagueRaceRankData;

	// 보상시 사용될 리그 순위표 데이터
	private AmateurLeagueRaceRankData amateurLeagueRaceRankData;
	
	/// <summary>
	/// Each DeSerialize... call assigns its field directly and leaves it null when the file is
	/// absent or fails to parse; the null check after it replaces that with an empty default.
	/// Practice data is not loaded here.
	/// </summary>
	public RankData()
	{
		DeSerializeLeagueRank();
		if(leagueRankData == null)
		{
			leagueRankData = new LeagueRankData();
		}

		DeSerializeLeagueRaceRank();
		if(leagueRaceRankData == null)
		{
			leagueRaceRankData = new LeagueRaceRankData();
		}

		DeSerializeAmateurLeagueRank();
		if (amateurLeagueRankData == null)
		{
			amateurLeagueRankData = new AmateurLeagueRankData();
		}

		DeSerializeAmateurLeagueRaceRank();
		if (amateurLeagueRaceRankData == null)
		{
			amateurLeagueRaceRankData = new AmateurLeagueRaceRankData();
		}

		DeSerializeLeagueRankForMain();
		if(leagueRankDataForMain == null)
		{
			leagueRankDataForMain = new LeagueRankData();
		}

		DeSerializeAmateurLeagueRankForMain();
		if (amateurLeagueRankDataForMain == null)
		{
			amateurLeagueRankDataForMain = new AmateurLeagueRankData();
		}
		
		// This call fills two fields from two separate files, so each of them gets its own
		// fallback below.
		DeSerializeCupClassRank();
		if(cupClassRank == null)
		{
			cupClassRank = new CupClassRank();
		}
		if(cupClassRankInTrack == null)
		{
			cupClassRankInTrack = new CupClassRank();
		}
		
		// This call also fills two fields from two files, and each one is checked on its own.
		DeSerializeExpertCupClassRank();
		if(expertCupClassRank == null)
		{
			expertCupClassRank = new CupClassRank();
		}
		if(expertCupClassRankInTrack == null)
		{
			expertCupClassRankInTrack = new CupClassRank();
		}
		
		DeSerializeClanData();
		if(clanData == null)
		{
			clanData = new ClanData();
		}

		DeSerializeCrewData();
		if(crewData == null)
		{
			crewData = new CrewData();
		}

		DeSerializeMainMenuButtonNewData();
		if (mainMenuButtonNewData == null)
		{
			mainMenuButtonNewData = new MainMenuButtonNewData();
		}

		DeSerializeToolTipData();
		if (toolTipData == null)
		{
			toolTipData = new ToolTipShow();
		}

		DeSerializeLeagueClassShowData();
		if(leagueClassShow == null)
		{
			leagueClassShow = new LeagueClassShow();
		}

		DeSerializeMissionIsNewTrackData();
		if(missionIsNewTrack == null)
		{
			missionIsNewTrack = new MissionIsNewTrack();
		}
		
		DeSerializeClientNetworkErrorData();
		if(clientNetworkError == null)
		{
			clientNetworkError = new ClientNetworkError();
		}

		DeSerializeIsEvaluatedData();
		if(isEvaluated == null)
		{
			isEvaluated = new IsEvaluated();
		}

		DeSerializeMainLeagueRewardIconData();
		if(mainLeagueRewardIcon == null)
		{
			mainLeagueRewardIcon = new MainLeagueRewardIcon();
		}

		DeSerializeIsCupT1ClosedPopupShownData();
		if(isCupT1ClosedPopupShown == null)
		{
			isCupT1ClosedPopupShown = new IsCupT1ClosedPopupShown();
		}

		DeSerializeCupPointOldData();
		if(cupPointOldData == null)
		{
			cupPointOldData = new CupPointOldData();
		}
	}

	/// <summary>
	/// Every file in this class is placed directly in this folder as m_path + "/" + fileName. The
	/// value is read once, when the class is first initialised.
	/// </summary>
	static string m_path = Application.persistentDataPath;
	/// <summary>
	/// Each name below is a file directly under m_path, and DeleteAllFiles must list a name to
	/// clear that file. Renaming one leaves files saved under the old name unread.
	/// </summary>
	static string leagueRaceRankFileName = "LeagueRaceRank.se";
	static string amateurLeagueRaceRankFileName = "AmateurLeagueRaceRank.se";

	static string leagueRankFileName = "LeagueRank.se";
	static string amateurLeagueRankFileName = "AmateurLeagueRank.se";

	static string amateurLeagueRankForMainFileName = "AmateurLeagueRankForMain.se";
	static string leagueRankForMainFileName = "LeagueRankForMain.se";

	static string cupClassRankfileName = "CupClassRank.se";
	static string cupClassRankInTrackfileName = "CupClassRankIntrack.se";
	static string expertCupClassRankfileName = "ExpertCupClassRank.se";
	static string expertCupClassRankInTrackfileName = "ExpertCupClassRankIntrack.se";

	static string clanDataFileName = "ClanData.se";
	static string crewDataFileName = "CrewData.se";
	static string toolTipShowFileName = "toolTipShow.se";
	static string mainMenuButtonNewDataFileName = "MainMenuButtonNewData.se";

	static string leagueClassShowFileName = "LeagueClassShow.se";

	/// <summary>
	/// This name is used as written; the stored file is found only by this exact string.
	/// </summary>
	static string missionIsNewTrackFileName = "missionIsNewTack.se";

	static string clientErrorCountFileName = "ClientErrorCount.se";

	static string isEvaluatedFileName = "IsEvaluated.se";

	static string mainLeagueRewardIconFileName = "MainLeagueRewardIcon.se";

	static string isCupT1ClosedPopupShownFileName = "IsCupT1ClosedPopupShownFileName.se";

	static string cupPointOldDataFileName = "CupPointOldData.se";

	/// <summary>
	/// This file holds only the practice index. The per-key .ghost files written by
	/// SavePracticeData are not in this list, so DeleteAllFiles leaves them in place.
	/// </summary>
	static string practiceDataFileName = "practiceData.se";

	/// <summary>
	/// This is the backing field of the lazy singleton. InitLocalClasses resets it so that the next
	/// instance access rebuilds the object and reloads the files.
	/// </summary>
	private static RankData m_instance = null;
	
	/// <summary>
	/// Removes the files only; the in-memory object keeps its data and writes it back on its next
	/// Serialize call. Calling InitLocalClasses as well makes the next instance start from
	/// defaults.
	/// </summary>
	public static void DeleteAllFiles()
	{
		Deletefile(RankData.leagueRaceRankFileName);
		Deletefile(RankData.leagueRankFileName);
		Deletefile(amateurLeagueRankFileName);
		Deletefile(amateurLeagueRaceRankFileName);

		Deletefile(RankData.leagueRankForMainFileName);
		Deletefile(amateurLeagueRankForMainFileName);

		
		Deletefile(RankData.cupClassRankfileName);
		Deletefile(RankData.cupClassRankInTrackfileName);
		Deletefile(RankData.expertCupClassRankfileName);
		Deletefile(RankData.expertCupClassRankInTrackfileName);
		Deletefile(RankData.clanDataFileName);
		Deletefile(RankData.crewDataFileName);
		Deletefile(RankData.toolTipShowFileName);
		Deletefile(RankData.mainMenuButtonNewDataFileName);
		Deletefile(RankData.leagueClassShowFileName);
		
		Deletefile(RankData.missionIsNewTrackFileName);
		
		Deletefile(RankData.clientErrorCountFileName);

		Deletefile(RankData.isEvaluatedFileName);

		Deletefile(RankData.isCupT1ClosedPopupShownFileName);

		Deletefile(RankData.mainLeagueRewardIconFileName);

		Deletefile(RankData.practiceDataFileName);

		Deletefile(RankData.cupPointOldDataFileName);
		
	}

	/// <summary>
	/// Sets every data field and the singleton reference to null. The next RankData.instance access
	/// then runs the constructor again and re-reads the disk. A caller still holding the old object
	/// sees null fields.
	/// </summary>
	public void InitLocalClasses()
	{
		leagueRankData = null;
		leagueRankDataForMain = null;
		amateurLeagueRankData = null;
		amateurLeagueRankDataForMain = null;
		cupClassRank = null;		
		cupClassRankInTrack = null;		
		expertCupClassRank = null;		
		expertCupClassRankInTrack = null;	
		leagueRaceRankData = null;		
		amateurLeagueRaceRankData = null;
		clanData = null;			
		crewData = null;		
		mainMenuButtonNewData = null;	
		toolTipData = null;			
		leagueClassShow = null;		
		missionIsNewTrack = null;	
		clientNetworkError = null;
		isEvaluated = null;
		mainLeagueRewardIcon = null;
		isCupT1ClosedPopupShown = null;
		cupPointOldData = null;
		practiceData = null;

		// Clearing this reference is what makes the instance getter create a new object on its
		// next use.
		m_instance = null;
	}
	/// <summary>
	/// Builds the object on first use. Because the constructor reads every section file, the first
	/// access does all the disk reads at once.
	/// </summary>
	public static RankData instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new RankData();
			}
			
			return m_instance;
		}
	}
	
	/// <summary>
	/// File.Delete does nothing when the file does not exist, and every other exception is
	/// swallowed here. Deleting a file that is already gone therefore has no effect, and a failed
	/// delete is silent.
	/// </summary>
	private static void Deletefile(string fileName)
	{
		string path = m_path + "/" + fileName;
		
		try
		{
			System.IO.File.Delete(path);	
		}
		catch(Exception)
		{
		}	
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// ToolTipShow
	//
	public class ToolTipShow
	{
		/// <summary>
		/// These values are stored in tipHash and saved by Json.NET, which by default writes enums
		/// as their integer values. Reordering or inserting members would change the meaning of
		/// files that are already saved.
		/// </summary>
		public enum TIP
		{
			CHARGE_GAS = 0 ,
			LEAGUE,
			CLAN_CREATE ,
			CLAN ,
			CLAN_MISSION ,
			CHALLENGE ,
		}

		/// <summary>
		/// Lookups are a linear Contains. SetToolTipShow adds without checking, so a tip that is
		/// set twice appears twice.
		/// </summary>
		public List<TIP> tipHash = new List<TIP>();
	}
	ToolTipShow		 toolTipData;	// 툴팁 표시 기록

	/// <summary>
	/// Returns true once SetToolTipShow has been called for this tip, including in earlier
	/// sessions, because the list is saved to disk.
	/// </summary>
	public bool IsToolTipShow(ToolTipShow.TIP tip)
	{
		return toolTipData.tipHash.Contains (tip);
	}
	/// <summary>
	/// Appends the tip and then rewrites the whole tooltip file.
	/// </summary>
	public void SetToolTipShow(ToolTipShow.TIP tip)
	{
		toolTipData.tipHash.Add (tip);
		SerializeToolTipData ();
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Network Error Data
	//
	[Serializable]
	public class ClientNetworkError
	{
		/// <summary>
		/// The outer key is the error code as a decimal string. The inner key is the address text
		/// chosen by CountNetworkError, and the value is how many times that pair has occurred.
		/// </summary>
		public Dictionary<string, Dictionary<string, int>> dicError = new Dictionary<string, Dictionary<string, int>>();
	}
	private ClientNetworkError clientNetworkError;
	
	public ClientNetworkError NetworkError
	{
        get { return clientNetworkError; }
    }

	/// <summary>
	/// Deletes the saved file first and then empties memory. Nothing is written again until the
	/// next CountNetworkError.
	/// </summary>
	public void ClearNetworkError()
	{
		Deletefile(RankData.clientErrorCountFileName);
		clientNetworkError.dicError.Clear ();
		clientNetworkError.dicError = new Dictionary<string, Dictionary<string, int>>();
	}

	//-------------------------------------------------
	public void CountNetworkError(short errorCode, string url = "", string errorStr = "")
	{
		// Picks the bucket for the error. The HTTP send and receive codes use the auth address,
		// the connection and send codes use the lobby address, and the two FIR codes use url
		// joined to errorStr. All other codes share the empty-string bucket.
		string domainIp = string.Empty;
		switch (errorCode) 
		{
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_HTTP_SEND_FAIL:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_HTTP_RECV_TIME_OVER:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_HTTP_RECV_ERR:
			domainIp = AuthConnector.instance.AuthIP;
			break;
			
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_CONN_FAIL:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_CONN_TIMEOVER:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_CONN_DISCONNECT:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_CUR_STT_CANT_SEND:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_SEND_FAIL:
			domainIp = AuthConnector.instance.lobbyIp;
			break;
			
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_HTTP_FIR_SEND_FAIL:
		case (short)tellalix.protocol.ERROR_CODE.ECKCLNW_HTTP_FIR_RECV_FAIL:
			domainIp = url + ", " + errorStr;
			break;

		default:
			domainIp = string.Empty;
			break;
		}

		// A null dictionary key throws ArgumentNullException, so a null address from AuthConnector
		// is mapped to the empty bucket.
		if (domainIp == null)
			domainIp = string.Empty;

		Dictionary<string, int> dicoccurIp;

		// Example: the first error for a code creates that code's inner table holding {address:
		// 1}. A repeat with the same address raises that count to 2, and a different address adds
		// its own entry with 1.
		if(clientNetworkError.dicError.TryGetValue(errorCode.ToString (), out dicoccurIp))
		{
			int occurCount = 0;
			// When the address is missing, TryGetValue sets occurCount to 0, so the pre-increment
			// in the else branch stores 1.
			if(dicoccurIp.TryGetValue (domainIp, out occurCount))
			{
				dicoccurIp[domainIp] = ++occurCount;
			}
			else
			{
				dicoccurIp.Add (domainIp, ++occurCount);
			}
		}
		else
		{
			dicoccurIp = new Dictionary<string, int> ();
			dicoccurIp.Add (domainIp, 1);
			clientNetworkError.dicError.Add (errorCode.ToString (), dicoccurIp);
		}

		// Every counted error rewrites the whole error file.
		SerializeClientNetworkErrorData ();

	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// MainMenu - new
	//
	[Serializable]
	public class MainMenuButtonNewData
	{
		public int recentLeagueNo = 0;			// 최근 열려있는 리그 번호(New 아이콘)
		public int recentClanMissionNo = 0;		// 최근 열려 있는 클랜 미션(New 아이콘)
		/// <summary>
		/// Values are written from int.ToString in SetRecentCupNo and read back with int.Parse in
		/// IsCupButtonNew.
		/// </summary>
		public Dictionary<string, string> recentCupNoTable = new Dictionary<string, string>();// <cupClassNo, cupNumber> 이시간에 열려있는 컵 번호(New 아이콘)
	}
	private MainMenuButtonNewData		mainMenuButtonNewData;	// 리그, 컵대회 등등 NEW 아이콘 표시여부 감시 기록

	/// <summary>
	/// Overwrites the value unconditionally, even with a lower number, and saves it at once.
	/// </summary>
	public void SetRecentLeagueNo(int no)
	{
		mainMenuButtonNewData.recentLeagueNo = no;
		SerializeMainMenuButtonNewData();
	}
	/// <summary>
	/// Example: with 3 stored, no = 4 gives true and no = 3 gives false. With the default of 0, any
	/// positive league number counts as new until it is recorded.
	/// </summary>
	public bool IsLeagueButtonNew(int no)
	{
		if(mainMenuButtonNewData.recentLeagueNo < no)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same overwrite-and-save pattern as SetRecentLeagueNo, applied to the clan mission number.
	/// </summary>
	public void SetRecentClanMissionNo(int no)
	{
		mainMenuButtonNewData.recentClanMissionNo = no;
		SerializeMainMenuButtonNewData();
	}
	/// <summary>
	/// Example: with 2 stored, a mission number of 3 gives true. Numbers equal to or below the
	/// stored one give false.
	/// </summary>
	public bool IsClanMissionButtonNew(int no)
	{
		if(mainMenuButtonNewData.recentClanMissionNo < no)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// The Remove followed by Add replaces the value for an existing class and has the same effect
	/// as assigning through the indexer.
	/// </summary>
	public void SetRecentCupNo(int classNo, int cupNo)
	{
		if(mainMenuButtonNewData.recentCupNoTable.ContainsKey(classNo.ToString()))
		{
			mainMenuButtonNewData.recentCupNoTable.Remove(classNo.ToString());
			mainMenuButtonNewData.recentCupNoTable.Add(classNo.ToString(), cupNo.ToString());
		}
		else
		{
			mainMenuButtonNewData.recentCupNoTable.Add(classNo.ToString(), cupNo.ToString());		
		}

		SerializeMainMenuButtonNewData();
	}
	/// <summary>
	/// A class that has no recorded cup counts as new. Example: with "12" stored for the class,
	/// cupNo 13 gives true and 12 gives false.
	/// </summary>
	public bool IsCupButtonNew(int classNo, int cupNo)
	{
		string lastCupNo = string.Empty;
		if(mainMenuButtonNewData.recentCupNoTable.TryGetValue(classNo.ToString(), out lastCupNo) == false)
		{
			return true;
		}

		if(int.Parse(lastCupNo) < cupNo)
		{
			return true;
		}
		
		return false;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// CrewData
	//
	[Serializable]
	public class CrewData
	{
		/// <summary>
		/// Holds the keys of the crew dictionaries passed to the setters below, in the order they
		/// were added.
		/// </summary>
		public List<short> playerCrewList = new List<short>();
	}
	private CrewData crewData;
	
	//---------------------------------
	public void SetOldPlayerALLCrewInfo(Dictionary<short, player_crew_info> dic)
	{
		crewData.playerCrewList.Clear();

		Dictionary<short, player_crew_info> swap = new Dictionary<short, player_crew_info>(dic);
		foreach(KeyValuePair<short, player_crew_info> kv in swap)
		{
			crewData.playerCrewList.Add(kv.Key);
		}
		SerializeCrewData();
	}
	//---------------------------------
	public void SetOldPlayerCrewInfo(Dictionary<short, player_crew_info> dic)
	{
		foreach(KeyValuePair<short, player_crew_info> kv in dic)
		{
			crewData.playerCrewList.Add(kv.Key);
		}
		SerializeCrewData();
	}
	//---------------------------------
	public List<short> GetOldPlayerCrewList()
	{
		return crewData.playerCrewList;
	}


	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Clan Data
	//
	[Serializable]
	public class ClanData
	{
		public int clanMatchSeason;
		public int clanMemberLastVisitedTime;
	}
	private ClanData clanData;

	//--------------------------------
	public void ResetClanData()
	{
		clanData.clanMatchSeason = 0;
		clanData.clanMemberLastVisitedTime = 0;
		SerializeClanData ();
	}
	//--------------------------------
	public int LastestClanMatchSeason
	{
		get{
			return clanData.clanMatchSeason;
		}
	}
	//--------------------------------
	public int ClanMemberLastVisitedTime
	{
		get{
			return clanData.clanMemberLastVisitedTime;
		}
		// Each assignment saves the clan file immediately.
		set{
			clanData.clanMemberLastVisitedTime = value;
			SerializeClanData();
		}
	}
	//--------------------------------
	public bool IsClanResultShow(int matchSeason) // 리스트에서 클랜 리절트 버튼에 N아이콘
	{
		if(clanData.clanMatchSeason < matchSeason)
		{
			clanData.clanMatchSeason = matchSeason;
			SerializeClanData();
			return false;
		}
		else if(clanData.clanMatchSeason == matchSeason)
		{
			return true;
		}
		else
		{
			return true;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Cup Rank Data
	//
	[Serializable]
	public class CupClassRank
	{
		/// <summary>
		/// Holds one player's cup entry: the cup it belongs to, the rank from the latest call, the
		/// rank before that, and the latest race time.
		/// </summary>
		[Serializable]
		public class RankValue
		{
			public int cupNo;
			public int currentRank;
			public int lastRank;
			public int lastRaceTime;
		}

		/// <summary>
		/// The outer key is classNo as a string and the inner key is playerId as a string.
		/// </summary>
		public Dictionary< string, Dictionary<string, RankValue>> classTable = new Dictionary< string, Dictionary<string, RankValue>>();
	}
	
	/// <summary>
	/// Negative cupNo or classNo echoes the inputs and stores nothing. Example: the first call for
	/// cup 3 with rank 5 and time 100 stores {3, 5, 5, 100} and returns 5 and 100. Next, rank 2 and
	/// time 90 in the same cup return 5 and 100 and store current 2, last 5, time 90. Then cup 4
	/// with rank 7 returns 7 and that call's time and resets the entry. Changes stay in memory
	/// until SerializeCupClassRank.
	/// </summary>
	public void CupClassRankData(int cupNo, int classNo, long playerId, int currentRank, int currentRaceTime, out int lastRank, out int lastRaceTime)
	{
		if(cupNo >= 0 && classNo >= 0)
		{
			Dictionary< string, CupClassRank.RankValue> cupRankTable = null;
			CupClassRank.RankValue rankValue = null;
			
			if(cupClassRank.classTable.TryGetValue(classNo.ToString(), out cupRankTable))
			{
				// 컵번호가 바뀌면 현재 순위를 지난 순위에 넣어줌
				if(cupRankTable.TryGetValue(playerId.ToString(), out rankValue))
				{
					// A different cup number means the stored ranks belong to an earlier cup, so
					// the current values are reported as the previous ones and become the new
					// baseline.
					if(cupNo != rankValue.cupNo)
					{
						lastRank = currentRank;
						lastRaceTime = currentRaceTime;
						
						rankValue.cupNo = cupNo;
						rankValue.currentRank = currentRank;
						rankValue.lastRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						// The Remove and Add put the same already-updated object back under the
						// same key, so the table ends up unchanged apart from the in-place edits.
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
					else
					{
						// Within the same cup, the rank saved by the previous call is reported as
						// the previous rank, and lastRaceTime reports the time that call stored.
						lastRank = rankValue.currentRank;
						lastRaceTime = rankValue.lastRaceTime;
						
						rankValue.lastRank = rankValue.currentRank;
						rankValue.currentRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
				}
				else
				{
					rankValue = new CupClassRank.RankValue();
					
					rankValue.cupNo = cupNo;
					rankValue.currentRank = currentRank;
					rankValue.lastRank = currentRank;
					rankValue.lastRaceTime = currentRaceTime;
					
					cupRankTable.Add(playerId.ToString(), rankValue);
					
					lastRank = currentRank;
					lastRaceTime = currentRaceTime;
				}
			}
			else
			{
				// This is the first entry for this class, so a new inner table is created holding
				// only this player.
				rankValue = new CupClassRank.RankValue();
				rankValue.cupNo = cupNo;
				rankValue.currentRank = currentRank;
				rankValue.lastRank = currentRank;
				rankValue.lastRaceTime = currentRaceTime;

				cupRankTable = new Dictionary<string, CupClassRank.RankValue>();
				cupRankTable.Add(playerId.ToString(), rankValue);
				cupClassRank.classTable.Add (classNo.ToString(), cupRankTable);

				lastRank = currentRank;
				lastRaceTime = currentRaceTime;
			}
		}
		else
		{
			lastRank = currentRank;
			lastRaceTime = currentRaceTime;
		}
	}

	//-----------------------------
	public void CupClassRankDataInTrack(int cupNo, int classNo, long playerId, int currentRank, int currentRaceTime, out int lastRank, out int lastRaceTime)
	{
		if(cupNo >= 0 && classNo >= 0)
		{
			Dictionary< string, CupClassRank.RankValue> cupRankTable = null;
			CupClassRank.RankValue rankValue = null;
			
			if(cupClassRankInTrack.classTable.TryGetValue(classNo.ToString(), out cupRankTable))
			{
				// 컵번호가 바뀌면 현재 순위를 지난 순위에 넣어줌
				if(cupRankTable.TryGetValue(playerId.ToString(), out rankValue))
				{
					if(cupNo != rankValue.cupNo)
					{
						lastRank = currentRank;
						lastRaceTime = currentRaceTime;
						
						rankValue.cupNo = cupNo;
						rankValue.currentRank = currentRank;
						rankValue.lastRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
					else
					{
						lastRank = rankValue.currentRank;
						lastRaceTime = rankValue.lastRaceTime;
						
						rankValue.lastRank = rankValue.currentRank;
						rankValue.currentRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
				}
				else
				{
					rankValue = new CupClassRank.RankValue();
					
					rankValue.cupNo = cupNo;
					rankValue.currentRank = currentRank;
					rankValue.lastRank = currentRank;
					rankValue.lastRaceTime = currentRaceTime;
					
					cupRankTable.Add(playerId.ToString(), rankValue);
					
					lastRank = currentRank;
					lastRaceTime = currentRaceTime;
				}
			}
			else
			{
				rankValue = new CupClassRank.RankValue();
				rankValue.cupNo = cupNo;
				rankValue.currentRank = currentRank;
				rankValue.lastRank = currentRank;
				rankValue.lastRaceTime = currentRaceTime;

				cupRankTable = new Dictionary<string, CupClassRank.RankValue>();
				cupRankTable.Add(playerId.ToString(), rankValue);
				cupClassRankInTrack.classTable.Add (classNo.ToString(), cupRankTable);

				lastRank = currentRank;
				lastRaceTime = currentRaceTime;
			}
		}
		else
		{
			lastRank = currentRank;
			lastRaceTime = currentRaceTime;
		}
	}


	//-----------------------------
	public void ExpertCupClassRankData(int cupNo, int classNo, long playerId, int currentRank, int currentRaceTime, out int lastRank, out int lastRaceTime)
	{
		if(cupNo >= 0 && classNo >= 0)
		{
			Dictionary< string, CupClassRank.RankValue> cupRankTable = null;
			CupClassRank.RankValue rankValue = null;
			
			if(expertCupClassRank.classTable.TryGetValue(classNo.ToString(), out cupRankTable))
			{
				// 컵번호가 바뀌면 현재 순위를 지난 순위에 넣어줌
				if(cupRankTable.TryGetValue(playerId.ToString(), out rankValue))
				{
					if(cupNo != rankValue.cupNo)
					{
						lastRank = currentRank;
						lastRaceTime = currentRaceTime;
						
						rankValue.cupNo = cupNo;
						rankValue.currentRank = currentRank;
						rankValue.lastRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
					else
					{
						lastRank = rankValue.currentRank;
						lastRaceTime = rankValue.lastRaceTime;
						
						rankValue.lastRank = rankValue.currentRank;
						rankValue.currentRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
				}
				else
				{
					rankValue = new CupClassRank.RankValue();
					
					rankValue.cupNo = cupNo;
					rankValue.currentRank = currentRank;
					rankValue.lastRank = currentRank;
					rankValue.lastRaceTime = currentRaceTime;
					
					cupRankTable.Add(playerId.ToString(), rankValue);
					
					lastRank = currentRank;
					lastRaceTime = currentRaceTime;
				}
			}
			else
			{
				rankValue = new CupClassRank.RankValue();
				rankValue.cupNo = cupNo;
				rankValue.currentRank = currentRank;
				rankValue.lastRank = currentRank;
				rankValue.lastRaceTime = currentRaceTime;
				
				cupRankTable = new Dictionary<string, CupClassRank.RankValue>();
				cupRankTable.Add(playerId.ToString(), rankValue);
				expertCupClassRank.classTable.Add (classNo.ToString(), cupRankTable);
				
				lastRank = currentRank;
				lastRaceTime = currentRaceTime;
			}
		}
		else
		{
			lastRank = currentRank;
			lastRaceTime = currentRaceTime;
		}
	}
	//------------------------------
	public void ExpertCupClassRankDataInTrack(int cupNo, int classNo, long playerId, int currentRank, int currentRaceTime, out int lastRank, out int lastRaceTime)
	{
		if(cupNo >= 0 && classNo >= 0)
		{
			Dictionary< string, CupClassRank.RankValue> cupRankTable = null;
			CupClassRank.RankValue rankValue = null;
			
			if(expertCupClassRankInTrack.classTable.TryGetValue(classNo.ToString(), out cupRankTable))
			{
				// 컵번호가 바뀌면 현재 순위를 지난 순위에 넣어줌
				if(cupRankTable.TryGetValue(playerId.ToString(), out rankValue))
				{
					if(cupNo != rankValue.cupNo)
					{
						lastRank = currentRank;
						lastRaceTime = currentRaceTime;
						
						rankValue.cupNo = cupNo;
						rankValue.currentRank = currentRank;
						rankValue.lastRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
					else
					{
						lastRank = rankValue.currentRank;
						lastRaceTime = rankValue.lastRaceTime;
						
						rankValue.lastRank = rankValue.currentRank;
						rankValue.currentRank = currentRank;
						rankValue.lastRaceTime = currentRaceTime;
						
						cupRankTable.Remove(playerId.ToString());
						cupRankTable.Add(playerId.ToString(), rankValue);
					}
				}
				else
				{
					rankValue = new CupClassRank.RankValue();
					
					rankValue.cupNo = cupNo;
					rankValue.currentRank = currentRank;
					rankValue.lastRank = currentRank;
					rankValue.lastRaceTime = currentRaceTime;
					
					cupRankTable.Add(playerId.ToString(), rankValue);
					
					lastRank = currentRank;
					lastRaceTime = currentRaceTime;
				}
			}
			else
			{
				rankValue = new CupClassRank.RankValue();
				rankValue.cupNo = cupNo;
				rankValue.currentRank = currentRank;
				rankValue.lastRank = currentRank;
				rankValue.lastRaceTime = currentRaceTime;
				
				cupRankTable = new Dictionary<string, CupClassRank.RankValue>();
				cupRankTable.Add(playerId.ToString(), rankValue);
				expertCupClassRankInTrack.classTable.Add (classNo.ToString(), cupRankTable);
				
				lastRank = currentRank;
				lastRaceTime = currentRaceTime;
			}
		}
		else
		{
			lastRank = currentRank;
			lastRaceTime = currentRaceTime;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Amateur League Race Rank Data
	//
	[Serializable]
	public class AmateurLeagueRaceRankData
	{	
		[Serializable]
		public class AmateurLeagueRaceRankValue
		{
			public int lastRank;	// 직전 순위
			public int lastRaceTime;	// 직전 레이스 시간
			public int rankChange;	// 순위 변동 폭
		}

		/// <summary>
		/// The outer key is raceNo as a string and the inner key is playerId as a string. Unlike
		/// the league table, this type has no league or class fields, so nothing here clears it
		/// when the league changes.
		/// </summary>
		public Dictionary<string, Dictionary<string, AmateurLeagueRaceRankValue>> raceTable = new Dictionary<string, Dictionary<string, AmateurLeagueRaceRankValue>>();
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// League Race Rank Data
	//
	[Serializable]
	public class LeagueRaceRankData
	{
		[Serializable]
		public class LeagueRaceRankValue
		{
			public int lastRank;	// 직전 순위
			public int lastRaceTime;	// 직전 레이스 시간
			public int rankChange;	// 순위 변동 폭
		}
		
		/// <summary>
		/// Records the league and class that raceTable belongs to; LeagueRaceLastRank clears the
		/// table whenever either one differs.
		/// </summary>
		public int leagueNo;
		public int classNo;
		public Dictionary<string, Dictionary<string, LeagueRaceRankValue>> raceTable = new Dictionary<string, Dictionary<string, LeagueRaceRankValue>>();
	}

	/// <summary>
	/// Returns 0 when raceTime is empty according to Util.IsEmptyRaceTime. If the rank improved, or
	/// there is no previous time, it counts table entries whose key is above currentRank and that
	/// have a race time, limited to keys at or below lastRank when a previous time exists.
	/// Otherwise it returns lastRank - currentRank when lastRank is positive. Example: current 2,
	/// last 5 with all times present counts keys 3, 4 and 5, giving 3. Current 4, last 2 gives -2.
	/// </summary>
	private int GetRankChange(int currentRank, int lastRank, int raceTime, int lastRaceTime, player_league_race_rank_table_info race_rank_table)
	{
		int rankChange = 0;
		
		if(Util.IsEmptyRaceTime(raceTime) == false)
		{
			if(currentRank < lastRank || Util.IsEmptyRaceTime(lastRaceTime))
			{
				// Compares the table's keys with ranks directly, treating each key as a rank
				// position.
				foreach(KeyValuePair<short, player_league_race_rank_info> kv in race_rank_table.GetLeagueRaceRankTable()) 
				{
					if(Util.IsEmptyRaceTime(lastRaceTime) == false)
					{
						if(kv.Key > currentRank && lastRank >= kv.Key && Util.IsEmptyRaceTime(kv.Value.GetPropTable((short)PLAYER_RACE_RANK_INFO_KEY.RACE_TIME)) == false)
						{
							rankChange++;
						}
					}
					else
					{
						if(kv.Key > currentRank && Util.IsEmptyRaceTime(kv.Value.GetPropTable((short)PLAYER_RACE_RANK_INFO_KEY.RACE_TIME)) == false)
						{
							rankChange++;
						}
					}
				}
			}
			else
			{
				if(lastRank > 0)
				{
					rankChange = lastRank - currentRank;
				}
			}
		}
		
		return rankChange;
	}

	/// <summary>
	/// Returns the change stored by the last LeagueRaceLastRank call for this race and player, or 0
	/// when either one is unknown.
	/// </summary>
	public int LeagueRaceRankChange(short raceNo, long playerId)
	{
		Dictionary< string, LeagueRaceRankData.LeagueRaceRankValue> raceTable = null;
		LeagueRaceRankData.LeagueRaceRankValue rankValue = null;
		
		if(leagueRaceRankData.raceTable.TryGetValue(raceNo.ToString(), out raceTable) && raceTable.TryGetValue(playerId.ToString(), out rankValue))
		{
			return rankValue.rankChange;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Negative leagueNo or classNo echoes currentRank and stores nothing. A different league or
	/// class clears all stored races first. The method reports the player's previously stored rank
	/// and stores the current rank, race time and computed change. Everything stays in memory until
	/// SerializeLeagueRaceRank.
	/// </summary>
	public void LeagueRaceLastRank(int leagueNo, int classNo, short raceNo, long playerId, int currentRank, int raceTime, player_league_race_rank_table_info race_rank_table, out int lastRank)
	{
		if(leagueNo >= 0 && classNo >= 0)
		{
			if(leagueRaceRankData.leagueNo != leagueNo || leagueRaceRankData.classNo != classNo)
			{
				leagueRaceRankData.leagueNo = leagueNo;
				leagueRaceRankData.classNo = classNo;
				leagueRaceRankData.raceTable.Clear();
			}
			
			Dictionary< string, LeagueRaceRankData.LeagueRaceRankValue> raceTable = null;
			LeagueRaceRankData.LeagueRaceRankValue rankValue = null;
			
			// 해당 번호의 레이스 정보가 있는지 찾고 없으면 생성
			if(leagueRaceRankData.raceTable.TryGetValue(raceNo.ToString(), out raceTable))
			{
				// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
				if(raceTable.TryGetValue(playerId.ToString(), out rankValue))
				{
					// Example: with 4 stored, a currentRank of 2 outputs 4. The entry is then
					// replaced with lastRank 2, this call's race time, and GetRankChange(2, 4,
					// ...).
					lastRank = rankValue.lastRank;
					int lastRaceTime = rankValue.lastRaceTime;
					
					if(currentRank != lastRank)
					{
						raceTable.Remove(playerId.ToString());
						LeagueRaceRankData.LeagueRaceRankValue newRankvalue = new LeagueRaceRankData.LeagueRaceRankValue();
						newRankvalue.lastRank = currentRank;
						newRankvalue.lastRaceTime = raceTime;
						newRankvalue.rankChange = GetRankChange(currentRank, lastRank, raceTime, lastRaceTime, race_rank_table);
						raceTable.Add(playerId.ToString(),newRankvalue);
					}
					else
					{
						// For an unchanged rank only the change is reset to 0; the stored race
						// time keeps its earlier value.
						rankValue.rankChange = 0;
					}
				}
				else
				{
					LeagueRaceRankData.LeagueRaceRankValue newRankvalue = new LeagueRaceRankData.LeagueRaceRankValue();
					
					newRankvalue.lastRank = currentRank;
					
					// The count is taken before this player is added. Example: a race that already
					// holds 6 players reports 6 as the previous rank for the 7th and any later
					// newcomer.
					if(raceTable.Count >= 6) // 6등까지 표시
					{
						lastRank = 6;
					}
					else
					{
						lastRank = currentRank;
					}

					newRankvalue.lastRaceTime = raceTime;
					// Passes 0 as the previous race time because this player has no stored entry
					// for the race.
					newRankvalue.rankChange = GetRankChange(currentRank, lastRank, raceTime, 0, race_rank_table);
					raceTable.Add(playerId.ToString(), newRankvalue);
				}
			}
			else
			{
				raceTable = new Dictionary<string, LeagueRaceRankData.LeagueRaceRankValue>();
				
				LeagueRaceRankData.LeagueRaceRankValue newRankvalue = new LeagueRaceRankData.LeagueRaceRankValue();
				
				newRankvalue.lastRank = currentRank;
				newRankvalue.lastRaceTime = raceTime;
				// Here lastRank equals currentRank, so GetRankChange does not take the improvement
				// branch through that comparison.
				newRankvalue.rankChange = GetRankChange(currentRank, newRankvalue.lastRank, raceTime, 0, race_rank_table);
				
				raceTable.Add (playerId.ToString(), newRankvalue);
				
				leagueRaceRankData.raceTable.Add (raceNo.ToString(), raceTable);
				
				lastRank = currentRank;
			}
		}
		else
		{
			lastRank = currentRank;
		}
	}

	/// <summary>
	/// Looks up the change stored by AmateurLeagueRaceLastRank and returns 0 when the race or
	/// player is unknown.
	/// </summary>
	public int AmateurLeagueRaceRankChange(short raceNo, long playerId)
	{
		Dictionary< string, AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue> raceTable = null;
		AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue rankValue = null;
		
		if(amateurLeagueRaceRankData.raceTable.TryGetValue(raceNo.ToString(), out raceTable) && raceTable.TryGetValue(playerId.ToString(), out rankValue))
		{
			return rankValue.rankChange;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Follows the same steps as LeagueRaceLastRank but has no league or class guard and never
	/// clears the table. Entries for every race number therefore accumulate until the file is
	/// deleted. It is saved by SerializeAmateurLeagueRaceRank.
	/// </summary>
	public void AmateurLeagueRaceLastRank(short raceNo, long playerId, int currentRank, int raceTime, player_league_race_rank_table_info race_rank_table, out int lastRank)
	{
		Dictionary< string, AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue> raceTable = null;
		AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue rankValue = null;
		
		// 해당 번호의 레이스 정보가 있는지 찾고 없으면 생성
		if(amateurLeagueRaceRankData.raceTable.TryGetValue(raceNo.ToString(), out raceTable))
		{
			// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
			if(raceTable.TryGetValue(playerId.ToString(), out rankValue))
			{
				lastRank = rankValue.lastRank;
				int lastRaceTime = rankValue.lastRaceTime;
				
				if(currentRank != lastRank)
				{
					raceTable.Remove(playerId.ToString());
					AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue newRankvalue = new AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue();
					newRankvalue.lastRank = currentRank;
					newRankvalue.lastRaceTime = raceTime;
					newRankvalue.rankChange = GetRankChange(currentRank, lastRank, raceTime, lastRaceTime, race_rank_table);
					raceTable.Add(playerId.ToString(),newRankvalue);
				}
				else
				{
					rankValue.rankChange = 0;
				}
			}
			else
			{
				AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue newRankvalue = new AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue();
				
				newRankvalue.lastRank = currentRank;
				
				if(raceTable.Count >= 6) // 6등까지 표시
				{
					lastRank = 6;
				}
				else
				{
					lastRank = currentRank;
				}
				
				newRankvalue.lastRaceTime = raceTime;
				newRankvalue.rankChange = GetRankChange(currentRank, lastRank, raceTime, 0, race_rank_table);
				raceTable.Add(playerId.ToString(), newRankvalue);
			}
		}
		else
		{
			raceTable = new Dictionary<string, AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue>();
			
			AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue newRankvalue = new AmateurLeagueRaceRankData.AmateurLeagueRaceRankValue();
			
			newRankvalue.lastRank = currentRank;
			newRankvalue.lastRaceTime = raceTime;
			newRankvalue.rankChange = GetRankChange(currentRank, newRankvalue.lastRank, raceTime, 0, race_rank_table);
			
			raceTable.Add (playerId.ToString(), newRankvalue);
			
			amateurLeagueRaceRankData.raceTable.Add (raceNo.ToString(), raceTable);
			
			lastRank = currentRank;
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	// LeagueClassShow
	//
	[Serializable]
	public class LeagueClassShow
	{
		public long playerID;
		public int leagueNo;
	}
	private LeagueClassShow leagueClassShow;
	
	//본 클래스 갱신 여부 파악
	public bool IsShowLeagueClass(int leagueNo)
	{

		if( leagueClassShow.leagueNo == leagueNo && 
		    leagueClassShow.playerID == AuthConnector.playerID )
		{
			return true;
		}
		else
		{
			leagueClassShow.leagueNo = leagueNo;
			leagueClassShow.playerID = AuthConnector.playerID;
	        SerializeLeagueClassShowData();
			return false;
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	// League Data
	//
	[Serializable]
	public class LeagueRankData
	{
		[Serializable]
		public class LeagueRankValue
		{
			public  long playerNo;
			public int lastRank;
			public int lastPoint;
		}

		/// <summary>
		/// Records the league and class the rankTable belongs to; LeagueRank clears the table
		/// whenever either one changes.
		/// </summary>
		public int leagueNo;
		public int classNo;
		/// <summary>
		/// Read and set by IsFirstClassShow. It is saved only when SerializeLeagueRank runs, and
		/// clearing rankTable does not reset it.
		/// </summary>
		public bool firstClassShow;
		public List<LeagueRankValue> rankTable = new List<LeagueRankValue>();
		
		/// <summary>
		/// Linear search that returns the first entry whose playerNo matches.
		/// </summary>
		public bool TryGetValue(long playerNo, out LeagueRankValue leagueRankValue)
		{
			foreach(LeagueRankValue value in rankTable)
			{
				if(value.playerNo == playerNo)
				{
					leagueRankValue = value;
					return true;
				}
			}
			
			leagueRankValue = null;
			return false;
		}
		
		/// <summary>
		/// The duplicate check compares references with ==, which this class does not overload. A
		/// different object with the same playerNo is therefore still added.
		/// </summary>
		public bool Add(LeagueRankValue leagueRankValue)
		{
			foreach(LeagueRankValue value in rankTable)
			{
				if(value == leagueRankValue)
				{
					return false;
				}
			}
			
			rankTable.Add (leagueRankValue);
			return true;
		}
		
		/// <summary>
		/// List.Remove relies on Equals, which this class does not override, so only the same
		/// object instance is removed.
		/// </summary>
		public bool Remove(LeagueRankValue leagueRankValue)
		{
			return rankTable.Remove(leagueRankValue);
		}
	}

	[Serializable]
	public class AmateurLeagueRankData
	{
		[Serializable]
		public class AmateurLeagueRankValue
		{
			public  long playerNo;
			public int lastRank;
			public int lastPoint;
		}

		public List<AmateurLeagueRankValue> rankTable = new List<AmateurLeagueRankValue>();

		/// <summary>
		/// Linear search by playerNo, the same as in LeagueRankData.
		/// </summary>
		public bool TryGetValue(long playerNo, out AmateurLeagueRankValue leagueRankValue)
		{
			foreach(AmateurLeagueRankValue value in rankTable)
			{
				if(value.playerNo == playerNo)
				{
					leagueRankValue = value;
					return true;
				}
			}
			
			leagueRankValue = null;
			return false;
		}
		
		/// <summary>
		/// Like LeagueRankData.Add, this blocks only re-adding the same object instance.
		/// </summary>
		public bool Add(AmateurLeagueRankValue leagueRankValue)
		{
			foreach(AmateurLeagueRankValue value in rankTable)
			{
				if(value == leagueRankValue)
				{
					return false;
				}
			}
			
			rankTable.Add (leagueRankValue);
			return true;
		}
		
		public bool Remove(AmateurLeagueRankValue leagueRankValue)
		{
			return rankTable.Remove(leagueRankValue);
		}
		
	}

	//내려읽고, 상점진입시, 리그진입시 베이스 체크.
	public bool IsFirstClassShow()
	{
		if(leagueRankData.firstClassShow == false)
		{
			leagueRankData.firstClassShow = true;
			return false;
		}
		else
		{
			return leagueRankData.firstClassShow;
		}
	}
	
	/// <summary>
	/// Negative leagueNo or classNo echoes the inputs. A change of league or class clears the
	/// table. For a known player the method reports the stored rank and points and then stores the
	/// current ones. A new player is added, and if the table now has more than 6 entries it reports
	/// rank 6 with 0 points; otherwise it reports the current values.
	/// </summary>
	public void LeagueRank(int leagueNo, int classNo, long playerId, int currentRank, int currentPoint, out int lastRank, out int lastPoint)
	{
		if(leagueNo >= 0 && classNo >= 0)
		{
			if(leagueRankData.leagueNo != leagueNo || leagueRankData.classNo != classNo)
			{
				leagueRankData.leagueNo = leagueNo;
				leagueRankData.classNo = classNo;
				leagueRankData.rankTable.Clear();
			}
			
			LeagueRankData.LeagueRankValue rankValue = null;
			
			// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
			if(leagueRankData.TryGetValue(playerId, out rankValue))
			{				
				//전번 점수
				lastRank = rankValue.lastRank;
				// Example: with rank 3 and 120 points stored, a call with rank 1 and 150 points
				// outputs 3 and 120 and stores 1 and 150.
				lastPoint = rankValue.lastPoint;
				//전번 점수, 이번 점수가 다르면...
				if(currentRank != rankValue.lastRank)
				{
					//전번 점수를 보관
					rankValue.lastRank = currentRank;
				}
				//이번순위 점수가 전번순위 점수와 같은지 판단여부.
				if(currentPoint != rankValue.lastPoint)
				{
					//전날 점수는 지역변수에
					lastPoint = rankValue.lastPoint;
					// 전날 점수를 보관
					rankValue.lastPoint = currentPoint;
				}
			}
			else
			{
				//데이터가 없으면
				rankValue = new LeagueRankData.LeagueRankValue();
				rankValue.lastRank = currentRank;
				rankValue.lastPoint = currentPoint;
				rankValue.playerNo = playerId;
				leagueRankData.rankTable.Add (rankValue);
				
				// The count includes the player just added, so the 7th and later newcomers get 6.
				// This matches the six-entry limit in the race methods, where the count is taken
				// before adding.
				if(leagueRankData.rankTable.Count > 6)
				{
					lastRank = 6;
					lastPoint = 0;
				}
				else
				{
					lastRank = currentRank;
					lastPoint = currentPoint;
				}
			}
		}
		else
		{
			lastRank = currentRank;
			lastPoint = currentPoint;
		}
	}

	/// <summary>
	/// Follows the same steps as LeagueRank on amateurLeagueRankData, but without the league or
	/// class guard and without ever clearing the table.
	/// </summary>
	public void AmateurLeagueRank(long playerId, int currentRank, int currentPoint, out int lastRank, out int lastPoint)
	{
		AmateurLeagueRankData.AmateurLeagueRankValue rankValue = null;
	
		// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
		if(amateurLeagueRankData.TryGetValue(playerId, out rankValue))
		{				
			//전번 점수
			lastRank = rankValue.lastRank;
			lastPoint = rankValue.lastPoint;
			//전번 점수, 이번 점수가 다르면...
			if(currentRank != rankValue.lastRank)
			{
				//전번 점수를 보관
				rankValue.lastRank = currentRank;
			}
			//이번순위 점수가 전번순위 점수와 같은지 판단여부.
			if(currentPoint != rankValue.lastPoint)
			{
				//전날 점수는 지역변수에
				lastPoint = rankValue.lastPoint;
				// 전날 점수를 보관
				rankValue.lastPoint = currentPoint;
			}
		}
		else
		{
			//데이터가 없으면
			rankValue = new AmateurLeagueRankData.AmateurLeagueRankValue();
			rankValue.lastRank = currentRank;
			rankValue.lastPoint = currentPoint;
			rankValue.playerNo = playerId;
			amateurLeagueRankData.rankTable.Add (rankValue);
			
			if(amateurLeagueRankData.rankTable.Count > 6)
			{
				lastRank = 6;
				lastPoint = 0;
			}
			else
			{
				lastRank = currentRank;
				lastPoint = currentPoint;
			}
		}
	}

	/// <summary>
	/// Compares currentPoint with the points stored by LeagueRankForMain and records nothing
	/// itself. It can still clear that table when the league or class differs. A player with no
	/// entry compares against 0, so any nonzero point value counts as changed. A negative leagueNo
	/// or classNo returns false.
	/// </summary>
	public bool IsPointChangedForMain(int leagueNo, int classNo, long playerId, int currentPoint)
	{
		int lastPoint = 0;

		if(leagueNo >= 0 && classNo >= 0)
		{
			if(leagueRankDataForMain.leagueNo != leagueNo || leagueRankDataForMain.classNo != classNo)
			{
				leagueRankDataForMain.leagueNo = leagueNo;
				leagueRankDataForMain.classNo = classNo;
				leagueRankDataForMain.rankTable.Clear();
			}
			
			LeagueRankData.LeagueRankValue rankValue = null;
			
			// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
			if(leagueRankDataForMain.TryGetValue(playerId, out rankValue))
			{		
				lastPoint = rankValue.lastPoint;
			}
			else
			{
				//데이터가 없으면
				lastPoint = 0;
			}

			if(currentPoint != lastPoint)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return false;
	}

	/// <summary>
	/// Tracks points only; new entries keep lastRank 0. For a known player it reports the stored
	/// points and stores currentPoint. For a new player it reports currentPoint.
	/// </summary>
	public void AmateurLeagueRankForMain(long playerId, int currentPoint, out int lastPoint)
	{
		AmateurLeagueRankData.AmateurLeagueRankValue rankValue = null;
				
		// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
		if(amateurLeagueRankDataForMain.TryGetValue(playerId, out rankValue))
		{				
			//전번 점수
			lastPoint = rankValue.lastPoint;
			//이번순위 점수가 전번순위 점수와 같은지 판단여부.
			if(currentPoint != rankValue.lastPoint)
			{
				//전날 점수는 지역변수에
				lastPoint = rankValue.lastPoint;
				// 전날 점수를 보관
				rankValue.lastPoint = currentPoint;
			}	
		}
		else
		{
			//데이터가 없으면
			rankValue = new AmateurLeagueRankData.AmateurLeagueRankValue();
			rankValue.lastPoint = currentPoint;
			rankValue.playerNo = playerId;
			amateurLeagueRankDataForMain.Add (rankValue);

			lastPoint = currentPoint;
		}
	}

	/// <summary>
	/// Follows the same steps as LeagueRank on leagueRankDataForMain, except that new players
	/// report their current values with no six-entry limit.
	/// </summary>
	public void LeagueRankForMain(int leagueNo, int classNo, long playerId, int currentRank, int currentPoint, out int lastRank, out int lastPoint)
	{
		if(leagueNo >= 0 && classNo >= 0)
		{
			if(leagueRankDataForMain.leagueNo != leagueNo || leagueRankDataForMain.classNo != classNo)
			{
				leagueRankDataForMain.leagueNo = leagueNo;
				leagueRankDataForMain.classNo = classNo;
				leagueRankDataForMain.rankTable.Clear();
			}
			
			LeagueRankData.LeagueRankValue rankValue = null;
			
			// 해당 리더아이디에 해당되는 정보가 있는지 찾고 없으면 생성
			if(leagueRankDataForMain.TryGetValue(playerId, out rankValue))
			{				
				//전번 점수
				lastRank = rankValue.lastRank;
				lastPoint = rankValue.lastPoint;
				//전번 점수, 이번 점수가 다르면...
				if(currentRank != rankValue.lastRank)
				{
					//전번 점수를 보관
					rankValue.lastRank = currentRank;
				}
				//이번순위 점수가 전번순위 점수와 같은지 판단여부.
				if(currentPoint != rankValue.lastPoint)
				{
					//전날 점수는 지역변수에
					lastPoint = rankValue.lastPoint;
					// 전날 점수를 보관
					rankValue.lastPoint = currentPoint;
				}
			}
			else
			{
				//데이터가 없으면
				rankValue = new LeagueRankData.LeagueRankValue();
				rankValue.lastRank = currentRank;
				rankValue.lastPoint = currentPoint;
				rankValue.playerNo = playerId;
				leagueRankDataForMain.Add (rankValue);
				
				lastRank = currentRank;
				lastPoint = currentPoint;
			}
		}
		else
		{
			lastRank = currentRank;
			lastPoint = currentPoint;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// PracticeData
	//
	[Serializable]
	public class PracticeData
	{
		/// <summary>
		/// Each value is either the file name key + ".ghost" or, for entries not yet converted,
		/// Base64 text that ConvertALLGhostDataToFile turns into a file.
		/// </summary>
		public Dictionary<string, string> ghostData;
		public Dictionary<string, int> raceTime;
		public Dictionary<string, int> carNo;
		public Dictionary<string, int> carLv;
		public Dictionary<string, int> driverNo;

		/// <summary>
		/// Json.NET calls this parameterless constructor and then, with
		/// ObjectCreationHandling.Replace, swaps in the dictionaries read from the file. A
		/// dictionary that is absent from the JSON stays empty.
		/// </summary>
		public PracticeData()
		{
			ghostData = new Dictionary<string, string>();
			raceTime = new Dictionary<string, int>();
			carNo = new Dictionary<string, int>();
			carLv = new Dictionary<string, int>();
			driverNo = new Dictionary<string, int>();
		}
	}
	/// <summary>
	/// Stays null until LoadPracticeData runs, and UnloadPracticeData sets it back to null. The
	/// practice methods must be called only while it is loaded.
	/// </summary>
	private PracticeData practiceData;

	// 고스트 파일 쓰기 (기존 저장 파일과 같은 바이트 배열 레코드 형식)
	private static void WriteGhostFile(string path, byte[] ghost)
	{
		if(ghost == null)
		{
			ghost = new byte[0];
		}

		using(FileStream file = System.IO.File.Create(path))
		using(BinaryWriter writer = new BinaryWriter(file))
		{
			// 헤더 레코드
			writer.Write((byte)0);
			writer.Write(1);
			writer.Write(-1);
			writer.Write(1);
			writer.Write(0);
			// 바이트 배열 레코드
			writer.Write((byte)15);
			writer.Write(1);
			// This length prefix tells ReadGhostFile how many payload bytes follow the next marker
			// byte.
			writer.Write(ghost.Length);
			writer.Write((byte)2);
			writer.Write(ghost);
			// 종료 레코드
			writer.Write((byte)11);
		}
	}

	// 고스트 파일 읽기
	private static byte[] ReadGhostFile(string path)
	{
		using(FileStream file = System.IO.File.Open(path, FileMode.Open))
		using(BinaryReader reader = new BinaryReader(file))
		{
			if(reader.ReadByte() != 0)
			{
				return new byte[0];
			}
			// Skips 16 bytes, the four Int32 values written after the first marker byte in
			// WriteGhostFile.
			reader.ReadBytes(16);

			if(reader.ReadByte() != 15)
			{
				return new byte[0];
			}
			reader.ReadInt32();
			int length = reader.ReadInt32();
			if(reader.ReadByte() != 2 || length < 0)
			{
				return new byte[0];
			}

			// BinaryReader.ReadBytes returns a shorter array when the stream ends early, so a
			// truncated file yields a partial payload.
			return reader.ReadBytes(length);
		}
	}

	/// <summary>
	/// Clears any existing entry for the key in all five dictionaries and deletes its old file,
	/// then adds the new values. The index is saved before the ghost file is written.
	/// LoadPracticeData must have run first.
	/// </summary>
	public void SavePracticeData(string key, byte[] ghost, int raceTime, int carNo, int carLv, int driverNo)
	{
		if(this.practiceData.ghostData.ContainsKey(key))
		{
			this.practiceData.ghostData.Remove(key);
			this.practiceData.raceTime.Remove(key);
			this.practiceData.carLv.Remove(key);
			this.practiceData.carNo.Remove(key);
			this.practiceData.driverNo.Remove(key);

			System.IO.File.Delete(m_path + "/" + key + ".ghost");
		}
		
		this.practiceData.ghostData.Add(key, key + ".ghost");
		this.practiceData.raceTime.Add(key, raceTime);
		this.practiceData.carNo.Add(key, carNo);
		this.practiceData.carLv.Add(key, carLv);
		this.practiceData.driverNo.Add(key, driverNo);
		SerializePracticeData();

		WriteGhostFile(m_path + "/" + key + ".ghost", ghost);
	}
	
	/// <summary>
	/// Returns an empty array when the key is unknown or its value is still unconverted Base64
	/// text. Otherwise it reads the file named by the stored value.
	/// </summary>
	public byte[] LoadGhostData(string key)
	{
		string isExist = String.Empty;
		if(this.practiceData.ghostData.TryGetValue(key, out isExist))
		{			
			// 겸용으로 사용
			if(isExist.Contains(".ghost") == false)
			{
				return new byte[0];
			}

			return ReadGhostFile(m_path + "/" + isExist);
		}
		else
		{
			return new byte[0];
		}
	}
	
	/// <summary>
	/// The raceTime dictionary decides whether the key exists. If it does, the other three are read
	/// with TryGetValue, which leaves 0 for any value that is missing.
	/// </summary>
	public void LoadRaceData(string key, out int raceTime, out int carNo, out int carLv, out int driverNo)
	{
		if(this.practiceData.raceTime.TryGetValue(key, out raceTime))
		{
			this.practiceData.carNo.TryGetValue(key, out carNo);
			this.practiceData.carLv.TryGetValue(key, out carLv);
			this.practiceData.driverNo.TryGetValue(key, out driverNo);
		}
		else
		{
			raceTime = 0;
			carNo = 0;
			carLv = 0;
			driverNo = 0;			
		}
	}

	/// <summary>
	/// Copies the keys to an array first because the loop removes and re-adds entries, which would
	/// break an enumerator over Keys. Each Base64 value is written to key.ghost and replaced by
	/// that file name.
	/// </summary>
	public void ConvertALLGhostDataToFile()
	{
		string[] allKeys = new string[this.practiceData.ghostData.Keys.Count];
		this.practiceData.ghostData.Keys.CopyTo(allKeys, 0);

		for(int i = 0; i < allKeys.Length; i++)
		{
			string ghostbase64Str = string.Empty;
			this.practiceData.ghostData.TryGetValue(allKeys[i], out ghostbase64Str);

			if(ghostbase64Str.Contains(".ghost") == true) // 성공적으로 넘김.
			{
				continue;
			}

			// Convert.FromBase64String throws FormatException on text that is not valid Base64,
			// and nothing here catches it.
			byte[] ghost = Convert.FromBase64String(ghostbase64Str);

			WriteGhostFile(m_path + "/" + allKeys[i] + ".ghost", ghost);

			this.practiceData.ghostData.Remove(allKeys[i]);
			this.practiceData.ghostData.Add(allKeys[i], allKeys[i] + ".ghost");
		}


		// The index is saved once, after all entries have been converted.
		SerializePracticeData();
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// CupPointOldData
	//
	[Serializable]
	public class CupPointOldData
	{
		public int oldPoint;
		public int oldLv;
	}
	private CupPointOldData cupPointOldData;
	
	public int CupOldPoint()
	{
		return cupPointOldData.oldPoint;
	}
	
	public int CupOldPointLv()
	{
		return cupPointOldData.oldLv;
	}
	
	/// <summary>
	/// Overwrites both values and saves them; CupOldPoint and CupOldPointLv return them until the
	/// next call.
	/// </summary>
	public void SetCupPointOldData(int newLv, int newPoint)
	{
		cupPointOldData.oldLv = newLv;
		cupPointOldData.oldPoint = newPoint;
		
		SerializeCupPointOldData();
	}


	////////////////////////////////////////////////////////////////////////////////
	//
	// IsCupT1ClosedPopupShown
	//
	[Serializable]
	public class IsCupT1ClosedPopupShown
	{
		public bool isShown = false;
	}
	private IsCupT1ClosedPopupShown		isCupT1ClosedPopupShown;
	
	/// <summary>
	/// Returns the previous flag and marks it shown. The first call gives false and every later
	/// call gives true. Each call rewrites the file.
	/// </summary>
	public	bool	IsT1ClosedPopupShown( )
	{
		bool	b = isCupT1ClosedPopupShown.isShown;
		isCupT1ClosedPopupShown.isShown = true;
		SerializeIsCupT1ClosedPopupShownData( );
		
		return b;
	}


	///////////////////////////////////////////////////////////////////////////////////////
	//
	// 메인화면에 보여지는 리그 보상 선물 Data
	//
	[Serializable]
	public class MainLeagueRewardIcon
	{
		/// <summary>
		/// The constructor fills this list with three false entries. Loading a saved file depends
		/// on the Replace setting in GameDataFormatter, which swaps in the saved list instead of
		/// appending to these three.
		/// </summary>
		public List<bool> enterStamp = new List<bool>(3);
		
	    public MainLeagueRewardIcon()
		{
			// The list is created with capacity 3, so this loop adds exactly three entries.
			for(int i = 0; i < enterStamp.Capacity; ++i)
			{
				enterStamp.Add( false );
			}
		}
	}
	private MainLeagueRewardIcon    mainLeagueRewardIcon;
	
	/// <summary>
	/// An index outside the list returns true, the same as a stamp that is already set.
	/// </summary>
	public	bool	GetEnterStamp( int timeIndex )
	{
		if(mainLeagueRewardIcon.enterStamp.Count <= timeIndex || timeIndex < 0)
		{
			return true;
		}
		
		return mainLeagueRewardIcon.enterStamp[timeIndex];
	}
	
	/// <summary>
	/// Ignores out-of-range indexes and skips saving when the stamp is already true, so only a real
	/// change writes the file.
	/// </summary>
	public	void	SetEnterStamp( int timeIndex )
	{
		if(mainLeagueRewardIcon.enterStamp.Count <= timeIndex || timeIndex < 0)
		{
			return;
		}
		
		if(mainLeagueRewardIcon.enterStamp[timeIndex])
		{
			return;
		}

		mainLeagueRewardIcon.enterStamp[timeIndex] = true;
		
		SerializeMainLeagueRewardIconData();
	}

	/// <summary>
	/// Clears every stamp and saves, even when all of them were already false.
	/// </summary>
	public 	void	ResetEnterStamp( )
	{
		for(int i = 0; i < mainLeagueRewardIcon.enterStamp.Count; ++i)
		{
			mainLeagueRewardIcon.enterStamp[i] = false;
		}
		
		SerializeMainLeagueRewardIconData();
	}


	////////////////////////////////////////////////////////////////////////////////////////
	//
	// IsEvaluated
	//
	[Serializable]
	public class IsEvaluated
	{
		public	bool	isEval = false;
		public	bool	isDone = false;
	}
	private IsEvaluated		isEvaluated;
	
	public	void	GetIsEvaluatedValue( out bool isEval, out bool isDone )
	{
		isEval	= isEvaluated.isEval;
		isDone 	= isEvaluated.isDone;
	}
	
	/// <summary>
	/// Overwrites both flags and saves them immediately.
	/// </summary>
	public	void	SetIsEvaluatedValue( bool isEval, bool isDone )
	{
		isEvaluated.isEval 	= isEval;
		isEvaluated.isDone 	= isDone;
		
		SerializeIsEvaluatedData();
	}

	////////////////////////////////////////////////////////////////////////////////
	//
	// MissionIsNewTrack
	//
	[Serializable]
	public class MissionIsNewTrack
	{
		public Dictionary<string, bool> trackTable = new Dictionary<string, bool>();
	}
	private MissionIsNewTrack			missionIsNewTrack;
	
	/// <summary>
	/// Adds each track number not seen before with the value true and keeps existing values. It
	/// does not save; the additions persist only when SetMissionIsNewTrackTable next writes the
	/// file.
	/// </summary>
	public	void	UpdateMissionIsNewTrackTable( Dictionary<short, game_track_info> table )
	{
		if(missionIsNewTrack == null)
		{
			return;
		}
		
		if(missionIsNewTrack.trackTable == null)
		{
			return;
		}
		
		foreach(KeyValuePair<short, game_track_info> kv in table)
		{
			string	key = kv.Key.ToString ();
			
			if(missionIsNewTrack.trackTable.ContainsKey( key ))
			{
			}
			else
			{
				missionIsNewTrack.trackTable.Add( key, true );
			}
		}
		
	}
	
	/// <summary>
	/// Forces the track's value to false, adding the track if it is absent, and saves the whole
	/// table.
	/// </summary>
	public	void	SetMissionIsNewTrackTable( int trackNo )
	{
		if(missionIsNewTrack == null)
		{
			return;
		}
		
		if(missionIsNewTrack.trackTable == null)
		{
			return;
		}
		
		missionIsNewTrack.trackTable.Remove( trackNo.ToString () );
		missionIsNewTrack.trackTable.Add( trackNo.ToString () , false );
		
		SerializeMissionIsNewTrackData();
	}
	
	/// <summary>
	/// An unknown track returns false, because TryGetValue leaves result at its default value.
	/// </summary>
	public	bool	GetMissionIsNewTrackTable( int trackNo )
	{
		if(missionIsNewTrack == null)
		{
			return	false;
		}
		
		if(missionIsNewTrack.trackTable == null)
		{
			return	false;
		}
		
		bool	result = false;
		missionIsNewTrack.trackTable.TryGetValue( trackNo.ToString () , out result );
		
		return result;
	}


	/// <summary>	//개체생성
	/// </summary>
	public void LoadPracticeData()
	{
		if(this.practiceData == null)
		{
			DeSerializePracticeData();
		}
		
		if(this.practiceData == null)
		{
			this.practiceData = new PracticeData();
		}
	}
	
	/// <summary>
	/// Drops the in-memory copy. The setters have already saved, so the next LoadPracticeData reads
	/// back the same state.
	/// </summary>
	public void UnloadPracticeData()
	{
		this.practiceData = null;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// PracticeData
	//
	public void DeSerializePracticeData()
	{
		// DeSerialize returns a T or null, so the as cast yields null only when the file is
		// missing or failed to parse.
		this.practiceData = GameDataFormatter.DeSerialize<PracticeData>(practiceDataFileName) as PracticeData;
	}
	
	public void SerializePracticeData()
	{
		GameDataFormatter.Serialize(practiceDataFileName, practiceData);
	}
	////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// CupPointOldData
	//
	public void DeSerializeCupPointOldData()
	{
		cupPointOldData = GameDataFormatter.DeSerialize<CupPointOldData>(cupPointOldDataFileName) as CupPointOldData;
	}
	
	public void SerializeCupPointOldData()
	{
		GameDataFormatter.Serialize(cupPointOldDataFileName, cupPointOldData);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// IsCupT1ClosedPopupShown
	//
	public void DeSerializeIsCupT1ClosedPopupShownData()
	{
		isCupT1ClosedPopupShown = GameDataFormatter.DeSerialize<IsCupT1ClosedPopupShown>(isCupT1ClosedPopupShownFileName) as IsCupT1ClosedPopupShown;
	}
	
	public void SerializeIsCupT1ClosedPopupShownData()
	{
		GameDataFormatter.Serialize(isCupT1ClosedPopupShownFileName, isCupT1ClosedPopupShown);
	}


	////////////////////////////////////////////////////////////////////////////////////////
	//
	// MainLeagueRewardIcon
	//
	public void DeSerializeMainLeagueRewardIconData()
	{
		mainLeagueRewardIcon = GameDataFormatter.DeSerialize<MainLeagueRewardIcon>(mainLeagueRewardIconFileName) as MainLeagueRewardIcon;
	}
	
	public void SerializeMainLeagueRewardIconData()
	{
		GameDataFormatter.Serialize(mainLeagueRewardIconFileName, mainLeagueRewardIcon);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////
	//
	// IsEvaluated
	//
	public void DeSerializeIsEvaluatedData()
	{
		isEvaluated = GameDataFormatter.DeSerialize<IsEvaluated>(isEvaluatedFileName) as IsEvaluated;
	}
	
	public void SerializeIsEvaluatedData()
	{
		GameDataFormatter.Serialize(isEvaluatedFileName, isEvaluated);
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// LeagueClassShow
	//
	public void DeSerializeLeagueClassShowData()
	{
		leagueClassShow = GameDataFormatter.DeSerialize<LeagueClassShow>(leagueClassShowFileName) as LeagueClassShow;
	}
	
	public void SerializeLeagueClassShowData()
	{
		GameDataFormatter.Serialize(leagueClassShowFileName, leagueClassShow);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Network Error Data
	//
	public void DeSerializeClientNetworkErrorData()
	{
		clientNetworkError = GameDataFormatter.DeSerialize<ClientNetworkError>(clientErrorCountFileName) as ClientNetworkError;
	}
	
	
	public void SerializeClientNetworkErrorData()
	{
		GameDataFormatter.Serialize(clientErrorCountFileName, clientNetworkError);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// MissionIsNewTrack
	//
	public void DeSerializeMissionIsNewTrackData()
	{
		missionIsNewTrack = GameDataFormatter.DeSerialize<MissionIsNewTrack>(missionIsNewTrackFileName) as MissionIsNewTrack;
	}
	
	public void SerializeMissionIsNewTrackData()
	{
		GameDataFormatter.Serialize(missionIsNewTrackFileName, missionIsNewTrack);
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// ToolTipShow
	//
	public void DeSerializeToolTipData()
	{
		toolTipData = GameDataFormatter.DeSerialize<ToolTipShow>(toolTipShowFileName) as ToolTipShow;
	}
	public void SerializeToolTipData()
	{
		GameDataFormatter.Serialize(toolTipShowFileName, toolTipData);
	}
	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// MainMenuButtonNewData
	//
	public void DeSerializeMainMenuButtonNewData()
	{
		mainMenuButtonNewData = GameDataFormatter.DeSerialize<MainMenuButtonNewData>(mainMenuButtonNewDataFileName) as MainMenuButtonNewData;
	}
	public void SerializeMainMenuButtonNewData()
	{
		GameDataFormatter.Serialize(mainMenuButtonNewDataFileName, mainMenuButtonNewData);
	}
	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// CrewData
	//
	public void DeSerializeCrewData()
	{
		crewData = GameDataFormatter.DeSerialize<CrewData>(crewDataFileName) as CrewData;
	}
	public void SerializeCrewData()
	{
		GameDataFormatter.Serialize(crewDataFileName, crewData);
	}
	////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Clan Data
	//
	public void DeSerializeClanData()
	{
		clanData = GameDataFormatter.DeSerialize<ClanData>(clanDataFileName) as ClanData;
	}
	public void SerializeClanData()
	{
		GameDataFormatter.Serialize(clanDataFileName, clanData);
	}

	/// <summary>
	/// Saves the amateur league rank table that AmateurLeagueRank changes in memory.
	/// </summary>
	public void SerializeAmateurLeagueRank()
	{
		GameDataFormatter.Serialize(amateurLeagueRankFileName, amateurLeagueRankData);
	}

	public void DeSerializeAmateurLeagueRank()
	{
		amateurLeagueRankData = GameDataFormatter.DeSerialize<AmateurLeagueRankData>(amateurLeagueRankFileName) as AmateurLeagueRankData;
	}
	/// <summary>
	/// Saves leagueRankData, including the firstClassShow flag set by IsFirstClassShow.
	/// </summary>
	public void SerializeLeagueRank()
	{
		GameDataFormatter.Serialize(leagueRankFileName, leagueRankData);
	}
	
	public void DeSerializeLeagueRank()
	{
		leagueRankData = GameDataFormatter.DeSerialize<LeagueRankData>(leagueRankFileName) as LeagueRankData;
	}
	
	/// <summary>
	/// Saves the main-menu league table that LeagueRankForMain and IsPointChangedForMain change.
	/// </summary>
	public void SerializeLeagueRankForMain()
	{
		GameDataFormatter.Serialize(leagueRankForMainFileName, leagueRankDataForMain);
	}
	
	public void DeSerializeLeagueRankForMain()
	{
		leagueRankDataForMain = GameDataFormatter.DeSerialize<LeagueRankData>(leagueRankForMainFileName) as LeagueRankData;
	}
	
	public void DeSerializeAmateurLeagueRankForMain()
	{
		amateurLeagueRankDataForMain = GameDataFormatter.DeSerialize<AmateurLeagueRankData>(amateurLeagueRankForMainFileName) as AmateurLeagueRankData;
	}
	
	public void SerializeAmateurLeagueRankForMain()
	{
		GameDataFormatter.Serialize(amateurLeagueRankForMainFileName, amateurLeagueRankDataForMain);
	}

	/// <summary>
	/// Saves the race table together with the league and class it belongs to.
	/// </summary>
	public void SerializeLeagueRaceRank()
	{
		GameDataFormatter.Serialize(leagueRaceRankFileName, leagueRaceRankData);
	}
	
	public void DeSerializeLeagueRaceRank()
	{
		leagueRaceRankData = GameDataFormatter.DeSerialize<LeagueRaceRankData>(leagueRaceRankFileName) as LeagueRaceRankData;
	}

	public void SerializeAmateurLeagueRaceRank()
	{
		GameDataFormatter.Serialize(amateurLeagueRaceRankFileName, amateurLeagueRaceRankData);
	}
	
	public void DeSerializeAmateurLeagueRaceRank()
	{
		amateurLeagueRaceRankData = GameDataFormatter.DeSerialize<AmateurLeagueRaceRankData>(amateurLeagueRaceRankFileName) as AmateurLeagueRaceRankData;
	}

	#region CupClass
	
	/// <summary>
	/// Writes both the cup table and the in-track cup table, each to its own file.
	/// </summary>
	public void SerializeCupClassRank()
	{
		GameDataFormatter.Serialize(cupClassRankfileName, cupClassRank);
		GameDataFormatter.Serialize(cupClassRankInTrackfileName, cupClassRankInTrack);
	}
	
	public void DeSerializeCupClassRank()
	{
		cupClassRank = GameDataFormatter.DeSerialize<CupClassRank>(cupClassRankfileName) as CupClassRank;
		
		cupClassRankInTrack = GameDataFormatter.DeSerialize<CupClassRank>(cupClassRankInTrackfileName) as CupClassRank;
	}
	
	/// <summary>
	/// Writes the expert cup table and its in-track table, each to its own file.
	/// </summary>
	public void SerializeExpertCupClassRank()
	{
		GameDataFormatter.Serialize(expertCupClassRankfileName, expertCupClassRank);
		GameDataFormatter.Serialize(expertCupClassRankInTrackfileName, expertCupClassRankInTrack);
	}
	
	public void DeSerializeExpertCupClassRank()
	{
		expertCupClassRank = GameDataFormatter.DeSerialize<CupClassRank>(expertCupClassRankfileName) as CupClassRank;
		
		expertCupClassRankInTrack = GameDataFormatter.DeSerialize<CupClassRank>(expertCupClassRankInTrackfileName) as CupClassRank;
	}

	#endregion

	/// <summary>
	/// Stores objects as UTF-8 JSON text through Json.NET, in files named relative to
	/// RankData.m_path.
	/// </summary>
	public class GameDataFormatter
	{
		//파일저장
		public static void Serialize (string fileName, object obj)
		{
			string	path = RankData.m_path + "/" + fileName;
			
			// FileMode.Create truncates the file before the JSON is produced. A
			// SerializationException is swallowed and leaves the file empty; other exceptions
			// propagate to the caller.
			using( FileStream file = new FileStream( path, FileMode.Create))
			{
				try	
				{
					string	json			= Newtonsoft.Json.JsonConvert.SerializeObject( obj );
					byte[]	encodeBytes		= Encoding.UTF8.GetBytes( json );
					file.Write(encodeBytes, 0, encodeBytes.Length);
				}
				catch(System.Runtime.Serialization.SerializationException )
				{
					////시리얼화 에러.
				}
				
				file.Close();
			}
		}
		//파일읽기
		public static object DeSerialize<T>(string fileName)
		{
			object		rankeData			= null;
			string		path				= RankData.m_path + "/" + fileName;
			
			if( System.IO.File.Exists( path ) == false )
			{
				return	rankeData;
			}
			
			using(FileStream file = new FileStream(path, FileMode.Open))
			{
				try
				{
					// The whole file is read into one buffer sized from file.Length, which is cast
					// to int for the read.
					byte[]							readBytes	= new byte[ file.Length ];
					file.Read(readBytes, 0, (int)file.Length);
					string							contents 	= System.Text.Encoding.UTF8.GetString( readBytes );
					
					JsonSerializerSettings			settings 	= new JsonSerializerSettings();
					// Replace makes Json.NET create fresh collections instead of adding to the
					// ones the constructors already filled. Without it, a loaded
					// MainLeagueRewardIcon would contain its three default entries plus the saved
					// ones.
					settings.ObjectCreationHandling				= ObjectCreationHandling.Replace;
					settings.ConstructorHandling				= ConstructorHandling.Default;
					rankeData									= Newtonsoft.Json.JsonConvert.DeserializeObject<T>(contents, settings);
				}
				catch(Exception)
				{
					return	null;
				}
				
				file.Close();
			}
			

			return rankeData;
		}
	}
}
