/*
 * Runs a race-start sequence that advances one step per second: StartCountdown arms it, then
 * Update counts from 4 down to -2. Along the way it swaps the 3, 2, 1 and Go labels, lights a row
 * of five red lights and then five green ones, and shrinks whichever label is showing within each
 * second. All timing state lives in currentCount and currentSubSecond. Start leaves currentCount
 * at -2, so Update does nothing until StartCountdown is called, and after the sequence it settles
 * back at -2 and idles again.
 */
using UnityEngine;

public class UIRaceCountdownHandler : MonoBehaviour {
	
	public GameObject displayRaceCountdown1GO;
	public GameObject displayRaceCountdown2GO;
	public GameObject displayRaceCountdown3GO;
	public GameObject displayRaceCountdownGo;
	public GameObject displayRaceCountdownLightsGO;
	public GameObject displayRaceCountdownGreenLight1GO;
	public GameObject displayRaceCountdownGreenLight2GO;
	public GameObject displayRaceCountdownGreenLight3GO;
	public GameObject displayRaceCountdownGreenLight4GO;
	public GameObject displayRaceCountdownGreenLight5GO;
	public GameObject displayRaceCountdownRedLight1GO;
	public GameObject displayRaceCountdownRedLight2GO;
	public GameObject displayRaceCountdownRedLight3GO;
	public GameObject displayRaceCountdownRedLight4GO;
	public GameObject displayRaceCountdownRedLight5GO;
	
	/// <summary>
	/// Countdown step: 4 is the silent first second after StartCountdown, 3 to 0 each show a label,
	/// -1 clears everything, and anything below -1 makes Update return at once.
	/// </summary>
	int currentCount;
	/// <summary>
	/// Time left in the current step, counting down from 1; it also drives the shrinking scale of
	/// the visible label.
	/// </summary>
	float currentSubSecond;
	
	void Start () {
		currentCount = -2;
		displayRaceCountdown3GO.SetActive(false);
		displayRaceCountdown2GO.SetActive(false);
		displayRaceCountdown1GO.SetActive(false);
		displayRaceCountdownGo.SetActive(false);
		displayRaceCountdownLightsGO.SetActive(false);
		displayRaceCountdownGreenLight1GO.SetActive(false);
		displayRaceCountdownGreenLight2GO.SetActive(false);
		displayRaceCountdownGreenLight3GO.SetActive(false);
		displayRaceCountdownGreenLight4GO.SetActive(false);
		displayRaceCountdownGreenLight5GO.SetActive(false);
		displayRaceCountdownRedLight1GO.SetActive(false);
		displayRaceCountdownRedLight2GO.SetActive(false);
		displayRaceCountdownRedLight3GO.SetActive(false);
		displayRaceCountdownRedLight4GO.SetActive(false);
		displayRaceCountdownRedLight5GO.SetActive(false);
	}
	
	void Update () 
	{
		if(currentCount<-1)return;
		
		currentSubSecond-=Time.deltaTime;
		// Adding 1 rather than resetting to 1 keeps the overshoot, so steps stay one second apart
		// on average: with 0.016 s frames the value reaches -0.008, becomes 0.992 and the count
		// drops by one. Only one step can advance per frame.
		if(currentSubSecond<=0)
		{
			currentSubSecond++;
			currentCount--;
			if(currentCount==3)
			{
				displayRaceCountdown3GO.SetActive(true);
				displayRaceCountdown2GO.SetActive(false);
				displayRaceCountdown1GO.SetActive(false);
				displayRaceCountdownGo.SetActive(false);
				// All five red lights come on with the 3; each later step turns off the outer
				// pair, leaving lights 2 to 4 at step 2 and only light 3 at step 1.
				displayRaceCountdownRedLight1GO.SetActive(true);
				displayRaceCountdownRedLight2GO.SetActive(true);
				displayRaceCountdownRedLight3GO.SetActive(true);
				displayRaceCountdownRedLight4GO.SetActive(true);
				displayRaceCountdownRedLight5GO.SetActive(true);
			}
			else if(currentCount==2)
			{
				displayRaceCountdown3GO.SetActive(false);
				displayRaceCountdown2GO.SetActive(true);
				displayRaceCountdown1GO.SetActive(false);
				displayRaceCountdownGo.SetActive(false);
				displayRaceCountdownRedLight1GO.SetActive(false);
				displayRaceCountdownRedLight2GO.SetActive(true);
				displayRaceCountdownRedLight3GO.SetActive(true);
				displayRaceCountdownRedLight4GO.SetActive(true);
				displayRaceCountdownRedLight5GO.SetActive(false);
			}
			else if(currentCount==1)
			{
				displayRaceCountdown3GO.SetActive(false);
				displayRaceCountdown2GO.SetActive(false);
				displayRaceCountdown1GO.SetActive(true);
				displayRaceCountdownGo.SetActive(false);
				displayRaceCountdownRedLight2GO.SetActive(false);
				displayRaceCountdownRedLight3GO.SetActive(true);
				displayRaceCountdownRedLight4GO.SetActive(false);
			}
			else if(currentCount==0)
			{
				displayRaceCountdown3GO.SetActive(false);
				displayRaceCountdown2GO.SetActive(false);
				displayRaceCountdown1GO.SetActive(false);
				displayRaceCountdownGo.SetActive(true);
				displayRaceCountdownRedLight3GO.SetActive(false);
				// Go swaps the last remaining red light for all five green lights.
				displayRaceCountdownGreenLight1GO.SetActive(true);
				displayRaceCountdownGreenLight2GO.SetActive(true);
				displayRaceCountdownGreenLight3GO.SetActive(true);
				displayRaceCountdownGreenLight4GO.SetActive(true);
				displayRaceCountdownGreenLight5GO.SetActive(true);
			}
			else if(currentCount==-1)
			{
				// At -1 the whole display, including the lights container, is hidden; one more
				// second moves the count to -2, which matches no branch and stops further updates.
				displayRaceCountdown3GO.SetActive(false);
				displayRaceCountdown2GO.SetActive(false);
				displayRaceCountdown1GO.SetActive(false);
				displayRaceCountdownGo.SetActive(false);
				displayRaceCountdownLightsGO.SetActive(false);
				displayRaceCountdownGreenLight1GO.SetActive(false);
				displayRaceCountdownGreenLight2GO.SetActive(false);
				displayRaceCountdownGreenLight3GO.SetActive(false);
				displayRaceCountdownGreenLight4GO.SetActive(false);
				displayRaceCountdownGreenLight5GO.SetActive(false);
				displayRaceCountdownRedLight1GO.SetActive(false);
				displayRaceCountdownRedLight2GO.SetActive(false);
				displayRaceCountdownRedLight3GO.SetActive(false);
				displayRaceCountdownRedLight4GO.SetActive(false);
				displayRaceCountdownRedLight5GO.SetActive(false);
			}
		}
		
		// The scale shrinks linearly with the time left in the step: 1.5 just after a step starts,
		// 0.75 at mid-second and near 0 as it ends, e.g. 0.992 gives about 1.49.
		float rat = 1;
		if(currentCount==3)
		{
			rat = 1.5f*currentSubSecond;
			displayRaceCountdown3GO.transform.localScale = new Vector3(rat,rat,1);
		}
		else if(currentCount==2)
		{
			rat = 1.5f*currentSubSecond;
			displayRaceCountdown2GO.transform.localScale = new Vector3(rat,rat,1);
		}
		else if(currentCount==1)
		{
			rat = 1.5f*currentSubSecond;
			displayRaceCountdown1GO.transform.localScale = new Vector3(rat,rat,1);
		}
		else if(currentCount==0)
		{
			rat = 1.5f*currentSubSecond;
			displayRaceCountdownGo.transform.localScale = new Vector3(rat,rat,1);
		}
	}
	
	public void StartCountdown()
	{
		// Starting at 4 gives one full second of only the empty lights before the first decrement
		// reaches 3.
		currentCount = 4;
		currentSubSecond = 1f;
		displayRaceCountdown3GO.SetActive(false);
		displayRaceCountdown2GO.SetActive(false);
		displayRaceCountdown1GO.SetActive(false);
		displayRaceCountdownGo.SetActive(false);
		displayRaceCountdownLightsGO.SetActive(true);
		displayRaceCountdownGreenLight1GO.SetActive(false);
		displayRaceCountdownGreenLight2GO.SetActive(false);
		displayRaceCountdownGreenLight3GO.SetActive(false);
		displayRaceCountdownGreenLight4GO.SetActive(false);
		displayRaceCountdownGreenLight5GO.SetActive(false);
		displayRaceCountdownRedLight1GO.SetActive(false);
		displayRaceCountdownRedLight2GO.SetActive(false);
		displayRaceCountdownRedLight3GO.SetActive(false);
		displayRaceCountdownRedLight4GO.SetActive(false);
		displayRaceCountdownRedLight5GO.SetActive(false);
		
		// Pre-sets the 3 to its starting scale, matching what Update applies on the frame it first
		// appears.
		displayRaceCountdown3GO.transform.localScale = new Vector3(1.5f,1.5f,1);
	}
}
