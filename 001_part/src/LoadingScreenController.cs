using UnityEngine;

/// <summary>
/// The loading screen shown between the menus and a race; the type says which race is starting.
/// </summary>
public class LoadingScreenController : MonoBehaviour
{
	public enum LoadingScreenType
	{
		StartMission,
		StartClanMission,
		StartLeague,
		StartClanBattle,
		StartPractice,
		StartCup,
	}
}
