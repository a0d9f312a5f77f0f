using UnityEngine;
using System;

/// <summary>
/// The shared popup host on "Panel-Popup": a single-button popup and a two-button (choose) popup. Whoever opens
/// one passes a popup type; the button pressed is reported through the matching event with that type, and each
/// subscriber reacts only to the types it opened.
/// </summary>
public class PopupUIManager : MonoBehaviour
{
	public delegate void PushSinglePopupBtn(int popupType);
	public delegate void PushChoosePopupLeftBtn(int popupType);
	public delegate void PushChoosePopupRightBtn(int popupType);
	public delegate void PushPopupCloseBtn(int popupType);

	public event PushSinglePopupBtn pushSinglePopupBtn;
	public event PushChoosePopupLeftBtn pushChoosePopupLeftBtn;
	public event PushChoosePopupRightBtn pushChoosePopupRightBtn;
	public event PushPopupCloseBtn pushPopupCloseBtn;

	/// <summary>
	/// Popup types of the main menu and the car info. The over-limit confirm opened by the car info is the one
	/// the main menu's right button handles as the garage point confirm, so the two share a value.
	/// </summary>
	public enum PopupType
	{
		OK = 100,
		OverLimitUsingJokerOrNormal,
		POPUP_BACKKEY_APP_QUIT,
		POPUP_AD_DISABLE,
		POPUP_FREE_TROPHY,
		POPUP_RETRY_MAIN_EVENT_POLLING,
		POPUP_LEAGUE_GO_MIGRATION,
		POPUP_LOGOUT,
		POPUP_NOTICE,
		POPUP_BACKKEY_MAIN_RETRY,
		POPUP_STORE_LINK,
		POPUP_LOGIN_FAILED,
		POPUP_DIRECT,
		POPUP_GARAGE_POINT_CONFIRM = OverLimitUsingJokerOrNormal,
	}

	/// <summary>
	/// Popup types of the options screen.
	/// </summary>
	public enum POPUP_TYPE
	{
		UNREGISTER = 200,
		INSUFFICIENT_GEM,
		NONE,
		ERROR,
	}

	/// <summary>
	/// Popup types of the garage.
	/// </summary>
	public enum PopupID
	{
		Only_PopupClose = 300,
		Break_Car,
		Change_Limit,
		Change_Mission,
		Move_Crew,
	}

	public enum HelpIndex
	{
		HELP_TUNING_TITLE = 400,
	}

	public GameObject singlePopup;
	public GameObject choosePopup;

	private int m_popupType;

	void Awake()
	{
		if (singlePopup == null)
			singlePopup = transform.Find("SinglePopup").gameObject;
		if (choosePopup == null)
			choosePopup = transform.Find("ChoosePopup").gameObject;
		singlePopup.SetActive(false);
		choosePopup.SetActive(false);
	}

	public void OpenSinglePopup(string title, string desc, string button, int popupType)
	{
		m_popupType = popupType;
		choosePopup.SetActive(false);
		SetText(singlePopup, "Label-Title", title);
		SetText(singlePopup, "Label-Desc", desc);
		SetText(singlePopup, "Button/Label", button);
		singlePopup.SetActive(true);
	}

	public void OpenChoosePopup(string title, string desc, string leftButton, string rightButton, int popupType)
	{
		m_popupType = popupType;
		singlePopup.SetActive(false);
		SetText(choosePopup, "Label-Title", title);
		SetText(choosePopup, "Label-Desc", desc);
		SetText(choosePopup, "ButtonLeft/Label", leftButton);
		SetText(choosePopup, "ButtonRight/Label", rightButton);
		choosePopup.SetActive(true);
	}

	// ---- buttons ----
	public void OnSinglePopupButton()
	{
		singlePopup.SetActive(false);
		if (pushSinglePopupBtn != null)
			pushSinglePopupBtn(m_popupType);
	}

	public void OnChoosePopupLeftButton()
	{
		choosePopup.SetActive(false);
		if (pushChoosePopupLeftBtn != null)
			pushChoosePopupLeftBtn(m_popupType);
	}

	public void OnChoosePopupRightButton()
	{
		choosePopup.SetActive(false);
		if (pushChoosePopupRightBtn != null)
			pushChoosePopupRightBtn(m_popupType);
	}

	public void OnPopupCloseButton()
	{
		singlePopup.SetActive(false);
		choosePopup.SetActive(false);
		if (pushPopupCloseBtn != null)
			pushPopupCloseBtn(m_popupType);
	}

	private static void SetText(GameObject popup, string path, string text)
	{
		popup.transform.Find(path).GetComponent<UILabel>().text = text;
	}
}
