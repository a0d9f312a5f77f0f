/*
 * Turns touch, keyboard and HUD input into the player's steering and brake outputs; the
 * accelerator is held at 1. Start reads settings, finds the initial wheel angle from the camera
 * and spawn yaws, and wires the HUD slider. SetCameraMove then unlocks Update's wheel handling,
 * and SetReady unlocks braking and arrow steering. Update handles paused, wheel and arrow modes: a
 * wheel finger is claimed in a screen corner, then mapped to steering through the top-view or
 * behind-view function. Arrow buttons, the slider and the brake and nitro buttons set the outputs
 * through their own callbacks.
 */
using UnityEngine;

public class CarControllerUserInput : CarControllerLogic
{
	private GameUIHandler gameUIHandler;
	private int inputSteeringTouchIndex = -1;
    /// <summary>
    /// Screen height over width, set in Start. It scales the width of the steering corner so the
    /// zone is about half the screen height wide in pixels: on 1280x720 the zone is x &lt; 0.28.
    /// </summary>
    private float inverseAspect = 2.0f/3.0f;
	
	/// <summary>
	/// Track heading offset from the minimap, subtracted from the touch angle in top view so the
	/// wheel direction matches the map.
	/// </summary>
	private float directionalOffset = 0;
	float controlWheelAngle = 0;

    /// <summary>
    /// Bounds checked in arrow mode before each torqueModifier step.
    /// </summary>
    private float MAXLEFTSTEER = -1.0f;
    private float MAXRIGHTSTEER = 1.0f;
	private float steeringTorque = 0.0f;
	
	bool BreakKeydown = false;
	/// <summary>
	/// Slider gain for the main range; the Edge10 value applies to the outer tenth of the slider in
	/// behind view.
	/// </summary>
	private float sliderControllerSensitivity = 0.2f;
	private float sliderControllerSensitivityEdge10 = 0.1f;
	
	Transform car0Trans = null;
	HudSlider slider;
	
	float torqueModifier = 0.18f;
	/// <summary>
	/// Set by SetReady; until then Update skips braking, arrow steering and the flip key.
	/// </summary>
	bool ready = false;
	/// <summary>
	/// Set by SetCameraMove; until then Update does nothing at all.
	/// </summary>
	bool enableRotateWheel = false;
	
	Transform mainCamTR;
	GameObject goCube;

	bool leftArrowDown = false;
	bool rightArrowDown = false;
		
	void Start()
	{
		gameUIHandler = GameObject.Find("Hud/HUD_UI").GetComponent<GameUIHandler>();
		
		//load all control values
		this.sliderControllerSensitivity = GameSettings.instance.sliderControllerSensitivity;
		this.sliderControllerSensitivityEdge10 = GameSettings.instance.sliderControllerSensitivityEdge10;
				
		MiniMapData temp = GameObject.Find("MiniMapTexture").GetComponent<MiniMapData>();
		directionalOffset = 0;
		if(!RaceManager.instance.raceData.isReverseTrack)
		{
			directionalOffset = temp.DirectionOffset;
		}
		else
		{
			directionalOffset = temp.DirectionOffsetReverse;
		}
				
		mainCamTR = GameObject.Find("Main Camera").transform;
					
		if(RaceManager.instance.raceData.isReverseTrack == true)
		{
                    
			Transform raceSpawn = GameObject.Find("RaceSpawn_Reverse1").transform;
			// Initial wheel angle: camera yaw minus the spawn's yaw plus 90 and minus the yaws of
			// its two parents.
			controlWheelAngle = mainCamTR.localEulerAngles.y - (raceSpawn.localEulerAngles.y + 90) 
				- raceSpawn.parent.localEulerAngles.y - raceSpawn.parent.parent.localEulerAngles.y;
		}
		else
		{
			Transform raceSpawn = GameObject.Find("RaceSpawn1").transform;
			controlWheelAngle = mainCamTR.localEulerAngles.y - (raceSpawn.localEulerAngles.y + 90)
				- raceSpawn.parent.localEulerAngles.y - raceSpawn.parent.parent.localEulerAngles.y;
		}
		// Negated, then wrapped once toward -180..180; for example a raw -200 becomes 200 and then
		// -160.
		controlWheelAngle *= -1;
		//20130927 為了修正車輛往顯示器翻前方向輪盤位置
		if(controlWheelAngle > 180)
		{
			controlWheelAngle -= 360;
		}
		else if(controlWheelAngle < -180)
		{
			controlWheelAngle += 360;
		}

		inverseAspect = 1f * ((float)GameSettings.instance.screenHeight / (float)GameSettings.instance.screenWidth);
		
		slider = transform.Find("Camera/PanelSlider/Slider").GetComponent<HudSlider>();
		// Slider moves steer through OnSliderValueChange, and releasing the slider recentres it
		// through OnSliderDragFinish.
		EventDelegate.Add(slider.onChange, OnSliderValueChange);
		slider.onDragFinished = OnSliderDragFinish;
		
		UICamera uic = gameUIHandler.hudCamera.GetComponent<UICamera>();
		// Adds the HUD layer to the HUD camera's event mask so HUD widgets such as the slider
		// receive touches.
		uic.eventReceiverMask = uic.eventReceiverMask | 1 << LayerMask.NameToLayer("HUD");
		
		slider.ignoreDrag = false;
		
		car0Trans = GameObject.Find("Car0").transform;
		// Nothing else in this class changes the accelerator, so the player only steers and
		// brakes.
		outputAccelerator = 1; //Start Controller value at 1.
	}
	
	#region User Input
	private void UpdateWheelTopView(Touch touch, float touch_X, float touch_Y)
	{
		// Wheel centre in normalised screen coordinates, mirrored across the screen when flip is
		// on. The HD controller layout uses its own centres.
		float wheelCentreX = 0.175f;
		float wheelCentreY = 0.2222222f;
		if(GameSettings.instance.flip)
		{
			wheelCentreX = 1 - wheelCentreX;
		}
		if (GameSettings.instance.isHDController)
		{
			wheelCentreX = 0.1233333f;
			wheelCentreY = 0.20555556f;
			if (GameSettings.instance.flip)
			{
				wheelCentreX = 0.87666667f;
			}
		}

		// The first touch in the bottom corner zone, bottom-left or bottom-right when flipped,
		// becomes the steering finger; later touches are ignored until it is released.
		if(inputSteeringTouchIndex == -1)
		{
			if(GameSettings.instance.flip == false)
			{
				if(touch_X < 0.5f * inverseAspect && touch_Y < 0.5f)
				{
					inputSteeringTouchIndex = touch.fingerId;					
				}
			}
			else
			{
				if(touch_X > 1-0.5f * inverseAspect && touch_Y < 0.5f)
				{
					inputSteeringTouchIndex = touch.fingerId;
				}
			}
		}
			
		if(touch.fingerId == inputSteeringTouchIndex)
		{
			float steeringLock = 60f;
			
			// Vector from the wheel centre to the touch, laid in the XZ plane; a touch straight
			// above the centre points along -X and gives a wheel angle of 0.
			Vector3 dirTouch = new Vector3(wheelCentreY - touch_Y, 0.0f, touch_X - wheelCentreX);
			controlWheelAngle = Utils.GetSignedXZAngle(dirTouch, new Vector3(-1f, 0, 0));
			
			//calculate the desired direction of the car
			Vector3 fwdCar = car0Trans.right;
			
			// Angle from the car's heading, taken as its right axis, to the touch direction,
			// corrected by the camera direction and track offset and wrapped into -180..180. It is
			// then negated over a 60-degree lock: a 30-degree delta gives -0.5, and 90 degrees
			// clamps to -1.
			float angleCarCamera_Car = Utils.GetSignedXZAngle(new Vector3(fwdCar.x, 0, fwdCar.z), dirTouch);
			float angleCarCamera_Delta = angleCarCamera_Car - BaseGameLogic.directionOfCamera - directionalOffset;
			if(angleCarCamera_Delta > 180)
			{
				angleCarCamera_Delta -= 360;
			}
			else if(angleCarCamera_Delta < -180)
			{
				angleCarCamera_Delta += 360;
			}
			steeringTorque = Mathf.Clamp((float)((-angleCarCamera_Delta/steeringLock)), -1f, 1f);
		}
	}
	
	private void UpdateWheelBehindView(Touch touch, float touch_X, float touch_Y)
	{
		float wheelCentreX = 0.175f;
		float wheelCentreY = 0.2222222f;
		//20130926 改成只要在左下角判斷區域就會有輪轉，不需觸碰到輪盤，取角度方式
		if(GameSettings.instance.flip)
		{
			wheelCentreX = 1 - wheelCentreX;
		}
		if(inputSteeringTouchIndex == -1)
		{//限定在左下角或右下角的判斷區域
			if(GameSettings.instance.flip == false)
			{
				if(touch_X < 0.5f * inverseAspect && touch_Y < 0.5f)
				{
					inputSteeringTouchIndex = touch.fingerId;					
				}
			}
			else
			{
				if(touch_X > 1-0.5f * inverseAspect && touch_Y < 0.5f)
				{
					inputSteeringTouchIndex = touch.fingerId;
				}
			}
			// The displayed wheel angle is zeroed on each call while no finger is claimed.
			controlWheelAngle = 0;
		}
		if(touch.fingerId == inputSteeringTouchIndex)
		{
			Vector3 dirTouch = new Vector3(wheelCentreY - touch_Y, 0.0f, touch_X - wheelCentreX);
			controlWheelAngle = Utils.GetSignedXZAngle(dirTouch, new Vector3(-1f, 0, 0));
			// The angle is clamped to ±150, then steering follows |angle|^1.37 / 1000 with its
			// sign: about 0.11 at 30 degrees and 0.48 at 90 degrees, reaching the ±0.9 cap just
			// above 140 degrees.
			controlWheelAngle = Mathf.Clamp(controlWheelAngle, -150f, 150f);
			//指數函數為y=aX^b
			if(0f < Mathf.Abs(controlWheelAngle))
			{
				float tempR = Mathf.Pow(Mathf.Abs(controlWheelAngle), 1.37f);
				if(controlWheelAngle > 0)
				{
					steeringTorque = (float)tempR / 1000f;
				}
				else if(controlWheelAngle < 0)
				{
					steeringTorque = (float)tempR / -1000f;
				}
			}
			else
			{
				steeringTorque = 0;
			}
			steeringTorque = Mathf.Clamp(steeringTorque, -0.9f, 0.9f);
		}
	}
	#endregion
	
	/// <summary>
	/// Releases the steering finger so the next touch in the corner zone can claim the wheel.
	/// </summary>
	public void InitSteerIndex()
	{
		inputSteeringTouchIndex = -1;
	}
		
	/// <summary>
	/// Enables wheel handling in Update and recomputes the starting wheel angle as Start does. It
	/// also creates an invisible, collider-less cube 10 units in front of the camera, used as a
	/// LookAt probe for the wheel display.
	/// </summary>
	void SetCameraMove()
	{
		enableRotateWheel = true;
		mainCamTR = GameObject.Find("Main Camera").transform;
		if(RaceManager.instance.raceData.isReverseTrack == true)
		{
                    
			Transform raceSpawn = GameObject.Find("RaceSpawn_Reverse1").transform;
			controlWheelAngle = mainCamTR.localEulerAngles.y - (raceSpawn.localEulerAngles.y + 90) - raceSpawn.parent.localEulerAngles.y - raceSpawn.parent.parent.localEulerAngles.y;
		}
		else
		{
			Transform raceSpawn = GameObject.Find("RaceSpawn1").transform;
			controlWheelAngle = mainCamTR.localEulerAngles.y - (raceSpawn.localEulerAngles.y + 90) - raceSpawn.parent.localEulerAngles.y - raceSpawn.parent.parent.localEulerAngles.y;
		}
		controlWheelAngle *= -1;
		//20130927 為了修正車輛往顯示器翻前方向輪盤位置
		if(controlWheelAngle > 180)
		{
			controlWheelAngle -= 360;
		}
		else if(controlWheelAngle < -180)
		{
			controlWheelAngle += 360;
		}
		
		goCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		goCube.transform.parent = mainCamTR;
		goCube.transform.localRotation = Quaternion.identity;
		goCube.transform.localScale = Vector3.one;
		goCube.transform.localPosition = Vector3.zero;
		BoxCollider bc = goCube.GetComponent<BoxCollider>();
		if(bc != null)
		{
			bc.enabled = false;
		}
		goCube.renderer.enabled = false;
		goCube.transform.Translate(Vector3.forward*10);
	}

	void SetReady()
	{
		ready = true;
	}
	
	void Update()
	{		
		// While paused no output changes, so the last steering and brake values stay in place.
		if(GlobalEventController.isGamePaused)
		{
			return;
		}
		
		if(enableRotateWheel == false)
		{
			return;
		}

		if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
		{
			//20130926 為了修正tap +\- 兩邊平均分配及讓昨天修正wheelTouch不會影響
			if(inputSteeringTouchIndex == -1)
			{
				// With no steering finger the torque eases back by 0.1 per frame without crossing
				// zero: 0.45 goes 0.35, 0.25, 0.15, 0.05, 0.
				if(steeringTorque > 0)
				{
					steeringTorque -= 0.1f;
					if(steeringTorque < 0)
					{
						steeringTorque = 0;
					}
				}
				else if(steeringTorque < 0)
				{
					steeringTorque += 0.1f;
					if(steeringTorque > 0)
					{
						steeringTorque = 0;
					}
				}
				//20130928 當後車視窗未點觸方向盤處理
				if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
				{
					// In behind view the wheel image returns 10 degrees per frame and snaps to 0
					// inside ±10.
					if(controlWheelAngle > 10)
					{
						controlWheelAngle -= 10;
					}
					else if(controlWheelAngle < -10)
					{
						controlWheelAngle += 10;
					}
					else
					{
						controlWheelAngle = 0;
					}
				}
			}

			// A lifted or cancelled steering finger frees the wheel and zeroes torque at once.
			// Other touches are normalised to 0..1 by the screen size and passed to the current
			// view's wheel function, which only acts on the claimed finger.
			foreach(Touch touch in Input.touches)
			{					
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					if(touch.fingerId == inputSteeringTouchIndex)
					{
						inputSteeringTouchIndex = -1;
						steeringTorque = 0;
					}
					continue;
				}										
				float touch_X = touch.position.x;
				float touch_Y = touch.position.y;
				touch_X/=GameSettings.instance.screenWidth;
				touch_Y/=GameSettings.instance.screenHeight;
				if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
				{
					UpdateWheelTopView(touch, touch_X, touch_Y);
				}
				else if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
				{
					UpdateWheelBehindView(touch, touch_X, touch_Y);
				}
			}
			// The wheel graphic gets the angle as a fraction of -180, so 90 degrees shows as -0.5.
			gameUIHandler.UpdateControlsUI(controlWheelAngle/-180, UI_controls_Nitro_down || NitroKeydown, UI_controls_Break_down || BreakKeydown);
		  	outputSteering = steeringTorque;
			// When not touching in top view, the wheel graphic instead shows the car's heading
			// relative to the camera. The cube looks at the car with the car's right axis as up,
			// and the angle between the cube's up and the camera's up, signed by the cross
			// product's y, replaces the value sent above.
			if(inputSteeringTouchIndex == -1 && GameSettings.instance.viewMode != GameSettings.ViewMode.BEHIND_VIEW)
			{
				if(goCube != null)
				{
					goCube.transform.LookAt(car0Trans, car0Trans.right);
					float goCubeUp = Vector3.Angle(goCube.transform.up, mainCamTR.up);
					Vector3 v3tmp = Vector3.Cross(goCube.transform.up, mainCamTR.up);
					if(v3tmp.y > 0)
					{
						goCubeUp *= -1;
					}
					gameUIHandler.UpdateControlsUI( goCubeUp / -180f, UI_controls_Nitro_down || NitroKeydown, UI_controls_Break_down || BreakKeydown);
				}
			}
		}
		
		if(!ready)
		{
			return;
		}
		
		// Brakes fully while Space or the HUD brake button is held; the value is rebuilt each
		// frame.
		BreakKeydown = false;
        
        if (Input.GetKey(KeyCode.Space))
        {
        	BreakKeydown = true; 
        }
		
		if(UI_controls_Break_down || BreakKeydown)
		{
			outputBreak = 1;
		}
		else
		{
			outputBreak = 0;
		}

        // Arrow mode nudges steering by torqueModifier per frame. The limit is checked before the
        // step, so from 0 it goes -0.18, -0.36 ... -0.90, -1.08 and then holds. The return also
        // skips the flip key.
        if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
        {
            CheckArrowDirection();
            if (leftArrowDown)
            {
                TorqueLeft();
            }
            else if (rightArrowDown)
            {
                TorqueRight();
            }
            return;
       }

		//20140106 add Keyboard flip
		if (Input.GetKeyUp(KeyCode.F))
		{
			// Pressing F mirrors the control layout and tells the HUD to match.
			GameSettings.instance.flip = !GameSettings.instance.flip;
			gameUIHandler.SetFlip(GameSettings.instance.flip);
		}
	}

    void CheckArrowDirection()
    {
        // A touch in the bottom half of the left half (right half when flipped) claims steering.
        // While a finger is claimed, a touch left of 0.4 presses right if past 0.175 and left
        // otherwise, so x 0.1 is left and 0.3 is right. Flipped, a touch beyond 0.6 presses right
        // if past 0.825. Between the bands, the previous arrow state is kept.
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (touch.fingerId == inputSteeringTouchIndex)
                    {
                        inputSteeringTouchIndex = -1;
                        TorqueNone();                    
                    }
                    continue;
                }
                float touch_X = touch.position.x;
                float touch_Y = touch.position.y;
                touch_X /= GameSettings.instance.screenWidth;
                touch_Y /= GameSettings.instance.screenHeight;

                float ccLeftRightOffset = 0.175f;
                float centreY = 0.15277778f;

                if (GameSettings.instance.flip)
                {
                    ccLeftRightOffset = 1 - ccLeftRightOffset;
                }
                
                if (inputSteeringTouchIndex == -1)
                {
                    if (GameSettings.instance.flip == false)
                    {
                        if (touch_X < 0.5f && touch_Y < 0.5f)
                        {
                            inputSteeringTouchIndex = touch.fingerId;
                        }
                    }
                    else
                    {
                        if (touch_X > 0.5f && touch_Y < 0.5f)
                        {
                            inputSteeringTouchIndex = touch.fingerId;
                        }
                    }
                }

                if (inputSteeringTouchIndex != -1)
                {
                    if (!GameSettings.instance.flip)
                    {
                        if (touch_X < 0.4f)
                        {
                            if (touch_X > ccLeftRightOffset)
                            {
                                leftArrowDown = false;
                                rightArrowDown = true;
                            }
                            else
                            {
                                leftArrowDown = true;
                                rightArrowDown = false;
                            }
                        }
                    }
                    else
                    {
                        if (touch_X > 0.6f)
                        {
                            if (touch_X > ccLeftRightOffset)
                            {
                                leftArrowDown = false;
                                rightArrowDown = true;
                            }
                            else
                            {
                                leftArrowDown = true;
                                rightArrowDown = false;
                            }
                        }
                    }
                }
                else
                {
                    // Touches seen while no steering finger is claimed clear the arrows and centre
                    // the steering.
                    TorqueNone();
                }               
            }

        }
    
    }

    /// <summary>
    /// HUD arrow buttons set the flags Update reads in arrow mode; releasing either button centres
    /// the steering straight away.
    /// </summary>
    public void LeftArrowPress()
    {       
        leftArrowDown = true;          
    }

    public void LeftArrowRelease()
    {
        leftArrowDown = false;
        TorqueNone();
    }

    public void RightArrowPress()
    {       
        rightArrowDown = true;          
    }

    public void RightArrowRelease()
    {
        rightArrowDown = false;
        TorqueNone();
    }

    void TorqueNone()
    {
        outputSteering = 0;
        leftArrowDown = false;
        rightArrowDown = false;
    }

    void TorqueLeft()
    {      
        if (outputSteering >= MAXLEFTSTEER)
        {
            outputSteering -= torqueModifier;
        }
    }

    void TorqueRight()
    {
        if (outputSteering <= MAXRIGHTSTEER)
        {
            outputSteering += torqueModifier;
        }             
    }
    
    #region UI Buttons
    public void OnBreakPress()
	{		
		UI_controls_Break_down = true; 
	}
	
	public void OnBreakRelease()
	{
		UI_controls_Break_down = false;
	}
	
	/// <summary>
	/// Nitro is only shown as held when the car can use nitro and has some left.
	/// </summary>
	public void OnNitroPress()
	{
		if (carBaseLogic.nitroPossible && carBaseLogic.GetRemainingNitro() > 0)
			UI_controls_Nitro_down = true; 
		else
			UI_controls_Nitro_down = false;
	}
	
	public void OnNitroRelease()
	{
		UI_controls_Nitro_down = false;
	}
	
	/// <summary>
	/// Maps the slider, centred at 0.5, to steering. Above centre it is linear: 0.75 with
	/// sensitivity 0.2 gives 0.1. At 0.9 or above in behind view the Edge10 gain is used instead.
	/// At 0.1 or below the value is -(1 - value) times the gain, so 0.05 with 0.2 gives -0.19.
	/// </summary>
	public void OnSliderValueChange()
	{
		if(slider.value == 0.5f)
		{
			outputSteering = 0;
		}
		else if(slider.value >= 0.9f)
		{
			if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
			{
				outputSteering = (slider.value - 0.5f) * 2 * sliderControllerSensitivityEdge10;
			}
			else
			{
				outputSteering = (slider.value - 0.5f) * 2 * sliderControllerSensitivity;
			}
		}
		else if(slider.value > 0.5f)
		{
			outputSteering = (slider.value - 0.5f) * 2 * sliderControllerSensitivity;
		}
		else if(slider.value <= 0.1f)
		{
			if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
			{
				outputSteering = (0f - (1.0f - slider.value) * sliderControllerSensitivityEdge10);
			}
			else
			{
				outputSteering = (0f - (1.0f - slider.value) * sliderControllerSensitivity);
			}
		}
		else
		{
			// The left side scales by its distance from centre, so 0.4 gives -0.2
			// times the sensitivity.
			outputSteering = (slider.value - 0.5f) * 2 * sliderControllerSensitivity;
		}
	}
	/// <summary>
	/// Called when [drag finish].
	/// </summary>
	public void OnSliderDragFinish()
	{
		// Letting go of the slider straightens the wheels and puts the slider back at centre.
		outputSteering = 0f;
		slider.value = 0.5f;
	}
	#endregion
}
