/// <summary>
/// Popup types of the garage's race item shop and race start.
/// </summary>
public enum ResponseActionID
{
	INVEN_NO_ACTION = 500,
	BUY_RACEITEM_SLOT = 501,
	OPEN_CREW = 502,
	RE_LOGIN_APP = 503,
}
