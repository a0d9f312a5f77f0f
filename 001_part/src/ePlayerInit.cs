using tellalix;

/// <summary>
/// Prop keys of the main menu's event polling (request and answer info) and of the other lobby requests.
/// </summary>
public enum ePlayerInit : short
{
	NEWBIE = prop.invited_user,
	COUNTRY = prop.country_no,
	MENU_TYPE = prop.mode_no,
	MEMBER_LAST_VISITED_TIME = prop.clan_member_list_last_visited_time,
	IS_NEW_TABLE_PROTOCOL = prop.game_const_table_ver,

	/// <summary>
	/// Which pack is on offer (eFirstPackType; ShopDataManager.packType).
	/// </summary>
	PACK_TYPE = prop.display_pack,
	/// <summary>
	/// Seconds left on the starter pack offer.
	/// </summary>
	PACK_EXPIRED_TIME = prop.expire_in_sec,
	/// <summary>
	/// The server's clock in Unix seconds (Common.Util.SetTimeGap).
	/// </summary>
	DIFF_TIMEGAP = prop.server_side_time,
	/// <summary>
	/// Attendance day reached today; 0 when no attendance reward was given.
	/// </summary>
	DAILY_SERIAL_COUNT = prop.daily_login_reward,
	ACHIEVE_CNT = prop.unread_achieve_count,
	MESSAGE_CNT = prop.unread_message_count,
	PLAYER_MAX_CLAN_MISSION_NO = prop.max_clan_mission_no,
	CLAN_NO = prop.clan_no,
	CLAN_NEWBIE_COUNT = prop.clan_newbie_count,
	T1_COUPON_ACQUIRE_COUNT = prop.point_acquire,
}
