using System;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// The expert cup state: the expert class table, the class the player picked and the chances left per class.
/// </summary>
public class ExpertCupManager
{
	private static ExpertCupManager m_instance;

	public static ExpertCupManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new ExpertCupManager();
			return m_instance;
		}
	}

	private ExpertCupManager()
	{
	}

	public game_expert_cup_class_table_info CupClassInfo = new game_expert_cup_class_table_info();

	/// <summary>
	/// The class picked for the next expert cup race; -1 when none (or the cup has ended).
	/// </summary>
	public int SelectClassNo = -1;

	/// <summary>
	/// Chances left, by class number.
	/// </summary>
	public Dictionary<int, int> RemainChance = new Dictionary<int, int>();

	/// <summary>
	/// True while the cup being played is an expert cup (the race was started in expert challenge mode).
	/// </summary>
	public bool isExpertCup
	{
		get { return GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE; }
	}
}
