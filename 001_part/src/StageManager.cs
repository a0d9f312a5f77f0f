using System;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The player's mission (stage) and special mission state: the selected stage and race, the stage tables the
/// mission races are built from, and what the last stage or special mission finish answer brought (rank, rewards,
/// progress). The race screens read it; GameUIHandler writes the finish answers back with the Update* methods.
/// </summary>
public class StageManager
{
	private static StageManager m_instance;

	public static StageManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new StageManager();
			return m_instance;
		}
	}

	private StageManager()
	{
	}

	// ---- selection ----
	public int stageNo;
	public int raceNo;
	public int clanMissionNo;
	public int selectedSpecialMissionNo;
	public int selectedSpecialMissionDifficultyNo;

	// ---- stage tables (game data) ----
	public game_stage_race_table_info raceTable = new game_stage_race_table_info();
	public game_stage_race_position_table_info racePosTable = new game_stage_race_position_table_info();
	public game_stage_race_condition_table_info raceConTable = new game_stage_race_condition_table_info();
	public game_mission_table_info specialMissionTable = new game_mission_table_info();
	public game_stage_race_position_table_info specialMissionRacePosTable = new game_stage_race_position_table_info();
	public game_stage_race_condition_table_info specialMissionRaceConTable = new game_stage_race_condition_table_info();

	// ---- player's stage state ----
	public player_stage_table_info player_stage_table = new player_stage_table_info();
	public player_stage_current_table_info player_stage_current_table = new player_stage_current_table_info();
	public player_mission_progress_table_info specialMissionProgressTable = new player_mission_progress_table_info();
	public player_world_rank_table_info worldTopRankTable = new player_world_rank_table_info();
	public player_world_rank_table_info worldSurroundRankTable = new player_world_rank_table_info();

	// ---- last race ----
	public int curStageRank;
	public int oldStageRank;
	public int clanMissionKey;
	public int playerMissionStageClearRewardCouponDiff;
	public int spMissionBonusItemType;
	public int spMissionBonusItemCount;
	public bool needSPMTrophyAnimation;
	public player_car_table_info stageCarReward;
	public player_card_table_info stageCardReward;

	/// <summary>
	/// The special mission picked by selectedSpecialMissionNo; null when the mission table lacks it.
	/// </summary>
	public game_mission_info selectedSpecialMissionInfo
	{
		get
		{
			game_mission_info info = null;
			specialMissionTable.GetMissionTable((short)selectedSpecialMissionNo, out info);
			return info;
		}
	}

	/// <summary>
	/// The stage the player has reached (current_stage of the current table).
	/// </summary>
	public int GetProgressStageNo()
	{
		return player_stage_current_table.GetPropTable(prop.current_stage);
	}

	public void UpdatePlayerStageCurrentTable(player_stage_current_table_info table)
	{
		player_stage_current_table.MergeFrom(table);
	}

	public void UpdatePlayerStageTable(player_stage_table_info table)
	{
		player_stage_table.MergeFrom(table);
	}

	public void UpdatePlayerStageRaceWorldRankTable(player_world_rank_table_info topRankTable, player_world_rank_table_info surroundRankTable)
	{
		worldTopRankTable = new player_world_rank_table_info(topRankTable);
		worldSurroundRankTable = new player_world_rank_table_info(surroundRankTable);
	}

	public void UpdateSpecialMissionProgressTable(int missionNo, player_mission_progress_info progress)
	{
		specialMissionProgressTable.SetProgressTable((short)missionNo, new player_mission_progress_info(progress));
	}
}
