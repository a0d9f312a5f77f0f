using Common;

/// <summary>
/// Answer results of the lobby requests.
/// </summary>
public enum eResultCode
{
	RESULT_OK = Def.SERVER_RESULT_SUCCESS,

	/// <summary>
	/// The league class the client holds is not the player's class any more.
	/// </summary>
	RESULT_ERROR_LEAGUE_CLASS_ID = 23401,

	RESULT_ERROR_COUPONCODE_EXPIRED = 23701,
	RESULT_ERROR_COUPONCODE_ALREADY_USED = 23702,
	RESULT_ERROR_COUPONCODE_NOT_EXIST = 23703,
	RESULT_ERROR_COUPONCODE_ALREADY_TAKED = 23704,
	RESULT_ERROR_COUPONCODE_REACH_MAX_CNT = 23705,
}
