using tellalix;

/// <summary>
/// Prop keys of the cup race start request and answer.
/// </summary>
public static class PlayerCupChallengeInfoProp
{
	public const short AUTO_RELOAD = prop.compressing;
	public const short CUP_CLASS_NO = prop.class_no;
	public const short CUP_NO = prop.cup_no;
	public const short CAR_NO = prop.car_no;
	public const short CAR_LEVEL = prop.car_lv;
	public const short CUP_LEVEL = prop.recommend_level;
	public const short CUP_CHALLENGE_LEFT_COUNT = prop.remain_chance;
	public const short CUP_BOOSTER = prop.auto_play;
	public const short SERVER_KEY = prop.server_key;
}
