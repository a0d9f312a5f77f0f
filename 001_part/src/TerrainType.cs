/// <summary>
/// The ground under a car. The value is also the index into the dust emitter and skid sound arrays.
/// </summary>
public enum TerrainType
{
	Asphalt,
	Sand,
	Snow,
	Water,
	Electronic,
}
