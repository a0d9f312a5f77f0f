/// <summary>
/// The kind of race in RaceData.raceMode. The stage modes (Normal to Reverse) come from the server's
/// mode number (RaceModeIndex); the others from the menu that started the race.
/// </summary>
public enum RaceMode
{
	Normal,
	TimeExtend,
	Elimination,
	Boss,
	Reverse,
	ClanMission,
	League,
	Cup,
	ClanAttack,
	ClanDefence,
	ClanRecord,
	Practice,
	QuickRace,
	BlueTooth,
	StatTest,
}
