using UnityEngine;

/// <summary>
/// The game's side of the Cylarix hub SDK: asks the hub for its pages and boards, and takes the hub's answers,
/// which the SDK sends to this object by name (SendMessage). Where the hub is not there (not signed in), no
/// answer comes and nothing is new.
/// </summary>
public class WRTCylarixHubListener : MonoBehaviour
{
	private static WRTCylarixHubListener m_instance;

	/// <summary>
	/// The one listener, made on a persistent object named as the SDK addresses it.
	/// </summary>
	public static WRTCylarixHubListener instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("WRTCylarixHubListener");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<WRTCylarixHubListener>();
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
	/// The hub's event page, once per launch.
	/// </summary>
	public void ShowEventPopup()
	{
		GameManager.isShowEventPopup = true;
	}

	/// <summary>
	/// Asks whether the hub's board has an article the player has not read; the answer is OnHasNewArticle.
	/// </summary>
	public void HasNewArticle()
	{
		CylarixHubPlugin.HasNewArticle();
	}

	/// <summary>
	/// Asks whether the clan's board (the timeline) has a new message; the answer is OnHasNewClanArticle.
	/// </summary>
	public void HasNewClanArticle(int clanNo)
	{
		CylarixHubPlugin.HasNewClanArticle(clanNo.ToString());
	}

	/// <summary>
	/// The hub's sign-in guide (isLogin: sign in, else the account page).
	/// </summary>
	public void ShowLogInGuidePage(bool isLogin)
	{
		CylarixHubPlugin.ShowLogInGuidePage(isLogin);
	}

	public void SetCylarixHubNickName(string nickName)
	{
		CylarixHubPlugin.SetNickName(nickName);
	}

	/// <summary>
	/// The hub's answer to HasNewArticle: "1" when there is a new article (the main menu's board badge).
	/// </summary>
	public void OnHasNewArticle(string hasNew)
	{
		GameManager.isNewArticle = hasNew == "1";
	}

	/// <summary>
	/// The hub's answer to HasNewClanArticle: "1" puts the badge on the main menu's clan button.
	/// </summary>
	public void OnHasNewClanArticle(string hasNew)
	{
		GameObject main = GameObject.Find("Main(Clone)");
		if (hasNew == "1" && main != null)
			main.GetComponent<UIMain>().OnNewTimeLineMessage();
	}
}
