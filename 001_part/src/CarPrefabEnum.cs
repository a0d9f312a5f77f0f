/// <summary>
/// Enums of the car prefab data (CarPrefabData).
/// </summary>
public class CarPrefabEnum
{
	/// <summary>
	/// The engine sound a car model plays.
	/// </summary>
	public enum EngineSound
	{
		NORMAL,
	}
}
