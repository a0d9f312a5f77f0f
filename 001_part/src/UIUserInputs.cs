/*
 * Lays out and shows the on-screen driving controls and keeps a shared nitro count. Awake marks
 * large screens, and Initialise then shrinks and repositions the slider and wheel for them.
 * Initialise also records each control's left and right anchor offsets in controlPos, picks which
 * steering control to show, and applies the left/right flip from those recorded offsets. SetFlip
 * can be called again later because both of its branches rebuild anchors from controlPos, not from
 * the current widgets. UpdateControls turns the wheel graphic on each call until Disable is used,
 * and the nitro setters clamp the static count.
 */
using UnityEngine;
using System.Collections;

public class UIUserInputBase
{
	private float touchX =0;
    private float touchY =0;
    private bool touchStartedInside = false;

    private bool AxisX_inverted = false;
    private bool AxisY_inverted = false;

    private float output_AxisX = 0;
    private float output_AxisY = 0;

    private bool output_On = false;
}
	
public class UIUserInputs : MonoBehaviour {
	/// <summary>
	/// Static, so one count is shared by every instance and readable without a reference to this
	/// component; Initialise and SetMaxNitros refill it to nitrosMax.
	/// </summary>
	public static int nitrosRemaining = 0;

	private int nitrosMax = 3;
	
	public GameObject go_uiButtonBreak;
	public GameObject go_uiButtonDirectionalWheel;	
	public GameObject go_uiHudNitroBoltsRight;
	
	public UISlider slider;
	public GameObject goArrow;
	public GameObject goAuto;
	
	bool isDisabled = false;
	bool iPadVersion = false;
	/// <summary>
	/// Rows hold the nitro, brake, wheel, slider, arrow and auto-drive widgets in that order;
	/// column 0 is the left anchor's absolute offset and column 1 the right's, as captured in
	/// Initialise.
	/// </summary>
	int[,] controlPos = new int[6,2];

    void Awake()
    {
		// If the screen is bigger than a normal iPhone definetly load the iPad specific sprites.
		if(GameSettings.instance.screenPhysicalSize > 7)
		{
			// The chained assignment sets both the shared setting and the local flag; screens of 7
			// or less leave both as they were.
			GameSettings.instance.isHDController = iPadVersion = true;
		}
    }
    
    private IEnumerator ChangeSliderSize()
    {
    	// Integer arithmetic truncates: a width of 100 becomes 66, and 300 becomes 200.
    	slider.transform.Find("Background").GetComponent<UISprite>().width = slider.transform.Find("Background").GetComponent<UISprite>().width*2/3;
    	slider.transform.Find("Foreground").GetComponent<UISprite>().width = slider.transform.Find("Foreground").GetComponent<UISprite>().width*2/3;
    	slider.transform.Find("Thumb").GetComponent<UISprite>().width = slider.transform.Find("Thumb").GetComponent<UISprite>().width*2/3;
    	
    	// Automate the reset of the collider for the slider
    	slider.GetComponent<UIWidget>().leftAnchor.absolute=20;
    	// The anchors become left 20, right 234, bottom 110 and top 164, written here as the sums
    	// shown.
    	slider.GetComponent<UIWidget>().rightAnchor.absolute=20+234-20;
    	slider.GetComponent<UIWidget>().bottomAnchor.absolute=294-184;
    	slider.GetComponent<UIWidget>().topAnchor.absolute=294-130;
    	// The collider is added only after three end-of-frame waits, so it is built from the
    	// widget's size three frames after the resize rather than in the same frame.
    	yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
    	NGUITools.AddWidgetCollider(slider.gameObject);
    }
    
    private IEnumerator ChangeWheelPos()
    {
    	// Takes the current anchor span, shrinks it to 80% and pins the wheel 20 units from its
    	// anchor edge: left 10 and right 210 give a width of 160, then left 20, right 180 and top
    	// 160; the int casts drop fractions.
    	float width = Mathf.Abs(go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.absolute-go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.absolute);
    	width*=0.8f;
    	go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.absolute=20;
    	go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.absolute=(int)width+20;
    	go_uiButtonDirectionalWheel.GetComponent<UIWidget>().topAnchor.absolute=(int)width;
    	yield return new WaitForEndOfFrame();
    }
    
	// Use this for initialization
	public void Initialise () 
	{
		// StartCoroutine runs each coroutine up to its first yield immediately, so the new slider
		// and wheel anchors are already set when controlPos is read below and become the stored
		// layout.
		if(iPadVersion)
		{
			StartCoroutine(ChangeSliderSize());
			StartCoroutine(ChangeWheelPos());
		}
        nitrosMax = 3;
		nitrosRemaining = nitrosMax;
		
		// Setup Control Pos
		controlPos[0,0] = go_uiHudNitroBoltsRight.GetComponent<UIWidget>().leftAnchor.absolute;
		controlPos[0,1] = go_uiHudNitroBoltsRight.GetComponent<UIWidget>().rightAnchor.absolute;
		controlPos[1,0] = go_uiButtonBreak.GetComponent<UIWidget>().leftAnchor.absolute;
		controlPos[1,1] = go_uiButtonBreak.GetComponent<UIWidget>().rightAnchor.absolute;
		controlPos[2,0] = go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.absolute;
		controlPos[2,1] = go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.absolute;
		controlPos[3,0] = slider.GetComponent<UIWidget>().leftAnchor.absolute;
		controlPos[3,1] = slider.GetComponent<UIWidget>().rightAnchor.absolute;
		controlPos[4,0] = goArrow.GetComponent<UIWidget>().leftAnchor.absolute;
		controlPos[4,1] = goArrow.GetComponent<UIWidget>().rightAnchor.absolute;
		controlPos[5,0] = goAuto.GetComponent<UIWidget>().leftAnchor.absolute;
		controlPos[5,1] = goAuto.GetComponent<UIWidget>().rightAnchor.absolute;
		
		// Anchors must be recorded before SetFlip, which overwrites them from controlPos; calling
		// it earlier would apply the array's initial zero offsets.
		SetControlScheme();
		
		SetFlip(GameSettings.instance.flip);
	}
	
	/// <summary>
	/// FixedUpdate is called once per physics loop
	/// </summary>
	void FixedUpdate()
	{
	}
	
	/// <summary>
	/// Disable this instance.
	/// - Playmode is finished, so don't need to use the controls anymore.
	/// </summary>
	public void Disable()
	{
		// Stops UpdateControls from turning the wheel; no member of this class clears the flag
		// again.
		isDisabled = true;
	}
		
	public void AutoAccelerate(bool auto)
	{ 
	}
	
	public void SetFlip(bool flip)
	{
		// Nitro and brake move from right-relative to left-relative anchors, with left and right
		// swapped and made positive: offsets of -200 and -50 become left 50 and right 200.
		if(flip)
		{
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().leftAnchor.relative=0;
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().leftAnchor.absolute=Mathf.Abs(controlPos[0,1]);
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().rightAnchor.relative=0;
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().rightAnchor.absolute=Mathf.Abs(controlPos[0,0]);
			
			go_uiButtonBreak.GetComponent<UIWidget>().leftAnchor.relative=0;
			go_uiButtonBreak.GetComponent<UIWidget>().leftAnchor.absolute=Mathf.Abs(controlPos[1,1]);
			go_uiButtonBreak.GetComponent<UIWidget>().rightAnchor.relative=0;
			go_uiButtonBreak.GetComponent<UIWidget>().rightAnchor.absolute=Mathf.Abs(controlPos[1,0]);
			
			// The steering controls become right-relative with swapped, negated offsets: a wheel
			// at left 20, right 180 from the left edge ends at left -180, right -20 from the right
			// edge, its mirror image.
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.relative=1;
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[2,1]*-1;
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.relative=1;
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[2,0]*-1;
			
			slider.GetComponent<UIWidget>().leftAnchor.relative=1;
			slider.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[3,1]*-1;
			slider.GetComponent<UIWidget>().rightAnchor.relative=1;
			slider.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[3,0]*-1;
			
			goArrow.GetComponent<UIWidget>().leftAnchor.relative=1;
			goArrow.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[4,1]*-1;
			goArrow.GetComponent<UIWidget>().rightAnchor.relative=1;
			goArrow.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[4,0]*-1;
			
			goAuto.GetComponent<UIWidget>().leftAnchor.relative=1;
			goAuto.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[5,1]*-1;
			goAuto.GetComponent<UIWidget>().rightAnchor.relative=1;
			goAuto.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[5,0]*-1;
			
			Quaternion temp = Quaternion.identity;
			// Only the z tilt changes, 30 degrees here against 330 in the unflipped layout, so the
			// slider leans the other way.
			temp.eulerAngles = new Vector3(slider.transform.localRotation.eulerAngles.x,slider.transform.localRotation.eulerAngles.y,30);
			slider.transform.localRotation = temp;
		}
		else
		{
			// Restores the recorded offsets unchanged, on their original relative sides.
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().leftAnchor.relative=1;
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[0,0];
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().rightAnchor.relative=1;
			go_uiHudNitroBoltsRight.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[0,1];
			
			go_uiButtonBreak.GetComponent<UIWidget>().leftAnchor.relative=1;
			go_uiButtonBreak.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[1,0];
			go_uiButtonBreak.GetComponent<UIWidget>().rightAnchor.relative=1;
			go_uiButtonBreak.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[1,1];
			
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.relative=0;
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[2,0];
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.relative=0;
			go_uiButtonDirectionalWheel.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[2,1];
			
			slider.GetComponent<UIWidget>().leftAnchor.relative=0;
			slider.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[3,0];
			slider.GetComponent<UIWidget>().rightAnchor.relative=0;
			slider.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[3,1];
			
			goArrow.GetComponent<UIWidget>().leftAnchor.relative=0;
			goArrow.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[4,0];
			goArrow.GetComponent<UIWidget>().rightAnchor.relative=0;
			goArrow.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[4,1];
			
			goAuto.GetComponent<UIWidget>().leftAnchor.relative=0;
			goAuto.GetComponent<UIWidget>().leftAnchor.absolute=controlPos[5,0];
			goAuto.GetComponent<UIWidget>().rightAnchor.relative=0;
			goAuto.GetComponent<UIWidget>().rightAnchor.absolute=controlPos[5,1];
			
			Quaternion temp = Quaternion.identity;
			temp.eulerAngles = new Vector3(slider.transform.localRotation.eulerAngles.x,slider.transform.localRotation.eulerAngles.y,330);
			slider.transform.localRotation = temp;
		}
	}
	
	/// <summary>
	/// Auto-drive overrides the chosen control mode; WHEEL shows the wheel, ARROW the
	/// arrows, and SLIDER the slider.
	/// </summary>
	public void SetControlScheme()
	{
		// Each branch leaves exactly one of the four steering objects active; any control mode
		// other than WHEEL and ARROW falls through to the slider.
		if(GameManager.isAutoDrive)
		{
			go_uiButtonDirectionalWheel.gameObject.SetActive(false);
			slider.gameObject.SetActive(false);
			goArrow.SetActive(false);
			goAuto.SetActive(true);
		}
		else if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
		{
			go_uiButtonDirectionalWheel.gameObject.SetActive(true);
			slider.gameObject.SetActive(false);
			goArrow.SetActive(false);
			goAuto.SetActive(false);
		}
		else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
		{
			go_uiButtonDirectionalWheel.gameObject.SetActive(false);
			slider.gameObject.SetActive(false);
			goArrow.SetActive(true);
			goAuto.SetActive(false);
		}
		else
		{
			go_uiButtonDirectionalWheel.gameObject.SetActive(false);
			slider.gameObject.SetActive(true);
			goArrow.SetActive(false);
			goAuto.SetActive(false);
		}
	}
	
	public void UpdateControls(float steeringPosition, bool nitroDown,bool breakDown)
	{
		if(isDisabled)
			return;
		
		Vector3 tempRot = go_uiButtonDirectionalWheel.transform.localEulerAngles;
		// Steering maps linearly to wheel rotation: 0.5 turns it 90 degrees and -1 turns it -180,
		// while the x and y angles are kept.
		tempRot.z = steeringPosition * 180;
		go_uiButtonDirectionalWheel.transform.localEulerAngles = tempRot;
	}

	public void FireNitro()
	{
	}

	public void AddNitro()
	{
	}

	public void SetAvailableNitros(int newNitros)
	{
		nitrosRemaining = newNitros;
		// Values above nitrosMax are cut down to it, e.g. 5 with a maximum of 3 stores 3.
		if (nitrosRemaining > nitrosMax)
			nitrosRemaining = nitrosMax;
	}
	public void SetMaxNitros(int newMax)
	{
		// The maximum is capped at 8, and the remaining count is refilled to the new maximum.
		if (newMax > 8)
			newMax = 8;
		nitrosMax = newMax;
		nitrosRemaining = nitrosMax;
	}
}
