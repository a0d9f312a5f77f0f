using tellalix;

/// <summary>
/// Prop keys of player_request_info used by the expert cup race start.
/// </summary>
public static class PlayerRequestInfoProp
{
	public const short CUP_CLASS_NO = prop.class_no;
}
