// Stands in for the CylarixHub and SelvasHub platform SDK bridges: no platform, so nobody is signed in and calls do nothing.

/// <summary>Login types: 0 none (as answered here), 1 is the one the game checks for.</summary>
public static class CylarixHubPlugin
{
	public static int GetLoginType() { return 0; }
	public static bool IsConnectGooglePlayGames() { return false; }
	public static void GooglePlayGameSignOut() { }
	public static void GooglePlayOnDestroy() { }
	public static void Logout() { }
	public static void UnRegister() { }
	public static void CylarixStopSession() { }
	public static void SetLanguage(string language) { }
	public static bool IsAndroidPushEnabled() { return false; }
	public static void SetAndroidPushEnabled(bool enabled) { }
	public static void ShowArticlePage() { }
	public static void InitTimelineSession(string clanNo) { }
	public static void DestroyTimelineSession() { }
	public static void SetNickName(string nickName) { }
	/// <summary>No board here, so OnHasNewArticle never comes.</summary>
	public static void HasNewArticle() { }
	public static void HasNewClanArticle(string clanNo) { }
	public static void ShowLogInGuidePage(bool isLogin) { UnityEngine.Debug.Log("hub sign-in guide (isLogin " + isLogin + "): no platform here"); }
}

public static class SelvasHubPlugin
{
	public static int GetLoginType() { return 0; }
	public static void CreateEvent(string category, string action, string label, int value) { }
	public static void ShowLogInGuidePage(bool isLogin) { UnityEngine.Debug.Log("hub sign-in guide (isLogin " + isLogin + "): no platform here"); }
}
