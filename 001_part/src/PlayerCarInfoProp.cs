using tellalix;

/// <summary>
/// Prop keys of a player car as the race starts send them.
/// </summary>
public static class PlayerCarInfoProp
{
	public const short LEVEL = prop.car_lv;
	public const short PLACE_TEAM_CARD_NO = prop.raw_card_no;
}
