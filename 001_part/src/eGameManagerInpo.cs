using tellalix;

/// <summary>
/// Prop keys of the manager crew's level stats (game_crew_level_stat_info), in 1/10000.
/// </summary>
public enum eGameManagerInpo : short
{
	/// <summary>
	/// Share of the refuel coin cost the manager takes off.
	/// </summary>
	MANAGER_GAS_COIN_REMUNERATION = prop.gasoline_bonus,
}
