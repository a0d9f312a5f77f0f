using tellalix;

/// <summary>
/// Prop keys of the clan mission race start request and answer.
/// </summary>
public static class PlayerCountryInfoProp
{
	public const short MISSION_NO = prop.clan_mission_no;
	public const short BASE_RACE_EXP = prop.exp_reward;
	public const short BASE_RACE_WIN_CASH = prop.reward_coin;
	public const short HIRE_CARD_BONUS_1 = prop.team_bonus;
}
