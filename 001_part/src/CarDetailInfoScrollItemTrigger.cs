using UnityEngine;

/// <summary>
/// The car shown by a car icon in a list (clan members, race results).
/// </summary>
public class CarDetailInfoScrollItemTrigger : MonoBehaviour
{
	public short carNo;
	public short carLv;
}
