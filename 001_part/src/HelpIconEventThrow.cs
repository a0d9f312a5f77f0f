/*
 * Places a help icon just right of its title label, and on click asks for that help title to be
 * shown. The request goes either to a target object or to the main menu's help popup. Start
 * localizes the label, lays the icon out from the label's drawn width, and opens the click gate.
 * Each click closes the gate until the delayed coroutine has sent its request.
 */
using UnityEngine;
using System.Collections;

public class HelpIconEventThrow : MonoBehaviour {
	public GameObject target;
	public UIHelp.HELP_TITLE helpTitle;

	private bool enableClick = false;

	public UILabel labelTitle;

	// Use this for initialization
	void Start () {
		enableClick = true;
		if (labelTitle != null) {
			UILocalize loc = labelTitle.GetComponent<UILocalize>();
			if(loc != null)
			{
				loc.Localize();
			}
			labelTitle.UpdateNGUIText();

			// New x is the label's x, plus the right edge of its drawn text, plus half the icon
			// sprite's width, plus a 10 unit gap. For example, 100 + 80 + 40/2 + 10 = 210.
			transform.localPosition = new Vector3(labelTitle.transform.localPosition.x + labelTitle.drawingDimensions.z + (GetComponent<UISprite>().width/2) + 10, transform.localPosition.y, transform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OnClick()
	{
		// Extra clicks during the 0.1 second wait are dropped, so each wait sends one request.
		if (enableClick == false) return;
		enableClick = false;

		StartCoroutine (ChangeSprite());
	}

	IEnumerator ChangeSprite()
	{
		yield return new WaitForSeconds(0.1f);
		
		if (target != null) {
			target.SendMessage ("OnHelp", helpTitle);
		} else {
			// With no target set, the request goes to the help popup held by the MainMenuManager
			// on "UI Root".
			GameObject goMenu = GameObject.Find("UI Root");
			MainMenuManager mManager = goMenu.GetComponent<MainMenuManager>();
			mManager.uiHelp.Show(helpTitle);
		}

		enableClick = true;
	}

	public void RefreshIconPosition(UILabel changedTitle)
	{
		labelTitle = changedTitle;
		// Uses the label's width, not its drawn text edge as Start does.
		transform.localPosition = new Vector3(labelTitle.transform.localPosition.x + labelTitle.width + (GetComponent<UISprite>().width/2) + 10, transform.localPosition.y, transform.localPosition.z);
	}

}
