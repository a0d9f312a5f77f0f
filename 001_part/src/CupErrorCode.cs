using Common;

/// <summary>
/// Results of the cup race start.
/// </summary>
public enum CupErrorCode
{
	COMPLETE_OR_SUCCESS = Def.SERVER_RESULT_SUCCESS,
}
