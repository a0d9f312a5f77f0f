using tellalix;

/// <summary>
/// The race items a player can take into a race (item numbers).
/// </summary>
public class GameItemInfo
{
	public const short NITRO_CHARGER = prop.game_item_nitro_charger;
	public const short NITRO_TANK = prop.game_item_nitro_tank;
	public const short CHEER = prop.game_item_cheer;
}
