/*
 * Keeps one persistent handler: the first Awake claims m_instance and survives scene loads, and
 * any later copy destroys itself. Each Show method passes a message, localized from a key or given
 * as is, to ShowPopup. ShowPopup lifts the input cover, stores what the button should do and shows
 * the popup. OnErrorPopupButton hides the popup and runs that stored action once.
 */
using UnityEngine;
using System;

/// <summary>
/// Error popups of requests and downloads, and the screen cover that blocks input while a request runs. The
/// popup is the "ErrorPopup" child with its "Label"; its button calls OnErrorPopupButton.
/// </summary>
public class RequestErrorHandler : MonoBehaviour {

	public enum errorType {
		UNREGIST_NETWORK_DISABLE,
		UNREGIST_TIMEOUT,
		UNREGIST_DESERIALIZE_FAIL,
	}

	public static RequestErrorHandler m_instance;

	private Action onPopupButton;

	public static RequestErrorHandler instance {
		get { return m_instance; }
	}

	private void Awake() {
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	public void SetDisableScreen(bool disable) {
		transform.Find("DisableScreen").gameObject.SetActive(disable);
	}

	public void ShowNetworkErrorPopup() {
		ShowPopup(Localization.Localize("ERROR_NETWORK_UNSTABLE"), null);
	}

	public void ShowAssetBundleRetryPopup(string messageKey) {
		ShowPopup(Localization.Localize(messageKey), null);
	}

	public void ShowSystemErrorPopup(string messageKey, bool quit) {
		ShowPopup(Localization.Localize(messageKey), quit ? (Action)Application.Quit : null);
	}

	public void ShowUnregistRetryPopup(GameOptionsUIManager owner, errorType type, string message) {
		ShowPopup(message, owner.StartUnregister);
	}

	public void OnErrorPopupButton() {
		transform.Find("ErrorPopup").gameObject.SetActive(false);
		// The action is cleared before it runs. An action that opens another popup therefore keeps
		// its own stored action, and a second press never repeats the old one.
		Action action = onPopupButton;
		onPopupButton = null;
		if (action != null)
			action();
	}

	private void ShowPopup(string message, Action onButton) {
		SetDisableScreen(false);
		onPopupButton = onButton;
		transform.Find("ErrorPopup").gameObject.SetActive(true);
		transform.Find("ErrorPopup/Label").GetComponent<UILabel>().text = message;
	}
}
