using tellalix;

/// <summary>
/// Prop keys of the expert cup race start request and answer.
/// </summary>
public static class GameExpertCupProp
{
	public const short CUP_NO = prop.cup_no;
	public const short CAR_LEVEL = prop.car_lv;
	public const short CUP_LEVEL = prop.recommend_level;
	public const short CUP_CHALLENGE_LEFT_COUNT = prop.remain_chance;
	public const short SERVER_KEY = prop.server_key;
}
