using System;
using tellalix.protocol;

/// <summary>
/// The clan mission being played: its number, its race info and start grid (from the clan mission race start
/// answer), the clan's lose count sent with the result, and whether the bonus popup is due.
/// </summary>
public class ClanMissionManager
{
	private static ClanMissionManager m_instance;

	public static ClanMissionManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new ClanMissionManager();
			return m_instance;
		}
	}

	private ClanMissionManager()
	{
	}

	public int mSelectMissionNo;
	public game_clan_mission_race_info mRaceInfo = new game_clan_mission_race_info();
	public game_race_position_table_info mClanMissionPositionTableInfo = new game_race_position_table_info();
	public int mClanLoseCount;

	/// <summary>
	/// Nonzero when the last clan mission result earned the bonus popup.
	/// </summary>
	public int mOpenBonusPopup;
}
