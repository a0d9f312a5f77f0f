using tellalix;

/// <summary>
/// Prop keys of a player's stage record (game_stage_info).
/// </summary>
public static class StageModel
{
	/// <summary>
	/// The best rank reached on the stage; 0 until it is cleared.
	/// </summary>
	public const short star_rate_dkey = prop.achieve_no;
}
