using UnityEngine;
using VPCryptDataType;

/// <summary>
/// The whole setup of one race, built by RaceManager.Initialize* and kept in the persistent RaceManager
/// while the race scene runs. Index 0 of the per-car arrays is the player; a ghost, when there is one,
/// is the last car. The race loop (BaseGameLogic) writes the outcome back: raceTime, finishedPosition
/// and racedLap.
/// </summary>
public class RaceData
{
	public int numOfPlayer;
	public int[] startPosition;
	public RaceCarData[] raceCarData;

	public RaceMode raceMode;
	public int raceModeNo;
	public int raceNo;
	public int classNo;
	public int cupNo;
	public int carNo;
	public int carLv;

	public int trackNo;
	public int trackUniqNo;
	public bool isReverseTrack;
	/// <summary>
	/// (int)UserTrackInfoType.REVERSE: the player drives against the others.
	/// </summary>
	public int wrongWay;
	public VPInt numOfLap = new VPInt(0);
	public int weather;
	public int obstacles;
	public int[] missionParams = new int[0];

	public int teamSkillLv;
	public int teamSkillDur;
	public int teamSkillVol;

	public bool nitroCharger;
	public bool nitroTank;
	public bool cheer;
	public bool allowAINitro = true;

	public int solverIterationCountMin;
	public int solverIterationCountMax;

	public int ghostPosition;
	public int ghostCarNo;
	public GameObject ghostCarGo;
	public tellalix.protocol.player_ghost_play_table_info ghostPlayTable;

	public tellalix.protocol.player_league_race_rank_table_info leagueRaceRankTable;
	public tellalix.protocol.player_cup_class_rank_table_info cupRaceRankTable;
	public tellalix.protocol.player_expert_cup_class_rank_table_info expertCupRaceRankTable;

	/// <summary>
	/// Each car's race time in seconds, set when it finishes.
	/// </summary>
	public VPFloat[] raceTime;
	/// <summary>
	/// Each car's finishing place (0 = first); -1 while it has not finished.
	/// </summary>
	public int[] finishedPosition;
	/// <summary>
	/// The laps the player completed.
	/// </summary>
	public VPInt racedLap = new VPInt(0);

	public RaceData(int carCount)
	{
		numOfPlayer = carCount;
		startPosition = new int[carCount];
		raceCarData = new RaceCarData[carCount];
		raceTime = new VPFloat[carCount];
		finishedPosition = new int[carCount];
		for (int i = 0; i < carCount; i++) {
			startPosition[i] = i;
			raceTime[i] = new VPFloat(0.0f);
			finishedPosition[i] = -1;
		}
	}
}
