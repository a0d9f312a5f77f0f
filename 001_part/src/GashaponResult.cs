using tellalix;

/// <summary>
/// What a gacha or quest reward is (the reward_no of a daily quest).
/// </summary>
public class GashaponResult
{
	public enum RcvType
	{
		CUP_REWARD = prop.trophy,
		ENTRY_TICKET = prop.gacha_point,
		COIN = prop.coin,
		CLOVER = prop.clover,
		EVOCOIN = prop.game_item_evolve_base,
	}
}
