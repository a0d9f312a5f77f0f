// Stands in for LostPolygon's Android Bluetooth Multiplayer plugin: there is no Bluetooth here, so every call fails.
namespace LostPolygon.AndroidBluetoothMultiplayer
{
	public static class AndroidBluetoothMultiplayer
	{
		public static bool Stop() { return false; }
		public static bool StopDiscovery() { return false; }
		public static bool StopListening() { return false; }
	}
}
