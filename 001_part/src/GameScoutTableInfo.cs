using System;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// The scout (crew gacha) table: one game_scout_info per scout type.
/// </summary>
public class GameScoutTableInfo
{
	private Dictionary<short, game_scout_info> scoutTable = new Dictionary<short, game_scout_info>();

	/// <summary>
	/// False, and value unchanged, when the type is not in the table.
	/// </summary>
	public bool GetScoutTable(short key, ref game_scout_info value)
	{
		game_scout_info found;
		if (!scoutTable.TryGetValue(key, out found))
			return false;
		value = found;
		return true;
	}

	public void SetScoutTable(short key, game_scout_info value)
	{
		scoutTable[key] = value;
	}
}
