/*
 * A paged help popup. Show takes a help title and looks up its page count. It resets to page 1 and
 * fills the title and page text from localization keys built from the title's enum name. The left
 * and right handlers step pages, recolor the arrows and refresh the text through the private Show.
 * A "Clanner(Clone)" object, if found, is told when the popup opens and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIHelp : MonoBehaviour {
	public UILabel labelTitle;
	public UILabel labelContents;
	public UILabel labelPage;
	
	public Transform trLeftArrow;
	public Transform trRightArrow;
	public Transform trClose;
	public Transform trPage;
	
	public bool isShowTip = false;
	
	public enum HELP_TITLE
	{
		MISSION_MAIN,
		MISSION_RACE_SELECT,
		READY_CAR,
		BUY_ITEM,
		LEAGUE_MAIN,
		CUP_MAIN,
		CUP_DETAIL,
		GARAGE,
		GARAGE_TUNE,
		GARAGE_TUNE_SELECT_CARD,	
		GARAGE_TUNE_MY_CARD,
		CAR_BUY,
		TEAM_MANAGE,		
		SCOUT,		
		CREW_CHANGE,
		ACHIEVE,
		CLAN_MISSION,
		CLAN_MISSION_DETAIL,
		CLAN_MAIN,
		CLAN_MAKE_GHOST,
		CLAN_BATTLE_RACE,
		MESSAGE_BOX,
		GASOLINE_CHARGE,
		CLAN_START,
		SPMISSION_MAIN,
		COMPOSE_MAIN,
		QUICK_RACE
	}
	
	/// <summary>
	/// Page count for each title. Every HELP_TITLE member has an entry, and a new member needs one
	/// here.
	/// </summary>
	private Dictionary<HELP_TITLE, short> dicPageCount = new Dictionary<HELP_TITLE, short> ()
	{{HELP_TITLE.MISSION_MAIN, 2},
		{HELP_TITLE.MISSION_RACE_SELECT, 3},
		{HELP_TITLE.READY_CAR, 3},
		{HELP_TITLE.BUY_ITEM, 1},
		{HELP_TITLE.LEAGUE_MAIN, 3},
		{HELP_TITLE.CUP_MAIN, 2},
		{HELP_TITLE.CUP_DETAIL, 1},
		{HELP_TITLE.GARAGE, 6},
		{HELP_TITLE.GARAGE_TUNE, 2},
		{HELP_TITLE.GARAGE_TUNE_SELECT_CARD, 1},
		{HELP_TITLE.GARAGE_TUNE_MY_CARD, 2},
		{HELP_TITLE.CAR_BUY, 2},
		{HELP_TITLE.TEAM_MANAGE, 3},
		{HELP_TITLE.SCOUT, 2},
		{HELP_TITLE.CREW_CHANGE, 1},
		{HELP_TITLE.ACHIEVE, 1},
		{HELP_TITLE.CLAN_MISSION, 2},
		{HELP_TITLE.CLAN_MISSION_DETAIL, 2},
		{HELP_TITLE.CLAN_MAIN, 5},
		{HELP_TITLE.CLAN_MAKE_GHOST, 1},
		{HELP_TITLE.CLAN_BATTLE_RACE, 2},
		{HELP_TITLE.MESSAGE_BOX, 2},
		{HELP_TITLE.GASOLINE_CHARGE, 2},
		{HELP_TITLE.CLAN_START, 2},
		{HELP_TITLE.SPMISSION_MAIN, 3},
		{HELP_TITLE.COMPOSE_MAIN, 3},
		{HELP_TITLE.QUICK_RACE, 1},
	};
	
	private short maxPage = 0;
	private short currentPage = 1;
	private bool enableClick = false;
	private HELP_TITLE mHelpTitle;
	/// <summary>
	/// Arrow color when that direction can still page: full red, 188/255 green, no blue.
	/// </summary>
	Color orange = new Color(255.0f/255.0f, 188/255.0f, 0/255.0f);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/*
	 * BUTTON
	 */
	public void OnClose()
	{
		// The coroutine hides the popup at once, since it ends without yielding a wait.
		StartCoroutine (ChangeCloseButton());
		
		GameObject clanner = GameObject.Find ("Clanner(Clone)");
		if (clanner != null) {
			clanner.SendMessage("OnHelpClose", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator ChangeCloseButton()
	{
		gameObject.SetActive (false);
		isShowTip = false;
		
		yield break;
	}
	
	public void Show(HELP_TITLE helpTitle)
	{
		isShowTip = true;
		// A title with no entry would leave maxPage at 0.
		dicPageCount.TryGetValue(helpTitle, out maxPage);
		mHelpTitle = helpTitle;
		
		// The page indicator is shown only for multi-page help.
		if(maxPage > 1)
		{
			trPage.gameObject.SetActive(true);
		} else {
			trPage.gameObject.SetActive(false);
		}
		
		currentPage = 1;
		labelPage.text = currentPage + "/" + maxPage;
		
		// Keys come from the enum name; GARAGE gives "HELP_GARAGE_TITLE", and page 1
		// "HELP_GARAGE_PAGE1".
		labelTitle.text = Localization.Localize("HELP_" + helpTitle + "_TITLE");
		labelContents.text = Localization.Localize("HELP_" + mHelpTitle + "_PAGE" + currentPage);
		
		gameObject.SetActive (true);
		ChangeButton();
		enableClick = true;

		GameObject clanner = GameObject.Find ("Clanner(Clone)");
		if (clanner != null) {
			clanner.SendMessage("OnHelpShow", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// A help icon whose target is this popup sends its title here.
	/// </summary>
	public void OnHelp(HELP_TITLE helpTitle)
	{
		Show(helpTitle);
	}

	/// <summary>
	/// Refreshes text for the current page without resetting it, unlike Show(HELP_TITLE).
	/// </summary>
	void Show()
	{
		labelPage.text = currentPage + "/" + maxPage;
		labelContents.text = Localization.Localize("HELP_" + mHelpTitle + "_PAGE" + currentPage);
		
		enableClick = true;
	}
	
	void ChangeButton()
	{
		// On a one-page help, page 1 is also the last, and both arrows go gray here.
		if(currentPage == 1)
		{
			trLeftArrow.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
			if(maxPage >= 2)
			{
				trRightArrow.Find("Arrow").GetComponent<UISprite>().color = orange;
			} else {
				trRightArrow.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
			}
		} else if(currentPage == maxPage)
		{
			trRightArrow.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
			trLeftArrow.Find("Arrow").GetComponent<UISprite>().color = orange;
		} else {
			trRightArrow.Find("Arrow").GetComponent<UISprite>().color = orange;
			trLeftArrow.Find("Arrow").GetComponent<UISprite>().color = orange;
		}
	}
	
	public void OnRight()
	{
		// Stops at the last page; GARAGE has 6 pages, so OnRight does nothing on page 6.
		if(maxPage == 1) return;
		if(currentPage == maxPage) return;
		if(enableClick == false) return;
		
		// Closed until the private Show reopens it, in the same call.
		enableClick = false;
		
		currentPage++;
		ChangeButton();
		
		Show ();
	}
	
	public void OnLeft()
	{
		if(maxPage == 1) return;
		// Stops at page 1.
		if(currentPage == 1) return;
		if(enableClick == false) return;
		
		enableClick = false;
		
		currentPage--;
		ChangeButton();
		
		Show ();
	}
}
