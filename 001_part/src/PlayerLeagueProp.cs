using tellalix;

/// <summary>
/// Prop keys of the league and clan race start requests and answers.
/// </summary>
public static class PlayerLeagueProp
{
	public const short leagueno = prop.league_no;
	public const short trackno = prop.track_no;
	public const short carno = prop.car_no;
	public const short vehiclecardno = prop.raw_card_no;
	public const short race_server_key = prop.server_key;
	public const short base_race_exp = prop.exp_reward;
	public const short base_race_win_cash = prop.reward_coin;
	public const short hire_card_bonus1 = prop.team_bonus;
	public const short league_current = prop.league_progress;
}
