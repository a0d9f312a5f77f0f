/*
 * Game-side model for the garage screens: it reads and derives card and car facts from the shared
 * DataManager tables, and it sends garage actions such as evolve, break, over-limit, compound,
 * tuning, build, sell, fuel, rent-car listing and title-car change to the server. Card numbers
 * encode facts by digit: the thousands digit is the grade, the hundreds digit is the brand, and
 * the last digit is the card type. Most helpers rebuild a sibling number as `cardNo / 10 * 10 +
 * type`. Each request fills a player_request_info, attaches the money info from PlayerDataManager,
 * marks the request kind as 1 and sends it through NetSender. On success the reply handler writes
 * the returned level, money, car and card tables back into DataManager and raises the matching
 * event or callback. On failure it raises errorResult.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;
using System;
using Common;

/// <summary>
/// Reached through the lazily created static `instance`. The events below are raised directly
/// without a null check, so a screen must subscribe before the server reply arrives.
/// </summary>
public class GarageDataManager
{
	public delegate void ChangeTitleCarSuccess ();

	public delegate void OverLimitResultSuccess (bool isUseUniqueCard);

	public delegate void BreakResultSuccess (Dictionary<short,int> cardDic);

	public delegate void SellCardSuccess ();

	public delegate void BuildCardSuccess ();

	public delegate void ChargeGasolineSuccess ();

	public delegate void TuningResultSuccess ();

	public delegate void CompoundResultSuccess (short cardNo);

	public delegate void ErrorResult (int errorCode);

	/// <summary>
	/// Created on the first read of `instance` and reused for the process lifetime.
	/// </summary>
	static GarageDataManager m_instance;

	/// <summary>
	/// Captured once in the constructor, so DataManager.instance must already exist before
	/// GarageDataManager.instance is first read.
	/// </summary>
	DataManager dataMan;

	public event ChangeTitleCarSuccess	changeTitleCarSuccess;
	public event OverLimitResultSuccess	overLimitResultSuccess;
	public event BreakResultSuccess		breakResultSuccess;
	public event SellCardSuccess			sellCardSuccess;
	public event BuildCardSuccess			buildCardSuccess;
	public event ChargeGasolineSuccess	chargeGasolineSuccess;
	public event TuningResultSuccess		tuningResultSuccess;
	public event CompoundResultSuccess	compoundResultSuccess;
	public event ErrorResult				errorResult;

	public GarageDataManager ()
	{
		this.dataMan = DataManager.instance;
	}

	public List<long> rentCarUserList {
		get {
			return mRentCarUserList;
		}
	}

	public Dictionary<long,player_clan_rent_car_info> rentCarTableDic {
		get {
			return mRentCarTableDic;
		}
	}

	public static GarageDataManager instance {
		get {
			if (m_instance == null)
				m_instance = new GarageDataManager ();
			return m_instance;
		}
	}

	public static int carAnimationEffectType = 0;
	public static short targetEffectCarNo = 0;
	public static short tuningCarNoFromMain = 0;

	#region ZENTEMEX

	/// <summary>
	/// Keyed by the car number whose last digit is 1. Each array holds regional name variants, and
	/// GetZentemexCarName picks one by index, so every index used there must exist in the array for
	/// that key.
	/// </summary>
	static Dictionary<short, object> carNameDic = new Dictionary<short, object> {
		{ 4281, new string[]{"Morning", "Picanto"} },
		{ 4301, new string[]{"Ray"} },
		{ 4291, new string[]{"Pride", "K2", "Rio"} },
		{ 4231, new string[]{"K3", "Cerato", "Pro_Cee`d GT", "Forte"} },
		{ 5221, new string[]{"K5", "Optima"} },
		{ 5211, new string[]{"K7", "Cadenza"} },
		{ 6201, new string[]{"K9", "Quoris", "K900"} },
		{ 5241, new string[]{"Soul"} },
		{ 5271, new string[]{"Sportage"} },
		{ 5261, new string[]{"Sorento"} },
		{ 6251, new string[]{"Mohave", "Borrego"} },
	};

	public static string GetCarName (short cardNo)
	{
		// Drops the type digit and forces it to 1, so every card variant of a car maps to one key;
		// for example, 5222 and 5221 both become 5221.
		short carNo = (short)((cardNo / 10 * 10) + 1);

		// Only the brand digit selects the localized table. Other brands, and Zentemex cars missing
		// from carNameDic, fall back to a key such as "CAR_NAME_4281", which is returned without
		// passing through Localization.
		if (GetCarBrand (carNo) == Def.CBT_ZENTEMEX) {
			if (carNameDic.ContainsKey (carNo) == true) {
				return GetZentemexCarName (carNo);
			} else {
				return "CAR_NAME_" + carNo;
			}
		} else {
			return "CAR_NAME_" + carNo;
		}
	}

	/// <summary>
	/// Callers check carNameDic first, so the cast and lookup cannot miss. The default country
	/// group always gets index 0, and other groups go through the per-car switch on the two-letter
	/// country code.
	/// </summary>
	static string GetZentemexCarName (short carNo)
	{
		string[] name = (string[])carNameDic [carNo];
		string countryCode = AuthConnector.instance.CountryCode;
		short countryGroup = GameManager.cylarixCountryGroup;

		if (countryGroup == Def.CYLARIX_COUNTRY_DEFAULT) {
			return name [0];
		} else {
			switch (carNo) {
			case 4281: {
					if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN" || countryCode == "CL" || countryCode == "VN" || countryCode == "HK")
						return name [0];
					else
						return name [1];
				}
			case 4291: {
					if (countryCode == "KR" || countryCode == "JP")
						return name [0];
					else if (countryCode == "CN")
						return name [1];
					else
						return name [2];
				}
			// The only case that also consults the country group: outside the listed codes, the
			// middle group splits between index 3 and index 1, and any other group gets index 2.
			case 4231: {
					if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN")
						return name [0];
					else if (countryGroup == Def.CYLARIX_COUNTRY_MIDDLE) {
						if (countryCode == "US" || countryCode == "CA")
							return name [3];
						else
							return name [1];
					} else
						return name [2];
				}
			case 5221: {
					if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN")
						return name [0];
					else
						return name [1];
				}
			case 5211: {
					if (countryCode == "KR" || countryCode == "JP")
						return name [0];
					else
						return name [1];
				}
			case 6201: {
					if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN")
						return name [0];
					else if (countryCode == "US")
						return name [2];
					else
						return name [1];
				}
			case 5241:
			case 5261:
			case 5271:
				return name [0];

			case 6251: {
					if (countryCode == "US" || countryCode == "CA" || countryCode == "CN")
						return name [1];
					else
						return name [0];
				}
			default:
				return name [0];
			}
		}
	}

	#endregion

	public static string GetCardBGName (short cardNo)
	{
		// Rebuilds the number with the unique type digit; the card is unique exactly when that
		// changes nothing.
		int carNo = (int)((cardNo / 10 * 10) + Def.CARD_TYPE_UNIQUE);

		if (cardNo == carNo) {
			return "card_special";
		} else {
			return "card_normal";
		}
	}

	/// <summary>
	/// 卡牌专用滚动到框中心显示颜色（区分普通卡牌）
	/// </summary>
	public static string GetScrollCardIconName (short cardNo)
	{
		int carNo = (int)((cardNo / 10 * 10) + Def.CARD_TYPE_UNIQUE);
		
		if (cardNo == carNo) {
			return "grge_sell_count_wing_sp";
		} else {
			return "grge_sell_count_wing_nm";
		}
	}

	/// <summary>
	/// Only type codes 0 to 3 have their own sprite; any other value falls back to the default
	/// sprite name.
	/// </summary>
	public static string GetCarTypeIconSpriteName (int carType)
	{
		switch (carType) {
		case 0:
			return "comm_trac_m_info3";
		case 1:
			return "comm_trac_m_info1";
		case 2:
			return "comm_trac_m_info2";
		case 3:
			return "comm_trac_m_info0";
		default:
			return "comm_trac_m_info6";
		}
	}

	/// <summary>
	/// Only `reverse == 2` changes the result, by appending the localized reverse suffix. `rain`
	/// and `hurdle` are accepted but not read.
	/// </summary>
	public static string GetTrackName (int trackNo, int reverse, int rain, int hurdle)
	{
		string reverseText = string.Empty;
		if (reverse == 2) {
			reverseText = Localization.Localize ("TN_ADD_REVERSE");
		}
		return Localization.Localize ("TRACK_NAME_" + trackNo) + reverseText;
	}

	/// <summary>
	/// Same last-digit test as GetCardBGName: true only when `cardNo % 10` equals the unique type.
	/// </summary>
	public static bool IsUniqueCard (short cardNo)
	{
		int carNo = (int)((cardNo / 10 * 10) + Def.CARD_TYPE_UNIQUE);

		if (carNo == cardNo)
			return true;
		else
			return false;
	}

	/// <summary>
	/// A parts card must exist in the static game card table and have a type digit other than
	/// normal, joker or exp. Unknown numbers return false before the digit is checked.
	/// </summary>
	public bool IsPartsCard (short cardNo)
	{
		if (dataMan.gameCardDictionary.ContainsKey (cardNo)) {
			if (cardNo % 10 != Def.CARD_TYPE_NORMAL &&
			   cardNo % 10 != Def.CARD_TYPE_JOKER &&
			   cardNo % 10 != Def.CARD_TYPE_EXP) {

				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Matches only the five exact exp item numbers and does not look at the type digit.
	/// </summary>
	public static bool IsExpCard (short cardNo)
	{
		if (cardNo == Def.EXP_ITEM_NO_L ||
		    cardNo == Def.EXP_ITEM_NO_M ||
		    cardNo == Def.EXP_ITEM_NO_S ||
		    cardNo == Def.EXP_ITEM_NO_XS ||
		    cardNo == Def.EXP_ITEM_NO_XXS)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Maps each of the five exp items to its point value. Any other card yields 0, so callers can
	/// add the result without checking IsExpCard first.
	/// </summary>
	public static int GetExpValue (short cardNo)
	{
		switch (cardNo) {
		case Def.EXP_ITEM_NO_L:
			return 10000;
		case Def.EXP_ITEM_NO_M:
			return 5000;
		case Def.EXP_ITEM_NO_S:
			return 1000;
		case Def.EXP_ITEM_NO_XS:
			return 500;
		case Def.EXP_ITEM_NO_XXS:
			return 100;
		default:
			return 0;
		}
	}

	public static bool IsJokerCard (short cardNo)
	{
		if (cardNo == Def.JOKER_PARTS_ITEM_1 ||
		    cardNo == Def.JOKER_PARTS_ITEM_2 ||
		    cardNo == Def.JOKER_PARTS_ITEM_3 ||
		    cardNo == Def.JOKER_PARTS_ITEM_4 ||
		    cardNo == Def.JOKER_PARTS_ITEM_5 ||
		    cardNo == Def.JOKER_PARTS_ITEM_6
		   )
			return true;
		else
			return false;
	}

	/// <summary>
	/// Inserts the card's grade, which is its thousands digit, into the localized joker template.
	/// Non-joker numbers get an empty string.
	/// </summary>
	public static string GetJokerPartsName (short cardNo)
	{
		switch (cardNo) {
		case Def.JOKER_PARTS_ITEM_1:
		case Def.JOKER_PARTS_ITEM_2:
		case Def.JOKER_PARTS_ITEM_3:
		case Def.JOKER_PARTS_ITEM_4:
		case Def.JOKER_PARTS_ITEM_5:
		case Def.JOKER_PARTS_ITEM_6:
			return string.Format (Localization.Localize ("LUI_JOKER_PARTS"), ((int)(cardNo / 1000)).ToString ());
		default:
			return string.Empty;
		}
	}

	public static string GetExpPartsName (short cardNo)
	{
		switch (cardNo) {
		case Def.EXP_ITEM_NO_L:
			return Localization.Localize ("LUI_EXP_PARTS_10000");
		case Def.EXP_ITEM_NO_M:
			return Localization.Localize ("LUI_EXP_PARTS_5000");
		case Def.EXP_ITEM_NO_S:
			return Localization.Localize ("LUI_EXP_PARTS_1000");
		case Def.EXP_ITEM_NO_XS:
			return Localization.Localize ("LUI_EXP_PARTS_500");
		case Def.EXP_ITEM_NO_XXS:
			return Localization.Localize ("LUI_EXP_PARTS_100");
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Unlike GetExpPartsName, these labels are fixed literals and are not localized.
	/// </summary>
	public static string GetExpName (short cardNo)
	{
		switch (cardNo) {
		case Def.EXP_ITEM_NO_L:
			return "10,000 EXP";
		case Def.EXP_ITEM_NO_M:
			return "5,000 EXP";
		case Def.EXP_ITEM_NO_S:
			return "1,000 EXP";
		case Def.EXP_ITEM_NO_XS:
			return "500 EXP";
		case Def.EXP_ITEM_NO_XXS:
			return "100 EXP";
		default:
			return "Unknown EXP";
		}
	}

	/// <summary>
	/// Returns the current level from the player's owned-car table, or 0 when the car is not owned;
	/// AllCarSortList relies on this for ordering.
	/// </summary>
	public int GetCarLevel (short itemNo)
	{
		if (dataMan.playerCarDictionary.ContainsKey (itemNo)) {
			return dataMan.playerCarDictionary [itemNo].GetPropTable (Def.PLAYER_CAR_INFO_LV);
		} else {
			return 0;
		}
	}

	public bool IsExistCar (short carNo)
	{
		if (dataMan.playerCarDictionary.ContainsKey (carNo)) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Goes through GetPlayerCardInfo and gives the same result as GetCarCardCount: the owned
	/// count, or 0 when the card is absent.
	/// </summary>
	public int GetCardCount (short itemNo)
	{
		player_card_info pcd = GetPlayerCardInfo (itemNo);
		if (pcd != null) {
			return pcd.GetPropTable (Def.PLAYER_CARD_INFO_COUNT);
		} else {
			return 0;
		}
	}

	public int GetCarCardCount (short itemNo)
	{
		if (dataMan.playerCardDictionary.ContainsKey (itemNo)) {
			return dataMan.playerCardDictionary [itemNo].GetPropTable (Def.PLAYER_CARD_INFO_COUNT);
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Scans owned cards for a joker-type card whose thousands digit equals the car's grade and
	/// returns that card's count. If more than one matches, the first in dictionary enumeration
	/// order wins. It returns 0 when none is held.
	/// </summary>
	public int GetJokerCardCount (short carNo)
	{
		int grade = GetCarGrade (carNo);
		int jokerCount = 0;
		foreach (KeyValuePair<short, player_card_info> kvp in dataMan.playerCardDictionary) {
			if (kvp.Key % 10 == Def.CARD_TYPE_JOKER) {
				int jg = (int)(kvp.Key / 1000);
				if (grade == jg) {
					return dataMan.playerCardDictionary [kvp.Key].GetPropTable (Def.PLAYER_CARD_INFO_COUNT);
				}
			}
		}
		
		return jokerCount;
	}

	/// <summary>
	/// Same scan as GetJokerCardCount but returns the card number. -1 signals that no joker of that
	/// grade is owned.
	/// </summary>
	public short GetJokerCardNo (int grade)
	{
		foreach (KeyValuePair<short, player_card_info> kvp in dataMan.playerCardDictionary) {
			if (kvp.Key % 10 == Def.CARD_TYPE_JOKER) {
				int jg = (int)(kvp.Key / 1000);
				if (grade == jg) {
					return kvp.Key;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Doubles the card's table price, then subtracts a crew discount given in hundredths of a
	/// percent. Price 1000 with crewPlus 1500 gives 2000 - 300 = 1700. The lookup throws if the
	/// card is not in the game card table.
	/// </summary>
	public int GetOverLimiteCost (short carNo, int crewPlus)
	{
		int originPrice = dataMan.gameCardDictionary [carNo].GetPropTable (Def.CARD_INFO_PRICE) * 2;
		return (int)(originPrice - (originPrice * (crewPlus / 10000f)));
	}

	public int GetMinExpect (int lvl)
	{
		if (dataMan.carLevelTableDic.ContainsKey ((short)lvl)) {
			return dataMan.carLevelTableDic [(short)lvl].GetPropTable (Def.CAR_LEVEL_INFO_MIN_EXP);
		} else {
			return 0;
		}
	}

	/// <summary>
	/// The opposite of GetOverLimiteCost: the crew value raises the price. Price 1000 with crewPlus
	/// 500 gives 1000 + 50 = 1050.
	/// </summary>
	public int GetCardPrice (short cardNo, int crewPlus)
	{
		int originPrice = dataMan.gameCardDictionary [cardNo].GetPropTable (Def.CARD_INFO_PRICE);
		return (int)(originPrice + (originPrice * (crewPlus / 10000f)));
	}

	/// <summary>
	/// Estimates the break reward only for an owned car, and returns 0 otherwise. The reward is 70%
	/// of total exp plus table price, plus a crew bonus on that base. Both parts are truncated
	/// separately through float arithmetic.
	/// </summary>
	public int GetExpectBreakExp (short carNo, int crewPlus)
	{
		int price = 0;
		if (dataMan.playerCarDictionary.ContainsKey (carNo) == true) {
			player_car_info pci = GetPlayerCarInfo (carNo);
			int expValue = (int)pci.GetPropTable (Def.PLAYER_CAR_INFO_TOTAL_EXP);
			int carPrice = (int)dataMan.gameCardDictionary [carNo].GetPropTable (Def.CARD_INFO_PRICE);
			int crewCreditPlus = (int)((expValue + carPrice) * 0.7f * (crewPlus / 10000f));
			price = (int)((expValue + carPrice) * 0.7f + crewCreditPlus);

			// Results under 100 are raised to 100. Anything larger is cut down to a whole hundred,
			// so an estimate of 2310 becomes 2300.
			if (price < 100) {
				price = 100;
			} else {
				int remainValue = price % 100;
				price -= remainValue;
			}
		}
		return price;
	}

	#region EXPROT FUNCTIONS

	/// <summary>
	/// Thousands digit, so 5221 gives grade 5.
	/// </summary>
	public static int GetCarGrade (short itemNo)
	{
		return itemNo / 1000;
	}

	/// <summary>
	/// Hundreds digit, so 5221 gives (52 % 10) = brand 2.
	/// </summary>
	public static int GetCarBrand (short itemNo)
	{
		return (itemNo / 100) % 10;
	}

	/// <summary>
	/// Differs from GetCarName in two ways: it normalises the last digit to CARD_TYPE_NORMAL rather
	/// than to a literal 1, and it localizes the fallback key instead of returning it raw.
	/// </summary>
	public static string GetCardName (int cardNo)
	{
		short carNo = (short)(cardNo / 10 * 10 + Def.CARD_TYPE_NORMAL);
		if (GetCarBrand (carNo) == Def.CBT_ZENTEMEX) {
			if (carNameDic.ContainsKey (carNo) == true) {
				return GetZentemexCarName (carNo);
			} else {
				return Localization.Localize ("CAR_NAME_" + carNo);
			}
		} else {
			return Localization.Localize ("CAR_NAME_" + carNo);
		}
	}

	/// <summary>
	/// Exp and joker items are rejected by exact number before the table check, so they never count
	/// as car cards even though they are in the game card table.
	/// </summary>
	public bool IsValidCarCard (short cardNo)
	{
		if (IsExpCard (cardNo) || IsJokerCard (cardNo)) {
			return false;
		}
		
		if (dataMan.gameCardDictionary.ContainsKey (cardNo)) {
			return true;
		} else {
			return false;
		}
	}

	public int CalculateTuningCost (short carNo, short cardNo, int crewPlus)
	{
		int cost = 0;

		// This decimal constructor gives 2 with scale 2, which is 0.02. Each level above 1 adds 2%
		// to the parts price.
		decimal ratio = new decimal (2, 0, 0, false, 2);
		int currentLvl = dataMan.playerCarDictionary [carNo].GetPropTable (Def.PLAYER_CAR_INFO_LV);
		int partsPrice = dataMan.gameCardDictionary [cardNo].GetPropTable (Def.CARD_INFO_PRICE);
		// Cost is price × (1 + (level − 1) × 0.02) minus the same amount × crewPlus/10000. Price
		// 1000 at level 11 gives 1200, and crewPlus 1000 takes off 120, leaving 1080. The target
		// car must be owned and the card must be in the game table, or the lookups throw.
		cost = (int)((decimal)partsPrice * (new decimal (1) + (decimal)(currentLvl - 1) * ratio) - (decimal)partsPrice * (new decimal (1) + (decimal)(currentLvl - 1) * ratio) * (decimal)(crewPlus / 10000f));
		return cost;
	}

	public int CalculateTuningExp (short cardNo, int crewPlus)
	{
		int expValue = 0;
		
		// 7 with scale 1 is 0.7. It scales cardAbilityValue, which is fixed at 0 here, so the base
		// exp is just the card's table price.
		decimal ratio = new decimal (7, 0, 0, false, 1);
		int partsBasicValue = dataMan.gameCardDictionary [cardNo].GetPropTable (Def.CARD_INFO_PRICE);
		int cardAbilityValue = 0;
		expValue = (int)((decimal)partsBasicValue + ((decimal)cardAbilityValue * ratio));
		// The crew bonus is added and truncated before the unique doubling. Price 500 with
		// crewPlus 2000 gives 600, and a unique card then gives 1200.
		expValue += (int)(expValue * (crewPlus / 10000f));
		
		if (cardNo % 10 == Def.CARD_TYPE_UNIQUE) {
			expValue *= 2;
		}
		
		return expValue;
	}

	/// <summary>
	/// Assumes level keys run 1..Count without gaps. It returns one less than the first level whose
	/// minimum exp exceeds totalExp. With minimums 0, 100 and 300, a total of 150 yields 2. A total
	/// below level 1's minimum yields 0.
	/// </summary>
	public int GetExpectLevel (int totalExp)
	{
		for (int i = 1; i < dataMan.carLevelTableDic.Count + 1; i++) {
			if (totalExp < dataMan.carLevelTableDic [(short)i].GetPropTable (Def.CAR_LEVEL_INFO_MIN_EXP)) {
				return (i - 1);
			}
		}
		// Reached when totalExp meets every level's minimum, so the top level is returned.
		return dataMan.carLevelTableDic.Count;
	}

	/// <summary>
	/// Counts level-limit entries enumerated before the one whose key equals maxLvl. With keys 30,
	/// 40 and 50, a maxLvl of 40 gives 1. When no key matches, the whole entry count is returned.
	/// </summary>
	public int GetRentCarOverLimitCount (short carNo, int maxLvl)
	{
		int foundManningCount = 0;
		game_car_info carInfo = dataMan.carTableDic [carNo];
		Dictionary<short,game_car_level_limit_info> gclDic = carInfo.GetLevelLimitTableInfo ().GetLevelLimitTable ();
		foreach (KeyValuePair<short, game_car_level_limit_info> kvp in gclDic) {
			if (maxLvl == kvp.Key) {
				return foundManningCount;
			}
			foundManningCount++;
		}
		return foundManningCount;
	}

	/// <summary>
	/// Keeps the key of the last enumerated entry, so the table is expected to list its caps in
	/// rising order. An unknown car gives 0.
	/// </summary>
	public int GetFullMaxLevel (short carNo)
	{
		int carLvl = 0;
		if (dataMan.carTableDic.ContainsKey (carNo)) {
			game_car_info carInfo = dataMan.carTableDic [carNo];
			Dictionary<short,game_car_level_limit_info> gclDic = carInfo.GetLevelLimitTableInfo ().GetLevelLimitTable ();
			foreach (KeyValuePair<short, game_car_level_limit_info> kvp in gclDic) {
				carLvl = kvp.Key;
			}
		}
		
		return carLvl;
	}

	/// <summary>
	/// The first entry is the starting cap and is not a step, so three caps mean two possible
	/// over-limit steps. The car must be in carTableDic or the lookup throws.
	/// </summary>
	public int GetCarMaxOverLimitCount (short carNo)
	{
		game_car_info carInfo = dataMan.carTableDic [carNo];
		Dictionary<short,game_car_level_limit_info> gclDic = carInfo.GetLevelLimitTableInfo ().GetLevelLimitTable ();
		return (gclDic.Count - 1);
	}

	/// <summary>
	/// Same position count as GetRentCarOverLimitCount, but it uses the owned car's stored max
	/// level. An unowned car returns 0 before the static table is read.
	/// </summary>
	public int GetCarOverLimitCount (short carNo)
	{
		int foundManningCount = 0;
		int myCarLvl = 0;
		if (dataMan.playerCarDictionary.ContainsKey (carNo)) {
			myCarLvl = dataMan.playerCarDictionary [carNo].GetPropTable (Def.PLAYER_CAR_INFO_MAX_LEVEL);
		} else {
			return foundManningCount;
		}
		game_car_info carInfo = dataMan.carTableDic [carNo];
		Dictionary<short,game_car_level_limit_info> gclDic = carInfo.GetLevelLimitTableInfo ().GetLevelLimitTable ();
		foreach (KeyValuePair<short, game_car_level_limit_info> kvp in gclDic) {
			if (myCarLvl == kvp.Key) {
				return foundManningCount;
			}
			foundManningCount++;
		}
		return foundManningCount;
	}

	// -1:엔진매닝 불가능, 그외는 드는돈/ 유니크일경우 일반차가 있는지 판단.
	public int IsEnableOverLimit (short carNo, game_crew_level_stat_info engineerInfo)
	{
		// Returns -1 when over-limit is impossible, otherwise the gold cost. Grade 1 cars are
		// rejected outright. The owned base car is preferred over the owned unique car as the
		// target.
		int cost = 0;
		int carGrade = GetCarGrade (carNo);
		int baseCarNo = (int)((carNo / 10 * 10) + Def.CARD_TYPE_NORMAL);
		int uniqueCarNo = (int)((carNo / 10 * 10) + Def.CARD_TYPE_UNIQUE);
		if (carGrade == 1)
			return -1;
		short targetCarNo;

		if (IsExistCar ((short)baseCarNo))
			targetCarNo = (short)baseCarNo;
		else if (IsExistCar ((short)uniqueCarNo))
			targetCarNo = (short)uniqueCarNo;
		else
			return -1;
		
		// Counts the level caps still above the target's current max level.
		int enableOverLimteCount = GetCarEnableOverLimit (targetCarNo);
		if (enableOverLimteCount == 0) {
			// With no steps left, the only allowed case is an owned base car with the unique card
			// as input, priced from the unique card. Every other exhausted case returns -1.
			if (targetCarNo == baseCarNo && carNo == uniqueCarNo) {
				if (engineerInfo != null) {
					cost = GetOverLimiteCost ((short)uniqueCarNo, engineerInfo.GetPropTable ((short)703));
				} else {
					cost = GetOverLimiteCost ((short)uniqueCarNo, 0);
				}
			} else {
				return -1;
			}
		} else {
			// With steps left, the price follows the card supplied: a unique input is priced on
			// the unique card, and anything else on the base card. A null engineerInfo means no
			// crew discount.
			if (carNo == uniqueCarNo) { //차 + 유니크 카드
				if (engineerInfo != null) {
					cost = GetOverLimiteCost ((short)uniqueCarNo, engineerInfo.GetPropTable ((short)703));
				} else {
					cost = GetOverLimiteCost ((short)uniqueCarNo, 0);
				}
			} else {
				if (engineerInfo != null) {
					cost = GetOverLimiteCost ((short)baseCarNo, engineerInfo.GetPropTable ((short)703));
				} else {
					cost = GetOverLimiteCost ((short)baseCarNo, 0);
				}
			}
		}

		return cost;
	}

	/// <summary>
	/// Counts level caps strictly above the owned car's current max level. With caps 30, 40 and 50
	/// and a max level of 30, the result is 2. An unowned car gives 0.
	/// </summary>
	public int GetCarEnableOverLimit (short carNo)
	{
		int enableOverLimteCount = 0;
		int myCarLvl = 0;
		if (dataMan.playerCarDictionary.ContainsKey (carNo)) {
			myCarLvl = dataMan.playerCarDictionary [carNo].GetPropTable (Def.PLAYER_CAR_INFO_MAX_LEVEL);
		} else {
			return enableOverLimteCount;
		}
		game_car_info carInfo = dataMan.carTableDic [carNo];
		Dictionary<short,game_car_level_limit_info> gclDic = carInfo.GetLevelLimitTableInfo ().GetLevelLimitTable ();
		foreach (KeyValuePair<short, game_car_level_limit_info> kvp in gclDic) {
			if (myCarLvl < kvp.Key) {
				enableOverLimteCount++;
			}
		}
		return enableOverLimteCount;
	}

	/// <summary>
	/// Reads the evolve cost for grades 1 to 5 from the game config. Any other grade returns 0.
	/// </summary>
	public int GetEvolveCost (short carNo)
	{
		int carGrade = GetCarGrade (carNo);
		switch (carGrade) {
		case 1:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_N_COST);
		case 2:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_SR_COST);
		case 3:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_SSR_COST);
		case 4:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_WXS_COST);
		case 5:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_WX_COST);
		}
		
		return 0;
	}

	/// <summary>
	/// Same grade-to-config mapping as GetEvolveCost, for the number of items consumed.
	/// </summary>
	public int GetEvolveItemCount (short carNo)
	{
		int carGrade = GetCarGrade (carNo);
		switch (carGrade) {
		case 1:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_N_ITEM_COUNT);
		case 2:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_SR_ITEM_COUNT);
		case 3:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_SSR_ITEM_COUNT);
		case 4:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_WXS_ITEM_COUNT);
		case 5:
			return dataMan.gameConfigInfo.GetPropTable (Def.SYS_CONFIG_EVOLVE_WX_ITEM_COUNT);
		}
		return 0;
	}

	/// <summary>
	/// Index order 0 to 3 matches GetEvolveBusterItemCount, so the same index gives both the
	/// booster item number and the player's held count. Other indexes return 0.
	/// </summary>
	public short GetBoosterItem (int index)
	{
		switch (index) {
		case 0:
			return Def.BUSTER_ZENTEMEX;
		case 1:
			return Def.BUSTER_CHOROK;
		case 2:
			return Def.BUSTER_UNIQUE;
		case 3:
			return Def.BUSTER_SPECIAL;
		}
		return 0;
	}
	
	public int GetEvolveBusterItemCount (int index)
	{
		switch (index) {
		case 0:
			return dataMan.playerBusterZentemex;
		case 1:
			return dataMan.playerBusterChoroq;
		case 2:
			return dataMan.playerBusterUnique;
		case 3:
			return dataMan.playerBusterSpecial;
		}
		return 0;
	}

	/// <summary>
	/// A car can evolve only when it is owned, its grade is below the maximum, its level equals its
	/// current max level, no over-limit steps remain, and it is not the current title car.
	/// </summary>
	public bool IsEnableEvolveCar (short carNo)
	{
		int carGrade = GetCarGrade (carNo);

		int overLimitStep = 0;
		int overLimitMaxStep = 0;

		if (dataMan.playerCarDictionary.ContainsKey (carNo)) {
			overLimitMaxStep = dataMan.playerCarDictionary [carNo].GetPropTable (Def.PLAYER_CAR_INFO_MAX_LEVEL);
			overLimitStep = dataMan.playerCarDictionary [carNo].GetPropTable (Def.PLAYER_CAR_INFO_LV);
		} else {
			return false;
		}

		if (carGrade < Common.Def.MAX_CAR_GRADE && overLimitStep == overLimitMaxStep && GetCarEnableOverLimit (carNo) == 0
		    && carNo != (short)dataMan.titleCarNo) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Returns track-type codes 0 to 3, meaning WRT, SRT, OWT and OST. A WRT+OWT pair or an SRT+OST
	/// pair is returned together. Otherwise only the first single flag in the order WRT, OWT, SRT,
	/// OST is used, so a car with WRT and SRT yields just [0].
	/// </summary>
	public static List<int> GetEvolveCarType (game_car_info info)
	{
		List<int> typeList = new List<int> ();
		if (info.GetPropTable (Def.CAR_INFO_WRT) == 1 && info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
			typeList.Add (0);
			typeList.Add (2);
		} else if (info.GetPropTable (Def.CAR_INFO_SRT) == 1 && info.GetPropTable (Def.CAR_INFO_OST) == 1) {
			typeList.Add (1);
			typeList.Add (3);
		} else if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
			typeList.Add (0);
		} else if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
			typeList.Add (2);
		} else if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
			typeList.Add (1);
		} else if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
			typeList.Add (3);
		}

		return typeList;
	}

	/// <summary>
	/// Same 0 to 3 codes as GetEvolveCarType, but every set flag is added, in code order.
	/// </summary>
	public static List<int> GetCarTypeList (game_car_info info)
	{
		List<int> typeList = new List<int>();
		if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
			typeList.Add (0);
		}
		if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
			typeList.Add (1);
		}
		if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
			typeList.Add (2);
		}
		if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
			typeList.Add (3);
		}
		return typeList;
	}

	/// <summary>
	/// A booster of 0 means none, and the field is then left unset. OnComplete receives the evolved
	/// car number only on success. A failure goes to errorResult and OnComplete is not called.
	/// </summary>
	public void RequestEvolveCar (short carNo, int cost, int itemCount, int boosterNo, Action<int> OnComplete)
	{
		player_request_info reqInfo = new player_request_info ();
		NetSender<gc_ls_player_card_evolve_req,gc_ls_player_card_evolve_ans> sender = 
						   new NetSender<gc_ls_player_card_evolve_req,gc_ls_player_card_evolve_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_COST, cost);
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_TARGET_CARNO, carNo);
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_ITEM_COUNT, itemCount);
		if (boosterNo != 0)
			reqInfo.SetPropTable (Def.PLAYER_REQUEST_BOOSTER_ITEM, boosterNo);
		
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_card_evolve_ans ans) => {
			int result = ans.GetResult ();
			if (result == Def.SERVER_RESULT_SUCCESS) {
				int evolveCarNo = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RESULT_CARNO);
				dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
				dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
				// The owned-car table is cleared before refilling, because the evolved car may
				// have a new number and the old entry must not remain. The card table is merged
				// without clearing.
				dataMan.playerCarDictionary.Clear ();
				dataMan.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
				dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
				OnComplete (evolveCarNo);
			} else {
				errorResult (result);
			}
		});
	}

	#endregion

	/// <summary>
	/// Uses the 0 to 3 track codes. It returns the first car in list order that fits any requested
	/// type, or 0 when none fits. Every car in the list must exist in carTableDic.
	/// </summary>
	public short GetConformCar (List<short> carList, List<int> trackTypeList)
	{
		foreach (short carNo in carList) {
			game_car_info cti = GetGameCarInfo (carNo);
			foreach (int type in trackTypeList) {
				if (type == 0 && cti.GetPropTable (Def.CAR_INFO_WRT) == 1) {
					return carNo;
				} else if (type == 1 && cti.GetPropTable (Def.CAR_INFO_SRT) == 1) {
					return carNo;
				} else if (type == 2 && cti.GetPropTable (Def.CAR_INFO_OWT) == 1) {
					return carNo;
				} else if (type == 3 && cti.GetPropTable (Def.CAR_INFO_OST) == 1) {
					return carNo;
				}
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Null for numbers that are not in the static car table; the filter loops below index the
	/// result without checking it.
	/// </summary>
	public game_car_info GetGameCarInfo (short carNo)
	{
		if (dataMan.carTableDic.ContainsKey (carNo)) {
			return dataMan.carTableDic [carNo];
		} else {
			return null;
		}
	}

	public player_car_info GetPlayerCarInfo (short carNo)
	{
		if (dataMan.playerCarDictionary.ContainsKey (carNo)) {
			return dataMan.playerCarDictionary [carNo];
		} else {
			return null;
		}
	}

	public player_card_info GetPlayerCardInfo (short cardNo)
	{
		if (dataMan.playerCardDictionary.ContainsKey (cardNo) == true) {
			return dataMan.playerCardDictionary [cardNo];
		} else {
			return null;
		}
	}

	/// <summary>
	/// Walks the full car list and keeps cars the player owns either as that number or as the
	/// number one above. The owned number itself wins when both exist.
	/// </summary>
	public List<short> GetChallengeAllCarList (List<int> filterList, List<int> specList, int maxGrade)
	{
		List<short> carList = new List<short> ();

		foreach (short carNo in dataMan.allCarList) {
			short checkCarNo = carNo;
			if (dataMan.playerCarDictionary.ContainsKey (carNo) || dataMan.playerCarDictionary.ContainsKey ((short)(carNo + 1))) {
				if (dataMan.playerCarDictionary.ContainsKey (carNo) == false && dataMan.playerCarDictionary.ContainsKey ((short)(carNo + 1))) {
					checkCarNo = (short)(carNo + 1);
				}
				int grade = GetCarGrade (checkCarNo);
				// An empty grade filter returns at the first owned car, before anything is added,
				// so the result is empty and unsorted.
				if (filterList.Count == 0) {
					return carList;
				}
				// Spec codes here are 1=WRT, 2=OWT, 3=SRT and 4=OST, which differs from the 0 to 3
				// track codes used elsewhere. The inner break stops at the first matching spec, so
				// one grade match adds a car once.
				foreach (int flt in filterList) {
					// Only cars up to the grade limit maxGrade are kept.
					if (flt == grade && maxGrade >= grade) {
						game_car_info info = GetGameCarInfo (checkCarNo);
						foreach (int spt in specList) {
							if (spt == 1) {
								if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							} else if (spt == 2) {
								if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							} else if (spt == 3) {
								if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							} else if (spt == 4) {
								if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							}
						}
					}
				}
			}
		}
		return AllCarSortList (carList);
	}

	/// <summary>
	/// Both rent-car fields are filled only by RequestRentCarList and stay null until it succeeds,
	/// so the rent-car queries below must run after it.
	/// </summary>
	Dictionary<long,player_clan_rent_car_info> mRentCarTableDic;
	List<long> mRentCarUserList;

	/// <summary>
	/// Same grade and spec filtering as GetEnableCarList, applied to rented cars keyed by the
	/// lending user. An empty grade filter returns an empty dictionary.
	/// </summary>
	public Dictionary<long,player_clan_rent_car_info> GetRentCarDictionary (List<int> filterList, List<int> specList)
	{
		Dictionary<long,player_clan_rent_car_info> dic = new Dictionary<long,player_clan_rent_car_info> ();
		foreach (long userNo in mRentCarUserList) {
			player_clan_rent_car_info info = GetRentCarInfo (userNo);
			int carNo = info.GetPropTable (Def.CLAN_RENT_CAR_INFO_CARNO);
			int grade = GetCarGrade ((short)carNo);
			if (filterList.Count == 0) {
				return dic;
			}
			foreach (int flt in filterList) {
				if (flt == grade) {
					game_car_info cinfo = GetGameCarInfo ((short)carNo);
					foreach (int spt in specList) {
						if (spt == 1) {
							if (cinfo.GetPropTable (Def.CAR_INFO_WRT) == 1) {
								dic.Add (userNo, info);
								break;
							}
						} else if (spt == 2) {
							if (cinfo.GetPropTable (Def.CAR_INFO_OWT) == 1) {
								dic.Add (userNo, info);
								break;
							}
						} else if (spt == 3) {
							if (cinfo.GetPropTable (Def.CAR_INFO_SRT) == 1) {
								dic.Add (userNo, info);
								break;
							}
						} else if (spt == 4) {
							if (cinfo.GetPropTable (Def.CAR_INFO_OST) == 1) {
								dic.Add (userNo, info);
								break;
							}
						}
					}
				}
			}
		}

		return dic;
	}

	/// <summary>
	/// Uses the 0 to 3 track codes, like GetConformCar. The user must be in the rent table, since a
	/// null info would be dereferenced.
	/// </summary>
	public bool IsMatchingRentCar (long userNo, List<int> trackTypeList)
	{
		player_clan_rent_car_info info = GetRentCarInfo (userNo);
		int carNo = info.GetPropTable (Def.CLAN_RENT_CAR_INFO_CARNO);
		game_car_info cinfo = GetGameCarInfo ((short)carNo);
		foreach (int type in trackTypeList) {
			if (type == 0 && cinfo.GetPropTable (Def.CAR_INFO_WRT) == 1) {
				return true;
			} else if (type == 1 && cinfo.GetPropTable (Def.CAR_INFO_SRT) == 1) {
				return true;
			} else if (type == 2 && cinfo.GetPropTable (Def.CAR_INFO_OWT) == 1) {
				return true;
			} else if (type == 3 && cinfo.GetPropTable (Def.CAR_INFO_OST) == 1) {
				return true;
			}
		}
		
		return false;
	}

	public player_clan_rent_car_info GetRentCarInfo (long key)
	{
		if (mRentCarTableDic.ContainsKey (key)) {
			return mRentCarTableDic [key];
		} else {
			return null;
		}
	}

	/// <summary>
	/// Same selection as GetChallengeAllCarList without the grade cap.
	/// </summary>
	public List<short> GetEnableCarList (List<int> filterList, List<int> specList)
	{
		List<short> carList = new List<short> ();
		
		foreach (short carNo in dataMan.allCarList) {
			short checkCarNo = carNo;
			if (dataMan.playerCarDictionary.ContainsKey (carNo) || dataMan.playerCarDictionary.ContainsKey ((short)(carNo + 1))) {
				if (dataMan.playerCarDictionary.ContainsKey (carNo) == false && dataMan.playerCarDictionary.ContainsKey ((short)(carNo + 1))) {
					checkCarNo = (short)(carNo + 1);
				}
				int grade = GetCarGrade (checkCarNo);
				if (filterList.Count == 0) {
					return carList;
				}
				foreach (int flt in filterList) {
					if (flt == grade) {
						game_car_info info = GetGameCarInfo (checkCarNo);
						foreach (int spt in specList) {
							if (spt == 1) {
								if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							} else if (spt == 2) {
								if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							} else if (spt == 3) {
								if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							} else if (spt == 4) {
								if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
									carList.Add (checkCarNo);
									break;
								}
							}
						}
					}
				}
			}
		}
		return AllCarSortList (carList);
	}

	/// <summary>
	/// Insertion sort: grade descending first, then level descending within a grade, and equal
	/// entries keep their input order. Input [3011 at level 5, 4021 at level 2, 3031 at level 9]
	/// becomes [4021, 3031, 3011].
	/// </summary>
	public List<short> AllCarSortList (List<short> list)
	{
		List<short> sortedList = new List<short> ();
		foreach (short checkCarNo in list) {
			if (sortedList.Count == 0) {
				sortedList.Add (checkCarNo);
			} else {
				bool bAdd = false;
				int checkGrade = GetCarGrade (checkCarNo);
				// Each new car is inserted before the first entry it outranks. If it outranks
				// none, it is appended after the loop.
				for (int i = 0; i < sortedList.Count; i++) {
					int grade = GetCarGrade (sortedList [i]);
					if (grade < checkGrade) {
						sortedList.Insert (i, checkCarNo);
						bAdd = true;
						break;
					} else if (grade == checkGrade) {
						int checkCarLevel = GetCarLevel (checkCarNo);
						int carLevel = GetCarLevel (sortedList [i]);
						if (carLevel < checkCarLevel) {
							sortedList.Insert (i, checkCarNo);
							bAdd = true;
							break;
						}
					}
				}
				if (bAdd == false) {
					sortedList.Add (checkCarNo);
				}
			}
		}
		return sortedList;
	}

	/// <summary>
	/// Returns two percentages that sum to 100 for every count other than 1. A count of 1 gives 0
	/// and 0. The grade just below the maximum moves 5 points per unique card, and other grades
	/// move 10. For example, a lower grade with same cards, count 3 and one unique gives 65 and 35.
	/// </summary>
	public static int[] GetCompoundPercent (int count, int uniqueCount, bool isSameCard, int grade)
	{
		int[] percent = new int[2];
		if (count == 1) {
			percent [0] = percent [1] = 0;
		} else if (grade == Common.Def.MAX_CAR_GRADE - 1) {
			if (isSameCard) {
				if (count == 3) {
					percent [0] = 87 - uniqueCount * 5;
					percent [1] = 13 + uniqueCount * 5;
				} else {
					percent [0] = 95 - uniqueCount * 5;
					percent [1] = 5 + uniqueCount * 5;
				}
			} else {
				if (count == 3) {
					percent [0] = 90 - uniqueCount * 5;
					percent [1] = 10 + uniqueCount * 5;
				} else {
					percent [0] = 95 - uniqueCount * 5;
					percent [1] = 5 + uniqueCount * 5;
				}
			}
		} else {
			if (isSameCard) {
				if (count == 3) {
					percent [0] = 75 - uniqueCount * 10;
					percent [1] = 25 + uniqueCount * 10;
				} else {
					percent [0] = 90 - uniqueCount * 10;
					percent [1] = 10 + uniqueCount * 10;
				}
			} else {
				if (count == 3) {
					percent [0] = 80 - uniqueCount * 10;
					percent [1] = 20 + uniqueCount * 10;
				} else {
					percent [0] = 90 - uniqueCount * 10;
					percent [1] = 10 + uniqueCount * 10;
				}
			}
		}
		return percent;
	}

	/// <summary>
	/// Bonus shown on top of the base rate: one step per unique card, plus 3 or 5 extra only for
	/// three identical cards. For example, a lower grade, same cards, count 3 and two uniques gives
	/// 5 + 20 = 25.
	/// </summary>
	public static int GetCompoundPlusPercent (int count, int uniqueCount, bool isSameCard, int grade)
	{
		int plusPercent = 0;
		if (grade == Common.Def.MAX_CAR_GRADE - 1) {
			if (isSameCard && count == 3) {
				plusPercent = 3 + uniqueCount * 5;
			} else {
				plusPercent = uniqueCount * 5;
			}
		} else {
			if (isSameCard && count == 3) {
				plusPercent = 5 + uniqueCount * 10;
			} else {
				plusPercent = uniqueCount * 10;
			}
		}
		return plusPercent;
	}

	/// <summary>
	/// Lists owned cards of one grade that are neither exp items nor joker- or exp-type, in
	/// ascending number order. Cards with a zero count are not removed.
	/// </summary>
	public List<short> GetCompoundCardList (int grade)
	{
		List<short> cardList = new List<short> ();
		foreach (KeyValuePair<short, player_card_info> kvp in dataMan.playerCardDictionary) {
			if (IsExpCard (kvp.Key) == false &&
			    kvp.Key % 10 != Def.CARD_TYPE_JOKER &&
			    kvp.Key % 10 != Def.CARD_TYPE_EXP) {
				if (GetCarGrade (kvp.Key) == grade) {
					cardList.Add (kvp.Key);
				}
			}
		}
		cardList.Sort ((short i1, short i2) => i1.CompareTo (i2));
		return cardList;
	}

	/// <summary>
	/// Builds an ordered list: the XXS exp item comes first when its count is positive, then the
	/// other exp-type cards with a positive count, then car cards that pass the grade and spec
	/// filters. Each group is sorted ascending.
	/// </summary>
	public List<short> GetPlayerCardList (List<int> filterList, List<int> specList)
	{
		List<short> expList = new List<short> ();
		List<short> carList = new List<short> ();
		List<short> firstList = new List<short> ();

		foreach (KeyValuePair<short, player_card_info> kvp in dataMan.playerCardDictionary) {
			if (kvp.Key == Def.EXP_ITEM_NO_XXS) {
				if (GetPlayerCardInfo (kvp.Key).GetPropTable (Def.PLAYER_CARD_INFO_COUNT) > 0) {
					firstList.Add (kvp.Key);
				}
			}

			// The XXS item is excluded here because the check above already placed it at the
			// front. Car cards in the else branch are not checked for a positive count.
			if (kvp.Key % 10 != Def.CARD_TYPE_JOKER && kvp.Key % 10 == Def.CARD_TYPE_EXP && kvp.Key != Def.EXP_ITEM_NO_XXS) {
				if (GetPlayerCardInfo (kvp.Key).GetPropTable (Def.PLAYER_CARD_INFO_COUNT) > 0) {
					expList.Add (kvp.Key);
				}
			} else if (kvp.Key % 10 != Def.CARD_TYPE_JOKER && kvp.Key % 10 != Def.CARD_TYPE_EXP) {
				int grade = GetCarGrade (kvp.Key);
				foreach (int flt in filterList) {
					if (flt == grade) {
						game_car_info info = GetGameCarInfo (kvp.Key);
						foreach (int spt in specList) {
							if (spt == 1) {
								if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
									carList.Add (kvp.Key);
									break;
								}
							} else if (spt == 2) {
								if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
									carList.Add (kvp.Key);
									break;
								}
							} else if (spt == 3) {
								if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
									carList.Add (kvp.Key);
									break;
								}
							} else if (spt == 4) {
								if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
									carList.Add (kvp.Key);
									break;
								}
							}
						}
					}
				}
			}
		}

		expList.Sort ((short i1, short i2) => i1.CompareTo (i2));
		carList.Sort ((short i1, short i2) => i1.CompareTo (i2));
		expList.AddRange (carList);

		if (firstList.Count > 0) {
			firstList.AddRange (expList);
			return firstList;
		}
		return expList;
	}

	public static bool isCollectionFromGarage = false;

	public int mCollectionCarFromGacha;
	public static int rentCarLevel;

	#region COLLECTION

	/// <summary>
	/// Filled by RequestCollectionList and indexed by category. The collection queries throw until
	/// it has loaded or when the category is missing.
	/// </summary>
	Dictionary<short, player_car_collection_info> mCollectionDic;

	/// <summary>
	/// On success the collection table is replaced with a fresh copy of the reply. OnComplete gets
	/// the result code in every case, so callers handle errors themselves instead of through
	/// errorResult.
	/// </summary>
	public void RequestCollectionList (Action<int> OnComplete)
	{
		player_request_info reqInfo = new player_request_info ();
		
		NetSender<gc_ls_player_car_collection_req, gc_ls_player_car_collection_ans> sender =
		new NetSender<gc_ls_player_car_collection_req, gc_ls_player_car_collection_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_car_collection_ans ans) => {
			int result = ans.GetResult ();
			if (result == Def.SERVER_RESULT_SUCCESS) {
				if (mCollectionDic != null) {
					mCollectionDic = null;
				}
				mCollectionDic = new Dictionary<short, player_car_collection_info> (ans.GetCarBrandCollectionInfo ().GetCarBrandTable ());
			}

			OnComplete (result);
		});
	}

	/// <summary>
	/// Only normal-type entries are listed. The value becomes 2 when the entry one number above
	/// exists with a nonzero count, whatever the normal card's own count is. An empty grade filter
	/// returns an empty dictionary at the first normal entry.
	/// </summary>
	public Dictionary<short,int> GetCollectionCarList (short category, List<int> filterList, List<int> specList)
	{
		Dictionary<short, int> dic = new Dictionary<short,int> ();
		Dictionary<short, int> table = mCollectionDic [category].GetCarTable ();

		foreach (KeyValuePair<short, int> value in table) { // carNo, count
			if (value.Key % 10 == Def.CARD_TYPE_NORMAL) {

				int checkCount = value.Value;
				int grade = GetCarGrade (value.Key);
				if (table.ContainsKey ((short)(value.Key + 1))) {
					if (table [(short)(value.Key + 1)] != 0) {
						checkCount = 2;
					}
				}

				// 필터 선택하지 않으면 리턴
				if (filterList.Count == 0) {
					return dic;
				}

				// 필터 선택
				foreach (int flt in filterList) {
					if (flt == grade) {
						game_car_info info = GetGameCarInfo (value.Key);
						foreach (int spt in specList) {
							if (spt == 1) {
								if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							} else if (spt == 2) {
								if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							} else if (spt == 3) {
								if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							} else if (spt == 4) {
								if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							}
						}
					}
				}
			}
		}
		
		return dic;
	}

	/// <summary>
	/// Unlike GetCollectionCarList, this keeps only owned cars of any type. It sets the value to 2
	/// for unique-type entries and otherwise keeps the collection count.
	/// </summary>
	public Dictionary<short,int> GetQuickRaceCarList (short category, List<int> filterList, List<int> specList)
	{
		Dictionary<short, int> dic = new Dictionary<short,int> ();
		Dictionary<short, int> table = mCollectionDic [category].GetCarTable ();

		foreach (KeyValuePair<short, int> value in table) { // carNo, count
			if (instance.IsExistCar(value.Key)) {

				int checkCount = value.Value;
				int grade = GetCarGrade (value.Key);
				if (value.Key % 10 == Def.CARD_TYPE_UNIQUE) {
					checkCount = 2;
				}
				// 필터 선택하지 않으면 리턴
				if (filterList.Count == 0) {
					return dic;
				}

				// 필터 선택
				foreach (int flt in filterList) {
					if (flt == grade) {
						game_car_info info = GetGameCarInfo (value.Key);
						foreach (int spt in specList) {
							if (spt == 1) {
								if (info.GetPropTable (Def.CAR_INFO_WRT) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							} else if (spt == 2) {
								if (info.GetPropTable (Def.CAR_INFO_OWT) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							} else if (spt == 3) {
								if (info.GetPropTable (Def.CAR_INFO_SRT) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							} else if (spt == 4) {
								if (info.GetPropTable (Def.CAR_INFO_OST) == 1) {
									dic.Add (value.Key, checkCount);
									break;
								}
							}
						}
					}
				}
			}
		}
		
		return dic;
	}

	#endregion

	/// <summary>
	/// Set by StartBreakCar and read by BreakCarResultHandler to remove the broken car locally,
	/// because the reply refreshes cards but not the car table.
	/// </summary>
	private short breakTargetCarNo = 0;
	/// <summary>
	/// Carried from StartOverLimiteCar to the overLimitResultSuccess event so the listener knows
	/// which input card was used.
	/// </summary>
	private bool mIsUniqueCard = false;

	public static bool isStartTuningTutorial =  false;

	/// <summary>
	/// 타이틀카 변경
	/// </summary>
	public void RequestChangeTitleCar (int carNo)
	{
		// The new title car number is written into the request info that the request already
		// holds, then reattached, and then the kind flag is set on it.
		NetSender<gc_ls_player_title_car_set_req,gc_ls_player_title_car_set_ans> sender =
						   new NetSender<gc_ls_player_title_car_set_req,gc_ls_player_title_car_set_ans> ();
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		player_request_info reqInfo = sender.GetReq ().GetRequestInfo ();
		sender.GetReq ().SetRequestInfo (reqInfo);
		
		reqInfo.SetPropTable ((short)555, carNo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_title_car_set_ans answer) => {
			ChangeTitleCarResult (answer);
		});
	}

	/// <summary>
	/// Changetitles the car result.
	/// </summary>
	/// <param name="ans">Answer.</param>
	private void ChangeTitleCarResult (gc_ls_player_title_car_set_ans ans)
	{
		// Every entry of the reply's answer table is treated as a title car number. The event
		// fires once per entry, and the last entry's value is the one kept in titleCarNo.
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			Dictionary<short, int> ansInfo = new Dictionary<short, int>(ans.GetAnswerInfo ().GetPropTable ());
			foreach (KeyValuePair<short, int> kvp in ansInfo) {
				dataMan.titleCarNo = kvp.Value;
				changeTitleCarSuccess ();
			}
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// 차량 분해 시작
	/// </summary>
	public void StartBreakCar (short carNo)
	{
		// Stored before sending so the reply handler can remove this car from the owned-car table.
		breakTargetCarNo = carNo;
		player_request_info reqInfo = new player_request_info ();
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_TARGET_CARNO, carNo);
		
		NetSender<gc_ls_player_car_split_req,gc_ls_player_car_split_ans> sender =
						   new NetSender<gc_ls_player_car_split_req,gc_ls_player_car_split_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_car_split_ans answer) => {
			BreakCarResultHandler (answer);
		});
	}

	/// <summary>
	/// On success, a positive achievement value is forwarded. The broken car is removed locally.
	/// Level and money are refreshed, and the per-card gains are computed and passed to
	/// breakResultSuccess.
	/// </summary>
	public void BreakCarResultHandler (gc_ls_player_car_split_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			int aVal = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_GOOGLE_ACHIEVEMENT);
			
			if (aVal > 0) {
				GoogleAchieveManager.SendAchievement (aVal);
			}
			
			if (dataMan.playerCarDictionary.ContainsKey (breakTargetCarNo)) {
				dataMan.playerCarDictionary.Remove (breakTargetCarNo);
				breakTargetCarNo = 0;
			}
			dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			
			Dictionary<short,int> itemInfo = new Dictionary<short,int> ();
			
			// Gains are computed before UpdatePlayerCardInfoDic overwrites the local counts. Each
			// entry is the new count minus the old one, or the full count for a new card, and zero
			// changes are left out. Running the update first would make every gain zero.
			Dictionary<short,player_card_info> cInfoDic = new Dictionary<short,player_card_info> (ans.GetCardTableInfo ().GetCardTable ());
			foreach (KeyValuePair<short, player_card_info> kvp in cInfoDic) {
				if (dataMan.playerCardDictionary.ContainsKey (kvp.Key)) {
					int getCount = kvp.Value.GetPropTable (Def.PLAYER_CARD_INFO_COUNT) - dataMan.playerCardDictionary [kvp.Key].GetPropTable (Def.PLAYER_CARD_INFO_COUNT);
					
					if (getCount != 0) {
						itemInfo.Add (kvp.Key, getCount);
					}
				} else {
					int getCount = kvp.Value.GetPropTable (Def.PLAYER_CARD_INFO_COUNT);
					if (getCount != 0) {
						itemInfo.Add (kvp.Key, getCount);
					}
				}
			}
			
			dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());

			breakResultSuccess (itemInfo);
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// Stores the unique flag for the reply handler. The consumed card is chosen in this order: a
	/// joker of the car's grade, else the same car's unique card, else its normal card.
	/// </summary>
	public void StartOverLimiteCar (short carNo, int cost, bool isJokerCard, bool isUniqueCard)
	{
		mIsUniqueCard = isUniqueCard;
		
		int grade = GetCarGrade (carNo);
		player_request_info reqInfo = new player_request_info ();
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_COST, cost);
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_TARGET_CARNO, carNo);
		if (isJokerCard == true) {
			// GetJokerCardNo gives -1 when no joker of this grade is owned, and that value is then
			// sent as the item number.
			short jokerCardNo = GetJokerCardNo (grade);
			reqInfo.SetPropTable (Def.PLAYER_REQUEST_ITEM_CARNO, jokerCardNo);
		} else {
			if (isUniqueCard == true){
				short itemCardNo = (short)((carNo / 10 * 10) + Def.CARD_TYPE_UNIQUE);
				reqInfo.SetPropTable (Def.PLAYER_REQUEST_ITEM_CARNO, itemCardNo);
			} else {
				short itemCardNo = (short)((carNo / 10 * 10) + Def.CARD_TYPE_NORMAL);
				reqInfo.SetPropTable (Def.PLAYER_REQUEST_ITEM_CARNO, itemCardNo);
			}
		}
		
		NetSender<gc_ls_player_car_limit_req,gc_ls_player_car_limit_ans> sender =
						   new NetSender<gc_ls_player_car_limit_req,gc_ls_player_car_limit_ans> ();
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_car_limit_ans answer) => {
			OverLimitCarResultHandler (answer);
		});
	}

	/// <summary>
	/// On success both the car and card tables are cleared and replaced with the reply's full
	/// tables. The lineup manager then receives the cars to put on and take off for the normal and
	/// rain lineups.
	/// </summary>
	public void OverLimitCarResultHandler (gc_ls_player_car_limit_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			int aVal = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_GOOGLE_ACHIEVEMENT);
			
			if (aVal > 0) {
				GoogleAchieveManager.SendAchievement (aVal);
			}
			dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			dataMan.playerCarDictionary.Clear ();
			dataMan.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());
			
			LineupManager.instance.onload_carNo = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RESULT_ONLOAD_CARNO);
			LineupManager.instance.offload_carNo = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RESULT_OFFLOAD_CARNO);
			
			LineupManager.instance.onload_rain_carNo = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RESULT_ONLOAD_RAIN_CARNO);
			LineupManager.instance.offload_rain_carNo = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RESULT_OFFLOAD_RAIN_CARNO);
			
			overLimitResultSuccess (mIsUniqueCard);
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// cardDic maps card number to the quantity to use. Each owned card's local info is the
	/// template, with its count overwritten by that quantity, so every key should be an owned card.
	/// </summary>
	public void RequestCompound (Dictionary<int,int> cardDic, int totalCost)
	{
		player_request_info reqInfo = new player_request_info ();
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_COST, totalCost);
		player_card_table_info table = new player_card_table_info ();
		
		foreach (KeyValuePair<int, int> kvp in cardDic) {
			player_card_info rawInfo = GetPlayerCardInfo ((short)kvp.Key);
			player_card_info newInfo = new player_card_info (rawInfo);
			newInfo.SetPropTable (Def.PLAYER_CARD_INFO_COUNT, kvp.Value);
			table.SetCardTable ((short)kvp.Key, newInfo);
		}
		
		NetSender<gc_ls_player_card_compound_req,gc_ls_player_card_compound_ans> sender =
						   new NetSender<gc_ls_player_card_compound_req,gc_ls_player_card_compound_ans> ();
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().SetRawCardTableInfo (table);
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_card_compound_ans answer) => {
			CompoundResultHandler (answer);
		});
	}

	/// <summary>
	/// The resulting card number is read from the answer before the card table is cleared and
	/// refilled, and it is then passed to compoundResultSuccess.
	/// </summary>
	public void CompoundResultHandler (gc_ls_player_card_compound_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			int aVal = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_GOOGLE_ACHIEVEMENT);
			
			if (aVal > 0) {
				GoogleAchieveManager.SendAchievement (aVal);
			}
			
			// 합성결과 탈것카드의 아이템넘버
			short newCardNo = (short)ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RESULT_CARNO);

			dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			dataMan.playerCardDictionary.Clear ();
			dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());

			compoundResultSuccess (newCardNo);
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// Builds the consumed-card table the same way as RequestCompound and adds the target car to
	/// the request.
	/// </summary>
	public void RequestTuning (short targetCarNo, Dictionary<int,int> cardSlotDic, int totalCost)
	{
		player_request_info reqInfo = new player_request_info ();
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_COST, totalCost);
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_TARGET_CARNO, targetCarNo);
		
		player_card_table_info table = new player_card_table_info ();
		foreach (KeyValuePair<int, int> kvp in cardSlotDic) {
			player_card_info rawInfo = GetPlayerCardInfo ((short)kvp.Key);
			player_card_info newInfo = new player_card_info (rawInfo);
			newInfo.SetPropTable (Def.PLAYER_CARD_INFO_COUNT, kvp.Value);
			table.SetCardTable ((short)kvp.Key, newInfo);
		}
		
		NetSender<gc_ls_player_car_tune_req,gc_ls_player_car_tune_ans> sender =
						   new NetSender<gc_ls_player_car_tune_req,gc_ls_player_car_tune_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().SetRawCardTableInfo (table);
		
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_car_tune_ans answer) => {
			
			TuningResultHandler (answer);
		});
	}

	/// <summary>
	/// The tutorial progress comes from the reply. The car table is merged, because only the tuned
	/// car changes, while the card table is cleared and fully replaced.
	/// </summary>
	public void TuningResultHandler (gc_ls_player_car_tune_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			int aVal = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_GOOGLE_ACHIEVEMENT);
			
			if (aVal > 0) {
				GoogleAchieveManager.SendAchievement (aVal);
			}
			
			DataManager.instance.tutorial = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_TUTORIAL);
			dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			dataMan.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());
			

			tuningResultSuccess ();
			
		} else {
			errorResult (result);
		}
	}
	
	/// <summary>
	/// Only the card number to build is sent. CarBuildResult merges the new car into the owned cars
	/// and replaces the whole card table.
	/// </summary>
	public void RequestBuildCard (int cardNo)
	{
		player_request_info reqInfo = new player_request_info ();
		
		NetSender<gc_ls_player_car_make_req,gc_ls_player_car_make_ans> sender =
						   new NetSender<gc_ls_player_car_make_req,gc_ls_player_car_make_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_ITEM_CARNO, cardNo);
		
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_car_make_ans answer) => {
			
			CarBuildResult (answer);
		});
	}

	public void CarBuildResult (gc_ls_player_car_make_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			
			dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());

			buildCardSuccess ();
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// 차량 기대 소모연료 참조함수
	/// </summary>
	public int GetExpectConsumeGas (short carNo)
	{
		// The gasoline table is keyed by grade, so every car of one grade reports the same value,
		// and a grade missing from the table throws.
		int grade = GetCarGrade (carNo);
		int consume = dataMan.gasolineTableInfo [(short)grade].GetPropTable (Def.OPEN_GASOLINE_ROULTETTE_LENGTH);
		return consume;
	}

	/// <summary>
	/// dic maps card number to quantity sold, using the same template-copy pattern as compound and
	/// tuning. The total sale value goes into the request info.
	/// </summary>
	public void RequestSellCard (int cost, Dictionary<int,int> dic)
	{
		player_request_info reqInfo = new player_request_info ();
		NetSender<gc_ls_player_card_sell_req,gc_ls_player_card_sell_ans> sender =
						   new NetSender<gc_ls_player_card_sell_req,gc_ls_player_card_sell_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		
		reqInfo.SetPropTable ((short)370, cost);
		sender.GetReq ().SetRequestInfo (reqInfo);
		
		player_card_table_info table = new player_card_table_info ();
		
		foreach (KeyValuePair<int, int> kvp in dic) {
			player_card_info rawInfo = GetPlayerCardInfo ((short)kvp.Key);
			player_card_info newInfo = new player_card_info (rawInfo);
			newInfo.SetPropTable (Def.PLAYER_CARD_INFO_COUNT, kvp.Value);
			table.SetCardTable ((short)kvp.Key, newInfo);
		}
		
		sender.GetReq ().SetRawCardTableInfo (table);
		
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_card_sell_ans answer) => {
			
			SellCardResultHandler (answer);
		});
	}

	/// <summary>
	/// Money and level are refreshed from the reply, and the card table is cleared and replaced so
	/// sold-out cards disappear.
	/// </summary>
	public void SellCardResultHandler (gc_ls_player_card_sell_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			dataMan.UpdatePlayerLevelInfo (ans.GetLevelInfo ().GetPropTable ());
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			dataMan.playerCardDictionary.Clear ();
			dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());

			sellCardSuccess ();
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// On success both rent-car structures are rebuilt from the reply, and OnComplete gets the
	/// current and maximum rent counts. On failure only errorResult is raised.
	/// </summary>
	public void RequestRentCarList (Action<int,int> OnComplete)
	{
		player_request_info reqInfo = new player_request_info ();
		NetSender<gc_ls_player_rent_car_table_req,gc_ls_player_rent_car_table_ans> sender =
						   new NetSender<gc_ls_player_rent_car_table_req,gc_ls_player_rent_car_table_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		sender.Send ((gc_ls_player_rent_car_table_ans ans) => {
			int result = ans.GetResult ();
			if (result == Def.SERVER_RESULT_SUCCESS) {
				int curRentCount = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RENTED_FUEL);
				int maxRentCount = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_RENT_DELTA);
				if (mRentCarUserList != null) {
					mRentCarUserList.Clear ();
					mRentCarUserList = null;
				}
				if (mRentCarTableDic != null) {
					mRentCarTableDic.Clear ();
					mRentCarTableDic = null;
				}
				mRentCarUserList = new List<long> ();
				mRentCarTableDic = new Dictionary<long, player_clan_rent_car_info> (ans.GetCarTableInfo ().GetCarTable ());
				
				// The user list holds the dictionary's keys in enumeration order, giving
				// GetRentCarDictionary a stable order to walk.
				foreach (KeyValuePair<long, player_clan_rent_car_info> kvp in mRentCarTableDic) {
					mRentCarUserList.Add (kvp.Key);
				}
				OnComplete (curRentCount, maxRentCount);
			} else {
				errorResult (result);
			}
		});
	}
	
	/// <summary>
	/// tankValue goes in the generic value field next to the target car and cost. The reply updates
	/// money and merges the car table.
	/// </summary>
	public void RequestChargeGasoline (short carNo, int cost, int tankValue)
	{
		player_request_info reqInfo = new player_request_info ();
		
		NetSender<gc_ls_player_car_gasoline_charge_req,gc_ls_player_car_gasoline_charge_ans> sender =
						   new NetSender<gc_ls_player_car_gasoline_charge_req,gc_ls_player_car_gasoline_charge_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_TARGET_CARNO, carNo);
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_COST, cost);
		
		reqInfo.SetPropTable (Def.PLAYER_REQUEST_VALUE, tankValue);
		
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_car_gasoline_charge_ans answer) => {
			ChargeGasolineResultHandler (answer);
		});
	}

	public void ChargeGasolineResultHandler (gc_ls_player_car_gasoline_charge_ans ans)
	{
		int result = ans.GetResult ();
		if (result == Def.SERVER_RESULT_SUCCESS) {
			dataMan.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
			dataMan.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
			chargeGasolineSuccess ();
		} else {
			errorResult (result);
		}
	}

	/// <summary>
	/// OnComplete runs on any reply, because the result code is not checked.
	/// </summary>
	public void RequestPingTest (Action OnComplete)
	{
		player_request_info reqInfo = new player_request_info ();
		NetSender<gc_ls_player_ping_test_req,gc_ls_player_ping_test_ans> sender =
						   new NetSender<gc_ls_player_ping_test_req,gc_ls_player_ping_test_ans> ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_ping_test_ans ans) => {
			OnComplete ();
		});
	}

	/// <summary>
	/// Step 1 is sent for a cancel and step 2 otherwise. On success the server's step is stored in
	/// tutorialEx and the returned cards are merged.
	/// </summary>
	public void RequestTutorialTuning (bool isCancel, Action<int> OnComplete)
	{
		player_request_info reqInfo = new player_request_info ();
		if (isCancel == true) {
			reqInfo.SetPropTable (Def.PLAYER_REQUEST_STEP, 1);
		} else {
			reqInfo.SetPropTable (Def.PLAYER_REQUEST_STEP, 2);
		}
		
		NetSender<gc_ls_player_ext_tutorial_set_req,gc_ls_player_ext_tutorial_set_ans> sender =
						   new NetSender<gc_ls_player_ext_tutorial_set_req,gc_ls_player_ext_tutorial_set_ans> ();
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable (Def.PLAYER_REQUEST_KIND, 1);
		
		sender.Send ((gc_ls_player_ext_tutorial_set_ans ans) => {
			int result = ans.GetResult ();
			if (result == Def.SERVER_RESULT_SUCCESS) {
				dataMan.tutorialEx = ans.GetAnswerInfo ().GetPropTable (Def.PLAYER_REQUEST_STEP);
				dataMan.UpdatePlayerCardInfoDic (ans.GetCardTableInfo ().GetCardTable ());
			}
			// Called with the result code whether or not the request succeeded; errorResult is
			// never raised here.
			OnComplete (result);
		});
	}
}
