using UnityEngine;

/// <summary>
/// The menu root ("UI Root"): holds the shared help popup and reloads the main menu after an error.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
	public UIHelp uiHelp;

	/// <summary>
	/// Turns the menus' touch input on or off (every UI camera).
	/// </summary>
	public static void EnableTouch(bool enable)
	{
		foreach (UICamera uiCamera in FindObjectsOfType<UICamera>())
			uiCamera.enabled = enable;
	}

	/// <summary>
	/// The main menu gave up after an error: a fresh one is loaded (it asks for its data again).
	/// </summary>
	public void OnMainReloading()
	{
		StartCoroutine(LoadMenuManager.instance.LoadUI("UIMain", "Main", null, null));
	}
}
