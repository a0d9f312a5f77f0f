using System;
using System.Collections;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;
using Common;

/// <summary>
/// The player's league: progress, the player's league info (class, rank, points, time left), the league's rank table
/// and its races. The lobby asks for the summary (RequestPlayerLeagueRaceRankSummary); the league race screens and
/// the race result read it and write back the new rank table and progress.
/// </summary>
public class LeagueManager
{
	/// <summary>
	/// LeagueProgress values: season closed (tournament).
	/// </summary>
	public enum Progress
	{
		TOURNAMENT = 3,
	}

	/// <summary>
	/// Points of a full league on the lobby's league track.
	/// </summary>
	public const int MAX_LEAGUE_POINT = 24;

	private static LeagueManager m_instance;

	public static LeagueManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new LeagueManager();
			return m_instance;
		}
	}

	private LeagueManager()
	{
	}

	public int LeagueProgress;
	public int selectTrackNo;
	public player_league_info leagueInfo = new player_league_info();
	public player_league_rank_table_info league_rank_table = new player_league_rank_table_info();
	/// <summary>
	/// The rank table as it was before the last race result replaced it (the points board compares the two).
	/// </summary>
	public player_league_rank_table_info previous_league_rank_table = new player_league_rank_table_info();
	public Dictionary<short, game_league_race_info> leagueRaceInfo = new Dictionary<short, game_league_race_info>();

	/// <summary>
	/// Server time at which the season ends, from the summary's expire_in_sec.
	/// </summary>
	private long m_closeTime;

	public int classNo { get { return leagueInfo.GetPropTable(prop.class_no); } }
	public int classRating { get { return leagueInfo.GetPropTable(prop.class_rating); } }
	public int leagueRank { get { return leagueInfo.GetPropTable(prop.league_rank); } }
	public int leaguePoint { get { return leagueInfo.GetPropTable(prop.league_rank_point); } }
	public int leagueRaceTime { get { return leagueInfo.GetPropTable(prop.race_time); } }

	public string classNoStringLocal
	{
		get { return Localization.Localize("LUI_CLASS_" + classNo); }
	}

	/// <summary>
	/// Hours left in the season; 0 once it has ended.
	/// </summary>
	public float RemainHourFloat
	{
		get
		{
			long remain = m_closeTime - (Util.GetCurTime() + Util.timeGap);
			return remain > 0 ? remain / 3600f : 0f;
		}
	}

	/// <summary>
	/// Time left in the season as "hh:mm".
	/// </summary>
	public string LeagueRemainString
	{
		get
		{
			int min = 0;
			int sec = 0;
			Util.GetCurTimeGapMinAndSec(m_closeTime, ref min, ref sec);
			return string.Format("{0:00}:{1:00}", min / 60, min % 60);
		}
	}

	/// <summary>
	/// Asks for the league summary and keeps it; callback gets the answer's result (also on failure).
	/// </summary>
	public void RequestPlayerLeagueRaceRankSummary(Action<int> callback)
	{
		NetSender<gc_ls_player_league_race_rank_summary_req, gc_ls_player_league_race_rank_summary_ans> sender = new NetSender<gc_ls_player_league_race_rank_summary_req, gc_ls_player_league_race_rank_summary_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

		sender.Send((gc_ls_player_league_race_rank_summary_ans ans) => {
			int result = ans.GetResult();
			if (result == 1) {
				LeagueProgress = ans.GetAnswerInfo().GetPropTable(prop.league_progress);
				leagueInfo = new player_league_info(ans.GetLeagueInfo());
				m_closeTime = Util.GetCloseTimeFromRemainTime(leagueInfo.GetPropTable(prop.expire_in_sec));
				league_rank_table = new player_league_rank_table_info(ans.GetRankTableInfo());
				leagueRaceInfo = new Dictionary<short, game_league_race_info>(ans.GetRaceTableInfo().GetLeagueRaceTable());
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			}
			if (callback != null)
				callback(result);
		});
	}

	/// <summary>
	/// Coroutine: asks for the summary again and waits for it, then calls callback with its result.
	/// </summary>
	public IEnumerator ReloadLeagueData(Action<int> callback)
	{
		bool answered = false;
		int result = 0;
		RequestPlayerLeagueRaceRankSummary((int r) => {
			result = r;
			answered = true;
		});
		while (!answered)
			yield return null;
		if (callback != null)
			callback(result);
	}

	public void UpdateLeagueProgress(int progress)
	{
		LeagueProgress = progress;
	}

	public void UpdateLeageuRankTable(player_league_rank_table_info rankTable)
	{
		previous_league_rank_table = league_rank_table;
		league_rank_table = new player_league_rank_table_info(rankTable);
	}
}
