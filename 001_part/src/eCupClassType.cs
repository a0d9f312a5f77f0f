/// <summary>
/// Cup numbers of the cup table (game_cup_no_table_info keys, CupManager.LimitLv keys). T1 is shown below the
/// soul cup's level and T1_SOUL from it on; SOUL names the level limit that splits them, the T1_SOUL cup's own.
/// </summary>
public enum eCupClassType
{
	CLASS_T1 = 1,
	CLASS_T1_SOUL = 7,
	SOUL = CLASS_T1_SOUL,
}
