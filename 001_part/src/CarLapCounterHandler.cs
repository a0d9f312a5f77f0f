using UnityEngine;

/// <summary>
/// On a car's "LogicCollider": counts the car's laps at the track's checkpoints. A checkpoint is a
/// trigger named "LapCounter" followed by the number of the nav point it stands at; "LapCounter0" is the
/// start and finish line. Crossing the line after the last checkpoint starts the next lap. Each
/// checkpoint becomes the car's respawn point and is reported to the race through
/// CarBaseLogic.SetCarRaceProgress("nav;lap").
/// </summary>
public class CarLapCounterHandler : MonoBehaviour
{
	const string checkpointName = "LapCounter";

	CarBaseLogic carBaseLogic;
	int lap;
	int lastNav;

	public void Initialise()
	{
		carBaseLogic = transform.parent.GetComponent<CarBaseLogic>();
		lap = 1;
		lastNav = 0;
	}

	/// <summary>
	/// True when the car's last checkpoint is nav point nav on lap lap.
	/// </summary>
	public bool IsAt(int nav, int lap)
	{
		return lastNav == nav && this.lap == lap;
	}

	void OnTriggerEnter(Collider other)
	{
		if (carBaseLogic == null || !other.name.StartsWith(checkpointName))
			return;
		int nav;
		if (!int.TryParse(other.name.Substring(checkpointName.Length), out nav))
			return;

		// Only forward: the line counts after the lap's last checkpoint, a checkpoint after the one before.
		if (nav == 0) {
			if (lastNav == 0)
				return;
			lap++;
		}
		else if (nav <= lastNav) {
			return;
		}
		lastNav = nav;

		carBaseLogic.SetRespawnPoint(other.transform);
		carBaseLogic.SetCarRaceProgress(nav + ";" + lap);
	}
}
