using System.Collections.Generic;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The player's daily quests. The event polling and the quest cancel give the whole table (SetQuestTable);
/// a race answer gives the table after the race (SetNewQuestTable), and the quests whose progress or done flag
/// moved in it are kept for the floating quest list (GetChangedTable).
/// </summary>
public class DailyQuestManager
{
	private static DailyQuestManager m_instance;

	public static DailyQuestManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new DailyQuestManager();
			return m_instance;
		}
	}

	private DailyQuestManager()
	{
	}

	private player_daily_quest_table_info m_questTable = new player_daily_quest_table_info();
	private Dictionary<int, player_daily_quest_info> m_changedTable = new Dictionary<int, player_daily_quest_info>();

	public player_daily_quest_table_info QuestTable
	{
		get { return m_questTable; }
	}

	public void SetQuestTable(player_daily_quest_table_info table)
	{
		m_questTable = new player_daily_quest_table_info(table);
		m_changedTable.Clear();
	}

	/// <summary>
	/// Takes the table after a race; the quests that are new or whose progress or done flag changed become the
	/// changed table.
	/// </summary>
	public void SetNewQuestTable(player_daily_quest_table_info table)
	{
		Dictionary<int, player_daily_quest_info> changed = new Dictionary<int, player_daily_quest_info>();
		foreach (KeyValuePair<int, player_daily_quest_info> quest in table.GetTableInfo()) {
			player_daily_quest_info before;
			if (!m_questTable.GetTableInfo(quest.Key, out before)
			    || before.GetPropTable(prop.complete_count) != quest.Value.GetPropTable(prop.complete_count)
			    || before.GetPropTable(prop.daily_quest_done) != quest.Value.GetPropTable(prop.daily_quest_done))
				changed[quest.Key] = quest.Value;
		}
		m_questTable = new player_daily_quest_table_info(table);
		m_changedTable = changed;
	}

	/// <summary>
	/// The quests the last race moved; empty when none did.
	/// </summary>
	public Dictionary<int, player_daily_quest_info> GetChangedTable()
	{
		return m_changedTable;
	}

	/// <summary>
	/// Whether a quest is still open (not done).
	/// </summary>
	public bool IsQuestExist()
	{
		foreach (KeyValuePair<int, player_daily_quest_info> quest in m_questTable.GetTableInfo()) {
			if (quest.Value.GetPropTable(prop.daily_quest_done) != 1)
				return true;
		}
		return false;
	}
}
