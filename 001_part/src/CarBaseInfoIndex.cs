/// <summary>
/// Car numbers with a special meaning in the race tables.
/// </summary>
public enum CarBaseInfoIndex
{
	/// <summary>
	/// The car number that marks the player's own slot in a start position table.
	/// </summary>
	PLAYERCAR_DEF = 0,
}
