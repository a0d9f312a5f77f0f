using UnityEngine;

/// <summary>
/// The accept and refuse buttons of one join request on the member screen (UIClanMember.RefreshJoinPage sets
/// selectedPlayerNo).
/// </summary>
public class UIClanReqJoinTrigger : MonoBehaviour
{
	public long selectedPlayerNo;

	public void OnAccept()
	{
		ClanMember().AcceptPlayer(selectedPlayerNo);
	}

	public void OnDeny()
	{
		ClanMember().DenyPlayer(selectedPlayerNo);
	}

	private static UIClanMember ClanMember()
	{
		return GameObject.Find("ClanMember(Clone)").GetComponent<UIClanMember>();
	}
}
