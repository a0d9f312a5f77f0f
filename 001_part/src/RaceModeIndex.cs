/// <summary>
/// The server's stage mode numbers (prop mode_no of a stage or mission race).
/// </summary>
public enum RaceModeIndex
{
	NORMAL = 1,
	TIME_EXTEND = 2,
	ELIMINATION = 3,
	BOSS = 4,
	REVERSE = 5,
}
