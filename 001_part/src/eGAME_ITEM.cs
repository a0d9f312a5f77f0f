using tellalix;

/// <summary>
/// Item keys of a reward (game_item_info item table); any other key is a car card number.
/// </summary>
public enum eGAME_ITEM
{
	TROPHY = prop.trophy,
	COIN = prop.coin,
	COUPON = prop.gacha_point,
	/// <summary>
	/// No prop key names it; a key of its own.
	/// </summary>
	CLOVER = 316,
	CLANKEY = prop.clan_badge,
	AUTO_DRIVE_BATTERY = prop.battery,
	POWER = prop.gasoline_tank,

	EXP_1 = prop.expcard100,
	EXP_2 = prop.expcard500,
	EXP_3 = prop.expcard1000,
	EXP_4 = prop.expcard5000,
	EXP_5 = prop.expcard10000,

	JOKER_1 = prop.joker_card1,
	JOKER_2 = prop.joker_card2,
	JOKER_3 = prop.joker_card3,
	JOKER_4 = prop.joker_card4,
	JOKER_5 = prop.joker_card5,
	JOKER_6 = prop.joker_card6,

	/// <summary>
	/// Race items.
	/// </summary>
	ITEM_01 = prop.game_item_gold_ticket,
	ITEM_02 = prop.game_item_nitro_charger,
	ITEM_03 = prop.game_item_nitro_tank,
	ITEM_04 = prop.game_item_cheer,

	EVOLVE_ITEM = prop.game_item_evolve_base,
	BOX_CHOROQ = prop.game_item_evolve_choroq,
	BOX_ZENTEMEX = prop.game_item_evolve_kia,
	BOX_UNIQUE = prop.game_item_evolve_uniq,
	BOX_SPECIAL = prop.game_item_evolve_special,

	/// <summary>
	/// Exchange tickets by series (the message icon) and by grade (the reward text).
	/// </summary>
	EXCHANGE_TICKET_PARTS = 16010,
	EXCHANGE_TICKET_ZENTEMEX = 16020,
	EX_NORMAL_MIN = prop.exchange_ticket_normal3,
	EX_NORMAL_MIDDLE = prop.exchange_ticket_normal4,
	EX_NORMAL_MAX = prop.exchange_ticket_normal5,
	EX_NORMAL_BEST = prop.exchange_ticket_normal6,
	ZENTEMEX_EXCHANGE_A_CLASS = prop.exchange_ticket_kia4,
	ZENTEMEX_EXCHANGE_S_CLASS = prop.exchange_ticket_kia5,
	ZENTEMEX_EXCHANGE_SS_CLASS = prop.exchange_ticket_kia6,
	CRAZYCAR_EXCHANGE_A_CLASS = prop.exchange_ticket_choroq4,
	CRAZYCAR_EXCHANGE_S_CLASS = prop.exchange_ticket_choroq5,
	CRAZYCAR_EXCHANGE_SS_CLASS = prop.exchange_ticket_choroq6,
}
