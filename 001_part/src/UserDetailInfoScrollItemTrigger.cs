using UnityEngine;

/// <summary>
/// The player shown by a row of a player list (clan members, join requests).
/// </summary>
public class UserDetailInfoScrollItemTrigger : MonoBehaviour
{
	public long playerNo;
}
