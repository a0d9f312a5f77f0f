using System;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// The cup (challenge) state: the cup class table, the class the player picked, the chances left and the level
/// limit per class, and the T1 coupon count from the lobby polling.
/// </summary>
public class CupManager
{
	private static CupManager m_instance;

	public static CupManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new CupManager();
			return m_instance;
		}
	}

	private CupManager()
	{
	}

	public game_cup_class_table_info CupClassInfo = new game_cup_class_table_info();

	/// <summary>
	/// The class picked for the next cup race; -1 when none (or the cup has ended).
	/// </summary>
	public int SelectClassNo = -1;

	/// <summary>
	/// Chances left, by class number.
	/// </summary>
	public Dictionary<int, int> RemainChance = new Dictionary<int, int>();

	/// <summary>
	/// Player level needed, by class number.
	/// </summary>
	public Dictionary<int, int> LimitLv = new Dictionary<int, int>();

	public int t1CouponAcquireCnt;
}
