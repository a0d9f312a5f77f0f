using tellalix;

/// <summary>
/// Keys and results of the clan member lists (clan_member_info, clan_join_request_player_info).
/// </summary>
public class AAEnum
{
	public enum PlayerPropType : short
	{
		/// <summary>
		/// The car the player shows to others (title car).
		/// </summary>
		PLAYER_DEFAULT_CAR_NO = prop.title_car_no,
		PLAYER_DEFAULT_CAR_LV = prop.car_lv,
		PLAYER_LAST_LOGIN_DATE = prop.last_login_time,
		PLAYER_LV = prop.player_lv,
		CLAN_AUTHORITY = prop.clan_authority,
		CLAN_JOIN_TIME = prop.clan_joined_at,
		/// <summary>
		/// 1 when the member is entered for the clan match.
		/// </summary>
		CLAN_ENTRY_TYPE = prop.clan_entry_player,
		CLAN_JOIN_REQUEST_DATE = prop.clan_join_requested_at,
	}

	public enum PlayerTextType : short
	{
		PLAYER_NICKNAME = prop.nickname,
		COUNTRY_CODE = prop.country_code,
	}

	/// <summary>
	/// Answer results of the clan member requests. The ban and phase-change codes are the ones the clan race
	/// answers report too (GameUIHandler.ShowRaceErrorResult).
	/// </summary>
	public enum ResultCode
	{
		NO_PLAYER = 23002,
		PLAYER_BANNED = 23510,
		CLAN_NOT_COMMON_PHASE = 23513,
		/// <summary>
		/// The join request is gone (withdrawn, or the player joined elsewhere); ClanManager drops it from the list.
		/// </summary>
		CLAN_JOIN_DENY = 23523,
		CLAN_INVITE_ALREADY_JOIN = 23530,
		CLAN_INVITE_ANOTHER_CLAN_JOIN = 23531,
		CLAN_INVITE_CANT_SET_UP = 23532,
		CLAN_INVITE_FULL_MEMBER = 23533,
	}
}
