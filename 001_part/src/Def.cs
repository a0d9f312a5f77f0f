using System;

namespace Common
{
	/// <summary>
	/// Shared constants and settings of the client.
	/// </summary>
	public static class Def
	{
		/// <summary>
		/// Result value of an answer that succeeded.
		/// </summary>
		public const int SERVER_RESULT_SUCCESS = 1;

		/// <summary>
		/// Seconds a request may take before it counts as failed; the server info sets it.
		/// </summary>
		public static int requestTimeOut = 10;

		public static void SetTimeOut(int seconds)
		{
			requestTimeOut = seconds;
		}

		// ---- garage: grades, card types and fixed item numbers ----
		/// <summary>
		/// Car grades run 1..6 (the thousands digit of a car or card number).
		/// </summary>
		public const int MAX_CAR_GRADE = 6;
		public const int TOGGLE_GRADE_COUNT = 6;

		/// <summary>
		/// Card type = the last digit of a card number.
		/// </summary>
		public const short CARD_TYPE_NORMAL = 1;
		public const short CARD_TYPE_UNIQUE = 2;
		public const short CARD_TYPE_EXP = 8;
		public const short CARD_TYPE_JOKER = 9;

		public const short EXP_ITEM_NO_L = tellalix.prop.expcard10000;
		public const short EXP_ITEM_NO_M = tellalix.prop.expcard5000;
		public const short EXP_ITEM_NO_S = tellalix.prop.expcard1000;
		public const short EXP_ITEM_NO_XS = tellalix.prop.expcard500;
		public const short EXP_ITEM_NO_XXS = tellalix.prop.expcard100;

		public const short JOKER_PARTS_ITEM_1 = tellalix.prop.joker_card1;
		public const short JOKER_PARTS_ITEM_2 = tellalix.prop.joker_card2;
		public const short JOKER_PARTS_ITEM_3 = tellalix.prop.joker_card3;
		public const short JOKER_PARTS_ITEM_4 = tellalix.prop.joker_card4;
		public const short JOKER_PARTS_ITEM_5 = tellalix.prop.joker_card5;
		public const short JOKER_PARTS_ITEM_6 = tellalix.prop.joker_card6;

		/// <summary>
		/// Brand digit (the hundreds digit of a car number) of the Zentemex (Kia) cars.
		/// </summary>
		public const int CBT_ZENTEMEX = 2;

		/// <summary>
		/// Platform hub country groups (GameManager.cylarixCountryGroup): the default group keeps the first
		/// regional car name.
		/// </summary>
		public const short CYLARIX_COUNTRY_DEFAULT = 1;
		public const short CYLARIX_COUNTRY_MIDDLE = 2;

		/// <summary>
		/// Evolve booster items (money kinds).
		/// </summary>
		public const short BUSTER_ZENTEMEX = tellalix.prop.game_item_evolve_kia;
		public const short BUSTER_CHOROK = tellalix.prop.game_item_evolve_choroq;
		public const short BUSTER_UNIQUE = tellalix.prop.game_item_evolve_uniq;
		public const short BUSTER_SPECIAL = tellalix.prop.game_item_evolve_special;

		// ---- garage: prop keys of requests, answers and tables ----
		/// <summary>
		/// The flag every request sets to 1 (the same slot as player_request_info_PropKey.REQUEST_GEMVIRTUAL_USED).
		/// </summary>
		public const short PLAYER_REQUEST_KIND = tellalix.prop.compressing;
		public const short PLAYER_REQUEST_COST = tellalix.prop.cost_coin;
		public const short PLAYER_REQUEST_TARGET_CARNO = tellalix.prop.car_no;
		public const short PLAYER_REQUEST_ITEM_CARNO = tellalix.prop.card_no;
		public const short PLAYER_REQUEST_ITEM_COUNT = tellalix.prop.item_count;
		public const short PLAYER_REQUEST_BOOSTER_ITEM = tellalix.prop.with_evolve_item_no;
		public const short PLAYER_REQUEST_VALUE = tellalix.prop.gasoline_tank;
		public const short PLAYER_REQUEST_STEP = tellalix.prop.ext_tutorial;
		public const short PLAYER_REQUEST_TUTORIAL = tellalix.prop.tutorial;
		public const short PLAYER_REQUEST_GOOGLE_ACHIEVEMENT = tellalix.prop.google_achieve_no;
		public const short PLAYER_REQUEST_RESULT_CARNO = tellalix.prop.car_no;
		public const short PLAYER_REQUEST_RESULT_ONLOAD_CARNO = tellalix.prop.lineup_on;
		public const short PLAYER_REQUEST_RESULT_OFFLOAD_CARNO = tellalix.prop.lineup_off;
		public const short PLAYER_REQUEST_RESULT_ONLOAD_RAIN_CARNO = tellalix.prop.lineup_onrain;
		public const short PLAYER_REQUEST_RESULT_OFFLOAD_RAIN_CARNO = tellalix.prop.lineup_offrain;
		/// <summary>
		/// The rent car answer's used and maximum rent counts (GarageDataManager.RequestRentCarList hands them
		/// on as the used and maximum counts).
		/// </summary>
		public const short PLAYER_REQUEST_RENTED_FUEL = tellalix.prop.clan_rent_count;
		public const short PLAYER_REQUEST_RENT_DELTA = tellalix.prop.clan_max_rent_count;

		public const short PLAYER_CAR_INFO_LV = tellalix.prop.car_lv;
		public const short PLAYER_CAR_INFO_MAX_LEVEL = tellalix.prop.car_max_lv;
		public const short PLAYER_CAR_INFO_TOTAL_EXP = tellalix.prop.car_exp;
		public const short PLAYER_CARD_INFO_COUNT = tellalix.prop.card_count;
		public const short CLAN_RENT_CAR_INFO_CARNO = tellalix.prop.title_car_no;

		/// <summary>
		/// Card table: the card's base price (sell price, tuning cost and exp are worked out from it).
		/// </summary>
		public const short CARD_INFO_PRICE = tellalix.prop.card_basis;
		/// <summary>
		/// Car level table: the total exp a level starts at.
		/// </summary>
		public const short CAR_LEVEL_INFO_MIN_EXP = tellalix.prop.car_exp;
		/// <summary>
		/// Car table: 1 when the car runs on road, road in rain, off road, off road in rain.
		/// </summary>
		public const short CAR_INFO_WRT = tellalix.prop.onroad_spec;
		public const short CAR_INFO_SRT = tellalix.prop.onroadrain_spec;
		public const short CAR_INFO_OWT = tellalix.prop.offroad_spec;
		public const short CAR_INFO_OST = tellalix.prop.offroadrain_spec;
		/// <summary>
		/// Gasoline table (by grade): the gasoline a race uses.
		/// </summary>
		public const short OPEN_GASOLINE_ROULTETTE_LENGTH = tellalix.prop.consume_count;

		/// <summary>
		/// Game configuration: evolve cost and evolve item count by grade.
		/// </summary>
		public const short SYS_CONFIG_EVOLVE_N_COST = tellalix.prop.evolve_coin_count1;
		public const short SYS_CONFIG_EVOLVE_SR_COST = tellalix.prop.evolve_coin_count2;
		public const short SYS_CONFIG_EVOLVE_SSR_COST = tellalix.prop.evolve_coin_count3;
		public const short SYS_CONFIG_EVOLVE_WXS_COST = tellalix.prop.evolve_coin_count4;
		public const short SYS_CONFIG_EVOLVE_WX_COST = tellalix.prop.evolve_coin_count5;
		public const short SYS_CONFIG_EVOLVE_N_ITEM_COUNT = tellalix.prop.evolve_base_count1;
		public const short SYS_CONFIG_EVOLVE_SR_ITEM_COUNT = tellalix.prop.evolve_base_count2;
		public const short SYS_CONFIG_EVOLVE_SSR_ITEM_COUNT = tellalix.prop.evolve_base_count3;
		public const short SYS_CONFIG_EVOLVE_WXS_ITEM_COUNT = tellalix.prop.evolve_base_count4;
		public const short SYS_CONFIG_EVOLVE_WX_ITEM_COUNT = tellalix.prop.evolve_base_count5;
	}
}
