using tellalix;

/// <summary>
/// Item numbers as answer prop keys (the count of that item given).
/// </summary>
public enum eItemId : short
{
	STAR = prop.trophy,
}
