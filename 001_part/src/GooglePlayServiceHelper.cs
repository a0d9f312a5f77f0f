/// <summary>
/// Google Play Games calls of the main menu. Play Games is reached only while the player is connected
/// (CylarixHubPlugin.IsConnectGooglePlayGames).
/// </summary>
public static class GooglePlayServiceHelper
{
	/// <summary>
	/// Google Play's achievements page.
	/// </summary>
	public static void ShowAchieveMents()
	{
	}
}
