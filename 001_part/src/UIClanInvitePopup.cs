using UnityEngine;

/// <summary>
/// The popup where a clan officer types the nickname of a player to invite
/// (ClanManager.RequestPlayerClanInvite). The member screen shows the result.
/// </summary>
public class UIClanInvitePopup : MonoBehaviour
{
	/// <summary>
	/// Set by the member screen that opens the popup (a property, so that it is not part of the prefab).
	/// </summary>
	public UIClanMember clanMember { get; set; }
	public UIInput inputNickName;

	private bool enableClick = true;

	public void OnInvite()
	{
		if (!enableClick)
			return;

		// Nicknames are upper case (GameOptionsUIManager.ChangeNickName).
		string nickname = inputNickName.value.Trim().ToUpper();
		if (nickname.Length == 0)
			return;

		enableClick = false;
		ClanManager.instance.RequestPlayerClanInvite((int result) => {
			NGUITools.Destroy(gameObject);
			clanMember.OnInvitePopupResult(result, nickname);
		}, nickname);
	}

	public void OnClose()
	{
		if (!enableClick)
			return;
		NGUITools.Destroy(gameObject);
		clanMember.OnInvitePopupClose();
	}
}
