/// <summary>
/// Values of on/off props.
/// </summary>
public enum eProperties
{
	ENABLE = 1,
}
