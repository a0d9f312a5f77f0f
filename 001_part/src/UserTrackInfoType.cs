/// <summary>
/// RaceData.wrongWay: REVERSE means the player drives against the others.
/// </summary>
public enum UserTrackInfoType
{
	NORMAL = 0,
	REVERSE = 1,
}
