// Stands in for the Google Play Games bridge of the main menu: nobody is signed in, so its pages do not open.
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
