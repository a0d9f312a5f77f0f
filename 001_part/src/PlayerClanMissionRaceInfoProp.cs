using tellalix;

/// <summary>
/// Prop keys of the clan mission race start request.
/// </summary>
public static class PlayerClanMissionRaceInfoProp
{
	public const short CLAN_LOSE_COUNT = prop.clan_mission_lose_count;
}
