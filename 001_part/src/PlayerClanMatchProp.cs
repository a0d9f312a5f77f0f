using tellalix;

/// <summary>
/// Prop keys of the clan match race start requests and answers.
/// </summary>
public static class PlayerClanMatchProp
{
	public const short STEP_NO = prop.clan_match_season;
	public const short UNIQUE_NO = prop.uniq_no;
	public const short TRACK_NO = prop.track_uniq_no;
	public const short BASE_EXP = prop.exp_reward;
	public const short BASE_GOLD = prop.reward_coin;
	public const short HIRE_CARD_BONUS_1 = prop.team_bonus;
}
