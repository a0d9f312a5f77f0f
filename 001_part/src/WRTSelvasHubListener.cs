using UnityEngine;

/// <summary>
/// The game's side of the Selvas hub SDK (the store builds' hub). Where the hub is not there, its pages do not open.
/// </summary>
public class WRTSelvasHubListener : MonoBehaviour
{
	private static WRTSelvasHubListener m_instance;

	/// <summary>
	/// The one listener, made on a persistent object named as the SDK addresses it.
	/// </summary>
	public static WRTSelvasHubListener instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("WRTSelvasHubListener");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<WRTSelvasHubListener>();
			}
			return m_instance;
		}
	}

	void Awake()
	{
		if (m_instance == null)
			m_instance = this;
	}

	void OnDestroy()
	{
		if (m_instance == this)
			m_instance = null;
	}

	/// <summary>
	/// The hub's sign-in guide (isLogin: sign in, else the account page).
	/// </summary>
	public void ShowLogInGuidePage(bool isLogin)
	{
		SelvasHubPlugin.ShowLogInGuidePage(isLogin);
	}
}
