using System;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The player's money and progress as the screens read them. Money and level come from DataManager's cache;
/// the progress values are set by the login and race answers.
/// </summary>
public class PlayerDataManager
{
	private static PlayerDataManager m_instance;

	public static PlayerDataManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new PlayerDataManager();
			return m_instance;
		}
	}

	private PlayerDataManager()
	{
	}

	public int bonusCoinPercentage;

	public int game_league_progress;
	public int game_cup_progress;
	public int game_clan_progress;
	public int old_gameLeagueProgress;
	public int old_gameCupProgress;
	public int old_gameClanProgress;

	/// <summary>
	/// Highest clan mission open to the player; -1 while the player has no clan.
	/// </summary>
	public int maxClanMissionNo = -1;

	/// <summary>
	/// The player's money as every request sends it.
	/// </summary>
	public player_money_info Get_player_money_info()
	{
		player_money_info money = new player_money_info();
		foreach (KeyValuePair<short, int> kv in DataManager.instance.moneyInfoDic)
			money.SetPropTable(kv.Key, kv.Value);
		return money;
	}

	public int GetPlayerCoin()
	{
		return DataManager.instance.playerCoin;
	}

	/// <summary>
	/// Gems (trophies).
	/// </summary>
	public int GetPlayerStar()
	{
		return GetPlayerItemCount(prop.trophy);
	}

	public int GetPlayerLevel()
	{
		return DataManager.instance.playerLv;
	}

	public int GetPlayerExp()
	{
		return DataManager.instance.playerExp;
	}

	/// <summary>
	/// Evolve items.
	/// </summary>
	public int GetPlayerEvolve()
	{
		return GetPlayerItemCount(prop.game_item_evolve_base);
	}

	public int GetPlayerGasolineTank()
	{
		return GetPlayerItemCount(prop.gasoline_tank);
	}

	/// <summary>
	/// How many of an item (a money kind) the player has; 0 if none.
	/// </summary>
	public int GetPlayerItemCount(short itemNo)
	{
		int count = 0;
		DataManager.instance.moneyInfoDic.TryGetValue(itemNo, out count);
		return count;
	}

	/// <summary>
	/// Share of the way from this level's exp to the next level's (0..1); the level table gives each level's
	/// starting exp under player_exp. 0 when the table lacks either level.
	/// </summary>
	public float GetPlayerExpSlider()
	{
		Dictionary<short, game_player_level_info> table = DataManager.instance.gamePlayerLevelInfo;
		int level = GetPlayerLevel();
		game_player_level_info current, next;
		if (!table.TryGetValue((short)level, out current) || !table.TryGetValue((short)(level + 1), out next))
			return 0f;
		int from = current.GetPropTable(prop.player_exp);
		int to = next.GetPropTable(prop.player_exp);
		if (to <= from)
			return 0f;
		return Math.Min(1f, Math.Max(0f, (float)(GetPlayerExp() - from) / (to - from)));
	}
}
