using UnityEngine;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The popup with the result of the clan's last match (ClanManager.mClanSimpleInfo1/2 of mLastMatchResultInfo):
/// both clans with their match points, and win, draw or loss for the player's clan. Closing it gives the clan
/// screen back.
/// </summary>
public class UIClanResultPopup : MonoBehaviour
{
	/// <summary>
	/// Set by the clan screen that opens the popup (a property, so that it is not part of the prefab).
	/// </summary>
	public UIClanner clanner { get; set; }
	public UILabel labelClanName1;
	public UILabel labelClanName2;
	public UILabel labelScore1;
	public UILabel labelScore2;
	public UILabel labelResult;

	void Start()
	{
		ClanManager clanMgr = ClanManager.instance;
		clan_simple_info clan1 = clanMgr.mClanSimpleInfo1;
		clan_simple_info clan2 = clanMgr.mClanSimpleInfo2;
		if (clan1 == null || clan2 == null)
			return;

		int score1 = clan1.GetPropTable(prop.clan_match_point);
		int score2 = clan2.GetPropTable(prop.clan_match_point);
		labelClanName1.text = clan1.GetTextTable(prop.clan_name);
		labelClanName2.text = clan2.GetTextTable(prop.clan_name);
		labelScore1.text = score1.ToString();
		labelScore2.text = score2.ToString();

		// The player's clan is the one with the player's clan number.
		bool firstIsMine = clan1.GetPropTable(prop.clan_no) == clanMgr.mClanNo;
		int myScore = firstIsMine ? score1 : score2;
		int enemyScore = firstIsMine ? score2 : score1;
		if (myScore > enemyScore)
			labelResult.text = Localization.Localize("CLAN_WIN");
		else if (myScore < enemyScore)
			labelResult.text = Localization.Localize("CLAN_LOST");
		else
			labelResult.text = Localization.Localize("CLAN_DRAW");
	}

	public void OnClose()
	{
		clanner.OnClanResultClose();
		NGUITools.Destroy(gameObject);
	}
}
