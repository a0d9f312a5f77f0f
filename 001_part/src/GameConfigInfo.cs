using System;
using tellalix;

/// <summary>
/// The game's configuration values (DataManager.gameConfigInfo), by prop key.
/// </summary>
public class GameConfigInfo : GameTableInfo
{
	public enum PropName : short
	{
		BATTERY_CHARGE_CYCLE = prop.battery_charge_term,
		BATTERY_MAX_CNT = prop.battery_charge_max,
	}
}
