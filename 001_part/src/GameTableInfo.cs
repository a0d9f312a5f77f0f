using System;
using System.Collections.Generic;

/// <summary>
/// One row of a game table kept by DataManager (a card's price, a car level's exp, a grade's gasoline use):
/// values by prop key, 0 for a key the row lacks.
/// </summary>
public class GameTableInfo
{
	private Dictionary<short, int> propTable = new Dictionary<short, int>();

	public int GetPropTable(short key)
	{
		int value = 0;
		propTable.TryGetValue(key, out value);
		return value;
	}

	public void SetPropTable(short key, int value)
	{
		propTable[key] = value;
	}
}
