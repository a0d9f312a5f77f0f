using UnityEngine;

/// <summary>
/// The Bluetooth head-to-head lobby (menu "UIBlueTooth/BlueTooth"): shows who is host and guest and the
/// host's track settings; NetworkGameManager reports the other device's steps here.
/// </summary>
public class UIBlueToothMain : MonoBehaviour
{
	public UILabel labelHostName;
	public UILabel labelGuestName;
	public UILabel labelMessage;
	public UILabel labelTrack;
	public UILabel labelLap;
	public GameObject goNextButton;

	/// <summary>
	/// The other device runs another version of the game: no race.
	/// </summary>
	public void OnVersionMisMatch()
	{
		labelMessage.text = Localization.Localize("BLUETOOTH_VERSION_MISMATCH");
	}

	public void OnGuestEnter(string guestName)
	{
		labelGuestName.text = guestName;
		goNextButton.SetActive(true);
	}

	public void SetHostName(string hostName)
	{
		labelHostName.text = hostName;
	}

	/// <summary>
	/// The guest shows the track the host chose.
	/// </summary>
	public void SetGuestMapData(int trackNo, int lapCnt, int weather, int road, int obstacle, int direction)
	{
		labelTrack.text = Localization.Localize("TRACK_NAME_" + trackNo);
		labelLap.text = string.Format(Localization.Localize("LAP"), lapCnt.ToString());
	}

	/// <summary>
	/// The host went on to the car choice: the guest goes with it.
	/// </summary>
	public void OnNextButtonClicked()
	{
		NetworkGameManager.instance.clientGoToCarSelect = true;
		goNextButton.SetActive(false);
	}
}
