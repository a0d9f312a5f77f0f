/*
 * Runs the race HUD and everything after the finish line: steering, nitro, speed and rank
 * readouts, the pause and option menus, the first-race tutorial steps, and sending each race
 * mode's result to the server. Awake works out a steering-wheel angle from the camera and
 * start-grid yaw. InitialiseUI then looks up the input, countdown and minimap handlers that most
 * HUD forwarders call into, so it has to run before those forwarders are used. RaceFinished starts
 * a coroutine chain that waits, tears the HUD down, may show a mission rank list, and then calls
 * RequestRaceResult, which builds a shared result scene and hands off to a per-mode Request
 * method. Each Request method fills a property-table request and sends it; its answer callback
 * updates the shared managers and calls a matching Show method, which finds the instantiated
 * result prefab by name.
 */
using UnityEngine;
using System.Collections;
using tellalix.protocol;
using Common;
using System.Collections.Generic;
using Party;
using WrtSoundEffect;

public class GameUIHandler : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Yaw offset in degrees between the main camera and the start grid. Awake computes it and
    /// wraps it into -180..180; Start divides it by -180 to pass a -1..1 steering position to the
    /// input handler. Behind view forces it to 0.
    /// </summary>
    float controlWheelAngle = 0.0f;
    /// <summary>
    /// Scale written to the x and y of this object's transform in Awake. Awake sets it to 1 first,
    /// so the HUD root keeps unit scale on those axes.
    /// </summary>
    float zoomFactor = 1.0f;
    Transform ui_Root;
    public GameObject ui_display_Flags;
    public GameObject ui_object_Inputs;
    public GameObject goSliderPanel;
    public GameObject ui_object_RaceCountdown;
    public GameObject ui_object_MiniMap;
    /// <summary>
    /// The three handler fields below are filled only by InitialiseUI. The countdown, minimap,
    /// nitro and steering forwarders further down call straight into them, so those forwarders need
    /// InitialiseUI to have run first.
    /// </summary>
    UIRaceCountdownHandler script_uiRaceCountdownHandler;
    UIUserInputs script_uiInputHandler;
    CarControllerUserInput carControllerUserInput;
    /// <summary>
    /// True while the option panel is shown in place of the pause panel. Update reads it so that
    /// Escape first closes the options back to the pause panel instead of resuming the race
    /// straight away.
    /// </summary>
    public bool isOptionOpen = false;
    UIMiniMapHandler script_uiMiniMapHandler;
    public GameObject ui_object_LapCounter;
    /// <summary>
    /// Found in Awake through the scene object named GameLogic. Tutorial completion, pause sounds,
    /// the race clock, ghost data and the post-race flags all go through it.
    /// </summary>
    BaseGameLogic baseGameLogic = null;
    
    public GameObject goPause;
    public GameObject goOption;
    public GameObject goMessageWindow;
    public Transform trTeamSkill;
    public Camera hudCamera;    
    
    /// <summary>
    /// Number of players with a finish position counted by the last UpdateResultsList pass, so that
    /// method can return early when no one new has crossed the line.
    /// </summary>
    int playersFinishedLastUpdate = 0;
    /// <summary>
    /// One-based position, stored by UpdateRacePosition. The result requests send it to the server
    /// and the result screens display it, so they see the last position reported before the finish.
    /// </summary>
    int racePosition;
    
    public UILabel labelRaceTime;
    public UILabel TotalPos;
    public UILabel CurrentPos;
    public GameObject CurrentSpeed;
    
    public UISlider sliderNitro;
    public UILabel nitroPercent;
    /// <summary>
    /// Arrow colour for the control-mode button that can still be pressed. With only wheel and
    /// arrow modes, the arrow pointing past either end is set to gray instead.
    /// </summary>
    Color orange = new Color(1f, 0.7372549f, 0f);
    public UISprite nitroForeground;

    public UILabel remainTimeText;
    public UILabel labelNitroVol;
    public UILabel labelSpeed3;

    public GameObject Message;    
    
    public UISlider sliderSensitivity;
    public UILabel m_lbSensitivityValue;
    private UILabel messageText;

    /// <summary>
    /// Root of the result scene. RequestRaceResult creates it once and reuses it on later calls,
    /// such as a retry after a server error. Every Show method looks up its result panel under this
    /// object's UI Root/Camera/Panel path.
    /// </summary>
    GameObject resultGO;
    /// <summary>
    /// Popup manager found on the popup panel that RequestRaceResult adds under resultGO. It is
    /// null until that first RequestRaceResult call, so the Open*End and ShowRaceErrorResult popups
    /// depend on that call having run.
    /// </summary>
    PopupUIManager popupUIManager;

    /// <summary>
    /// Lap total kept for the lap label, so LapComplete can rewrite the numerator with the same
    /// denominator.
    /// </summary>
    int totalLap = 0;
    /// <summary>
    /// Set by HUDRaceFinish and cleared by InitialiseUI. While it is true, app backgrounding does
    /// not pause the game, Update shows the final race time instead of a running clock, and
    /// ShowMessage drops new messages.
    /// </summary>
    bool raceIsFinished = false;
    RaceMode raceMode;
    RaceData raceData;

	/// <summary>
	/// The cup, expert cup, mission and special mission answers set this pair before calling their
	/// Show method. Both become null when the answer's info table lacks key 24300.
	/// ShowLeagueRaceResult also passes the pair on.
	/// </summary>
	tellalix.protocol.game_limited_item_info limitedItemInfo = null;
	tellalix.protocol.game_item_info limitedItemDetailInfo = null;
    
    public UIPanel panelTutorial;
    /// <summary>
    /// Three tutorial screens at indices 0 to 2. OpenTutorial1 and the TutorialNext methods leave
    /// exactly one of them active.
    /// </summary>
    public GameObject[] tutorialStep;

    public GameObject goMissionRank;
    public GameObject goMissionRankList;

    public UIToggle toggleTop;
    public UIToggle toggleBehind;
    public UIToggle toggleFlip;
    public UIToggle toggleMPH; 
    
    public Transform trControlNext;
    public Transform trControlPre;
    public Transform trToggleBgmMute;
    public Transform trToggleSoundMute;
    
    public Transform trControls;
    public Transform trSound;
    public Transform trQuality;
    
    public UIToggle toggleControl;
    public UIToggle toggleSound;
    public UIToggle toggleQuality;
    public UIToggle toggleEngineSound;
    public UIToggle toggleParticle;
    public UIToggle toggleShadow;
    
    public Transform trTopWheelControl;
    public Transform trTopArrowControl;
    public Transform trTopSliderControl;
    public Transform trControlMode;
    
    public UISlider bgmSlider;
    public UISlider soundSlider;
    public UITexture m_txViewTopSample;
    public UITexture m_txViewBackSample;
    public GameObject m_goPanelPVP;
    public UILabel m_lbPVPLocalPlayer;
    public UILabel m_lbPVPRivalPlayer;
    public UILabel m_lbPVPMapName;
    public UILabel m_lbPVPMapLaps;
    public UITexture m_txMapThumb;
    public UITexture m_txLocalPlayerCarIcon;
    public UITexture m_txRivalCarIcon;
    public UITexture m_txLocalPlayerCountry;
    public UITexture m_txRivalCountry;
    public UILabel m_lbPVPLocalCarLv;
    public UILabel m_lbPVPRivalCarLv;
    public UISprite m_spPVPLocalGrade;
    public UISprite m_spPVPRivalGrade;
    public GameObject m_goTestValue;
    public UIInput maxTorque;
    public UIInput carBalance;
    public UIInput behindWheelSensitivityMax;
    public UIInput behindWheelSensitivityMin;
    public UIInput WheelIndex;
    public UIInput angDrag;
    public UIInput fieldOfView;
    
    #endregion
    
    #region Functions

    /// <summary>
    /// Unity calls this with true when the app goes to the background. The pause is requested only
    /// before the finish and after BaseGameLogic.pauseReady is set, which is the same guard OnPause
    /// uses.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if(!raceIsFinished && BaseGameLogic.pauseReady && paused)
            GlobalEventController.PauseGame(true);
        else if(!paused)
        {
            if(GameSettings.instance.isDroid)
            {

            }
        }
    }

    /// <summary>
    /// The pause and option panels start hidden until PauseUI or OnOptionOpen shows them. The
    /// quality tab toggle is hidden as well, so OnQualityTab can only run if something re-enables
    /// that toggle.
    /// </summary>
    void Awake()
    {
        goPause.SetActive(false);
        goOption.SetActive(false);
        toggleQuality.gameObject.SetActive(false);

        // GameObject.Find returns only active objects, so an active object named GameLogic must
        // exist when this Awake runs, or the GetComponent call throws.
        baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();

        carControllerUserInput = GetComponent<CarControllerUserInput>();

        // Only x and y take zoomFactor; z keeps the transform's existing value.
        zoomFactor = 1.0f;
        ui_Root = gameObject.transform;
        Vector3 tempScale = ui_Root.localScale;
        tempScale.x = zoomFactor;
        tempScale.y = zoomFactor;
        ui_Root.localScale = tempScale;

        // Cached from the race manager. The reverse-track flag below picks which named spawn the
        // wheel angle is measured against.
        raceData = RaceManager.instance.raceData;
        if(raceData.isReverseTrack)
        {
            Transform reverseRaceSpawn1 = GameObject.Find("RaceSpawn_Reverse1").transform;
            // Camera yaw minus the spawn's yaw plus 90 and the yaws of its parent and grandparent.
            // For example, camera 30 and spawn 270 with zero parents gives 30 - 360 = -330. After
            // the negation below this becomes 330, and the wrap step turns it into -30.
            controlWheelAngle = baseGameLogic.orgMainCameraLocalEulerAngle.y - (reverseRaceSpawn1.localEulerAngles.y + 90.0f) - reverseRaceSpawn1.parent.localEulerAngles.y - reverseRaceSpawn1.parent.parent.localEulerAngles.y;
        }
        else
        {
            // Same formula as the reverse branch, but measured from the normal RaceSpawn1 object.
            // This object also needs a parent and a grandparent transform.
            Transform raceSpawn1 = GameObject.Find("RaceSpawn1").transform;
            controlWheelAngle = baseGameLogic.orgMainCameraLocalEulerAngle.y - (raceSpawn1.localEulerAngles.y + 90.0f) - raceSpawn1.parent.localEulerAngles.y - raceSpawn1.parent.parent.localEulerAngles.y;
        }

        // Flips the sign so that the value Start later divides by -180 matches the input handler's
        // steering direction.
        controlWheelAngle *= -1.0f;

        // The message label starts hidden. ShowMessage uses its active flag to tell whether a
        // message is already on screen.
        messageText = Message.GetComponent<UILabel>();
        messageText.gameObject.SetActive(false);
        
        // A single wrap step, which is enough for inputs between -540 and 540. For example, camera
        // 0, spawn 90 and zero parents gives -180, negated to 180, which is not above 180 and so
        // stays 180. Start then sends a steering position of -1.
        if(controlWheelAngle > 180.0f)
        {
            controlWheelAngle -= 360.0f;
        }
        else if(controlWheelAngle < -180.0f)
        {
            controlWheelAngle += 360.0f;
        }

        // In behind view the camera follows the car, so no grid offset is applied and Start sends
        // a centred steering position of 0.
        if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
        {
            controlWheelAngle = 0.0f;
        }

        // The nitro slider takes the x scale of its grandparent, so a mirrored parent (for example
        // x of -1) also mirrors the bar's fill direction.
        sliderNitro.transform.localScale = new Vector3(sliderNitro.transform.parent.parent.localScale.x, 1.0f, 1.0f);
    }
    
    void OnDestroy()
    {
    }

    /// <summary>
    /// Shows the first of the three tutorial screens on the HUD camera's event layer set. The race
    /// countdown stays off until TutorialComplete starts it.
    /// </summary>
    public void OpenTutorial1()
    { 
        UICamera cameraUICam = hudCamera.GetComponent<UICamera>();
        // Adds the TUTORIAL layer's bit to the UI camera's event mask so that widgets on that
        // layer receive touches. For example, with the layer at index 8, 256 is added to the mask.
        cameraUICam.eventReceiverMask = cameraUICam.eventReceiverMask + (1 << LayerMask.NameToLayer("TUTORIAL"));

        NGUITools.SetActive(panelTutorial.gameObject, true);      
        NGUITools.SetActive(tutorialStep[0], true);
        NGUITools.SetActive(tutorialStep[1], false);
        NGUITools.SetActive(tutorialStep[2], false);
    }

    

    /// <summary>
    /// Moves from screen 0 to screen 1 after sending the tutorial event for this step. Calling it
    /// out of order still shows screen 1 alone, because each step sets all three screens.
    /// </summary>
    public void TutorialNext1()
    {
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_PUSH_TOUCH);
        
        NGUITools.SetActive(tutorialStep[0], false);
        NGUITools.SetActive(tutorialStep[1], true);
        NGUITools.SetActive(tutorialStep[2], false);
    }

    /// <summary>
    /// Shows screen 2 alone after sending its tutorial event, in the same way as TutorialNext1.
    /// </summary>
    public void TutorialNext2()
    {
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_PUSH_HANDLE);
        
        NGUITools.SetActive(tutorialStep[0], false);
        NGUITools.SetActive(tutorialStep[1], false);
        NGUITools.SetActive(tutorialStep[2], true);
    }

    /// <summary>
    /// Closing the tutorial panel is what starts the race countdown in a tutorial race, so this
    /// call must follow OpenTutorial1 for the race to begin.
    /// </summary>
    public void TutorialComplete()
    {
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_PUSH_COMMENT);
        
        NGUITools.SetActive(panelTutorial.gameObject, false);
       
        baseGameLogic.StartRaceCountDown();
    }

    /// <summary>
    /// Shows or hides the message window object; it does not touch the HUD text label that
    /// ShowMessage uses.
    /// </summary>
    public void ActiveMessaeWindow(bool active)
    {
        goMessageWindow.SetActive(active);
        

    }

    void Start()
    {
        // Sends controlWheelAngle scaled to a -1..1 steering position, with nitro and brake
        // released, so the steering widget starts aligned with the grid. For example, an angle of
        // 180 gives -1 and -30 gives about 0.167. This goes through script_uiInputHandler, which
        // InitialiseUI sets.
        UpdateControlsUI(controlWheelAngle / -180.0f, false, false);
    }

    /// <summary>
    /// Frame countdown for the deferred slider callbacks. OnSoundTab sets needAddCallBack, and
    /// after 10 frames Update adds the BGM and sound volume handlers once.
    /// </summary>
    int waitFrame = 10;
    void Update()
    {
        // The volume handlers are added only after this countdown, so they are not present while
        // OnSoundTab assigns the sliders' starting values. needAddCallBack is cleared once they
        // are added.
        if(needAddCallBack)
        {
            waitFrame--;
            if(waitFrame <= 0)
            {
                EventDelegate.Add(bgmSlider.onChange, OnBGMVolumeChange);
                EventDelegate.Add(soundSlider.onChange, OnSoundVolumeChange);
                needAddCallBack = false;
            }
        }

        // Escape pauses a running race only when pausing is allowed and the game is not already
        // paused. The pause sound is started together with the pause.
        if(Input.GetKeyDown(KeyCode.Escape) && !GlobalEventController.isGamePaused && BaseGameLogic.pauseReady)
        {
            GlobalEventController.PauseGame(true);
            baseGameLogic.pauseStartSound();
        }
        else if(GlobalEventController.isGamePaused) 
        {
            // While paused, Escape steps back one level: open options close to the pause panel,
            // and otherwise the start sound volume is restored and the game resumes.
            if(Input.GetKeyDown(KeyCode.Escape) && BaseGameLogic.pauseReady)
            {
                if(isOptionOpen)
                    OnOptionClose();
                else
                {
                    baseGameLogic.ChangeStartSoundVolume();
                    GlobalEventController.PauseGame(false);
                }
            }
            else
            {

                // On every paused frame without Escape, the steering index is reset, so the car
                // does not resume with the input held before the pause.
                if(carControllerUserInput != null && carControllerUserInput.enabled)
                    carControllerUserInput.InitSteerIndex();
            }
        }
        else 
        {
            // After the finish the label shows the final recorded time, and the finished-player
            // count is refreshed each frame.
            if(raceIsFinished)
            {
                // Seconds are converted to whole milliseconds through decimal before formatting.
                // For example, a recorded 83.456 s becomes 83456 ms.
                labelRaceTime.text = Util.RaceTimeToString((int)((decimal)raceData.raceTime[0]._PlainValue * 1000));
                UpdateResultsList();
            }else{
               // A start time of 0 or less means the race clock has not started, so the label
               // keeps its last text until BaseGameLogic sets a start time.
               if(baseGameLogic.raceStartTime._PlainValue > 0)
               {
                   labelRaceTime.text = Utils.ReturnTimeFloatAsFormattedString(Time.time - baseGameLogic.raceStartTime._PlainValue);
               }
            }


        }
    }

    /// <summary>
    /// Counts the players that have a finish position and stores the count. It returns before
    /// storing when the count has not changed since the last call.
    /// </summary>
    void UpdateResultsList()
    {
        int numOfFinishedPlayers = 0;
        for(int i = 0; i < raceData.numOfPlayer; ++i)
        {
            // A finishedPosition of -1 or lower is treated as not yet finished. For example,
            // entries {0, -1, 1} over three players count 2.
            if(raceData.finishedPosition[i] > -1)
                ++numOfFinishedPlayers;
        }
        
        if(numOfFinishedPlayers == playersFinishedLastUpdate)
            return;
        
        playersFinishedLastUpdate = numOfFinishedPlayers;
    }
    
    /// <summary>
    /// Must run after Awake and before the HUD forwarders, because it looks up the handler
    /// components they call. It also clears raceIsFinished, so Update goes back to the running
    /// clock.
    /// </summary>
    public void InitialiseUI()
    {
        ui_display_Flags.SetActive(false);

        script_uiRaceCountdownHandler = ui_object_RaceCountdown.GetComponent<UIRaceCountdownHandler>();
        script_uiInputHandler = ui_object_Inputs.GetComponent<UIUserInputs>();
        script_uiMiniMapHandler= ui_object_MiniMap.GetComponent<UIMiniMapHandler>();
        
        raceIsFinished = false;

        // Initialises the input widgets before the race mode is read, so input setup does not
        // depend on the mode.
        script_uiInputHandler.Initialise();
        
        raceMode = raceData.raceMode;
        // Copies the mode into raceMode first; ApplyGameMode, SetRank and RequestRaceResult all
        // branch on that field.
        ApplyGameMode();
    }

    /// <summary>
    /// Switches the remaining-time label to the default font for the Normal, Boss and Elimination
    /// modes. The SetRank warnings also write to that label in those modes, and it keeps its prefab
    /// font in the other modes.
    /// </summary>
    void ApplyGameMode()
    {
        if( raceMode == RaceMode.Normal ||
            raceMode == RaceMode.Boss ||
            raceMode == RaceMode.Elimination)
        {
            remainTimeText.trueTypeFont = GameSettings.instance.defaultFont;
        }
    }

    
    /// <summary>
    /// Loads the sensitivity for the current view and control mode into the slider before showing
    /// the pause panel. Top view reads the Top* values and any other view reads the Behind* values.
    /// A control mode other than wheel or arrow leaves the slider at its previous value.
    /// </summary>
    public void PauseUI()
    {
        if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
        {
            if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
                sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity;
            else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
                sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity;
        }
        else
        {
            if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
                sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity;
            else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
                sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity;
        }

        // Shows three decimals; for example, 0.5 displays as 0.500. OnSensitivityChange, the
        // control buttons and the camera toggles use the same format.
        m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);

        // In a Bluetooth race the pause is mirrored to the other device over RPC. UnpauseUI sends
        // the matching false.
        if(GameManager.isPlayBlueToothRace)
        {
            NetworkGameManager.instance._networkView.RPC("OnPause", RPCMode.Others, true);
        }
        
        goPause.SetActive(true);

        // Re-applies the current effect volume to every active UI sound player, so the menu sounds
        // follow any volume change made earlier.
        UISoundEffectPlayer[] sounds = NGUITools.FindActive<UISoundEffectPlayer>();
        foreach(UISoundEffectPlayer sound in sounds)
        {
            sound.ChangeVolume(GameSettings.instance.GetSoundPlayVol());
        }

        // Buttons are greyed by disabling their colliders and colouring their labels gray. The
        // chain is checked in order, so tutorial mode disables both Retry and RaceEnd, while
        // Bluetooth, clan attack and quick race disable only Retry.
        if(DataManager.instance.tutorial != 0)
        {
            UIButton retryButton = goPause.transform.Find("Retry/Sprite").GetComponent<UIButton>();
            UIButton raceEndButton = goPause.transform.Find("RaceEnd/Sprite").GetComponent<UIButton>();
            UILabel retryLabel = goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>();
            UILabel raceEndLabel = goPause.transform.Find("RaceEnd/Sprite/Label").GetComponent<UILabel>();

            retryButton.collider.enabled = false;
            raceEndButton.collider.enabled = false;
            retryLabel.color = Color.gray;
            raceEndLabel.color = Color.gray;
        }
        else if(GameManager.isPlayBlueToothRace)
        {
            UIButton retryButton = goPause.transform.Find("Retry/Sprite").GetComponent<UIButton>();
            UILabel retryLabel = goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>();
            
            retryButton.collider.enabled = false;
            retryLabel.color = Color.gray;
        }
        else if(raceData.raceMode == RaceMode.ClanAttack)
        {
            UILabel retryLabel = goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>();
            BoxCollider grc = goPause.transform.Find("Retry/Sprite").GetComponent<BoxCollider>();
            grc.enabled = false;
            retryLabel.color = Color.gray;
        }
        else if(raceData.raceMode == RaceMode.QuickRace)
        {
            UILabel retryLabel = goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>();
            BoxCollider grc = goPause.transform.Find("Retry/Sprite").GetComponent<BoxCollider>();
            grc.enabled = false;
            retryLabel.color = Color.gray;
        }
    }
    
    /// <summary>
    /// Hides the pause panel and, in a Bluetooth race, tells the other device the pause has ended.
    /// It does not resume the game itself.
    /// </summary>
    public void UnpauseUI()
    {
        goPause.SetActive(false);

        if(GameManager.isPlayBlueToothRace)
        {
            NetworkGameManager.instance._networkView.RPC("OnPause", RPCMode.Others, false);
        }
    }

    public void SetControlScheme()
    {
        script_uiInputHandler.SetControlScheme();
    }

    /// <summary>
    /// Start passes controlWheelAngle / -180, which lies in -1..1 because the angle is wrapped into
    /// -180..180.
    /// </summary>
    public void UpdateControlsUI(float steeringPosition, bool nitroDown, bool breakDown)
    {
       script_uiInputHandler.UpdateControls(steeringPosition, nitroDown, breakDown);
    }

    public void SetFlip(bool flip)
    {
        script_uiInputHandler.SetFlip(flip);
    }

    /// <summary>
    /// Converts the zero-based position it receives to one-based, stores it for the result requests
    /// and updates the rank label. For example, 0 becomes 1.
    /// </summary>
    public void UpdateRacePosition(int racePos)
    {
        racePosition = racePos+1;
        SetRank(racePos+1);
    }
    
    /// <summary> The Number Of Laps. </summary>
    public void InitialiseLapCounter(int totalLaps)
    {
        // For example, totalLaps 3 shows 1/3 before the first lap is completed.
        totalLap = totalLaps;
        ui_object_LapCounter.GetComponent<UILabel>().text = "1/" + totalLap;
    }


    public bool LapComplete(int updateLap)
    {
        // Rewrites the numerator while keeping the stored total; for example, updateLap 2 with
        // totalLap 3 shows 2/3.
        ui_object_LapCounter.GetComponent<UILabel>().text = updateLap + "/" + totalLap;
        
        bool goingForFinalLap = false;
    
        return goingForFinalLap;
    }


    #region RaceFinished
    /// <summary>
    /// Maps each car index to its zero-based finishing rank. It is stored by RaceFinished and read
    /// by ShowMissionRankInfo to choose each car's row.
    /// </summary>
    int[] currentCarToRank;
    /// <summary>
    /// Entry point at the finish. Ambience audio is turned off if the object exists, the rank map
    /// is kept, the HUD switches to its finished state, and the delayed result chain starts.
    /// </summary>
    public void RaceFinished(int[] currentCarToRank)
    {
        GameObject go = GameObject.Find("Audio_Ambience");
        if(go != null)
        {
            go.SetActive(false);
        }

        this.currentCarToRank = currentCarToRank;
        HUDRaceFinish();
        StartCoroutine(RaceFinishHandler());
    }
    
    
    /// <summary>
    /// Sends this player's time in milliseconds to the other devices, then polls every 0.1 s until
    /// the number of recorded rival times equals the number of rivals that started. Both counts are
    /// re-read each time, so players added during the wait are included.
    /// </summary>
    IEnumerator WaitOtherPlayer()
    {
        NetworkViewID myNvid = NetworkGameManager.instance.myCarNVID;
        // For example, a recorded 83.456 s is sent as 83456, the same scale RequestBlueToothResult
        // reads back for the rival.
        float myRaceRecord = raceData.raceTime[0]._PlainValue * 1000.0f;
        NetworkGameManager.instance._networkView.RPC("OnRaceFinished",RPCMode.Others,myNvid,myRaceRecord);

        int numOfOtherPlayer = NetworkGameManager.instance.otherRaceStartTimes.Count;
        int numOfFinishedOtherPlayer = NetworkGameManager.instance.otherRaceRecords.Count;

        while(numOfOtherPlayer != numOfFinishedOtherPlayer)
        {
            yield return new WaitForSeconds(0.1f);
            numOfOtherPlayer = NetworkGameManager.instance.otherRaceStartTimes.Count;
            numOfFinishedOtherPlayer = NetworkGameManager.instance.otherRaceRecords.Count;
        }
    }
    
    /// <summary>
    /// In a Bluetooth race the result waits until every rival has reported. After that, one second
    /// passes before the flags are hidden and BaseGameLogic is told the post-race countdown is
    /// over.
    /// </summary>
    IEnumerator RaceFinishHandler()
    {
        if(GameManager.isPlayBlueToothRace)
        {
            yield return StartCoroutine(WaitOtherPlayer());
        }

        yield return(new WaitForSeconds(1.0f));
        
        // The null check covers a Flags object already destroyed, since Unity's null comparison is
        // true for destroyed objects.
        if(ui_display_Flags != null)
            ui_display_Flags.SetActive(false);
        
        baseGameLogic.postRaceCountdownFinished = true;
        // Started as a separate coroutine, so this one ends here while the second stage runs its
        // own one-second delay.
        StartCoroutine(RaceFinishHandler2());
    }

    /// <summary>
    /// One second after the first stage, the HUD widgets are destroyed and the back key is
    /// re-enabled. Mission and special mission races show the rank list first; other modes go
    /// straight to the server result request.
    /// </summary>
    IEnumerator RaceFinishHandler2()
    {
        yield return new WaitForSeconds(1.0f);
        
        HUDKill();
        
        BackKeyEventHandler.isEnableBackKey = true;
        if(GameManager.isPlayMission || GameManager.isPlaySpecialMission)
            ShowMissionRankInfo();
        else
            RequestRaceResult();
    }

    /// <summary>
    /// The back key does the same as the rank list's Next button. ShowMissionRankNextButton adds
    /// this handler and the Next button removes it.
    /// </summary>
    void OnBackKey()
    {
        OnMissionRankNextButtonClicked();
    }

    /// <summary>
    /// Fills six fixed rows named 1 to 6. Each car in raceCarData goes into the row of its
    /// finishing rank, and rows left over after the last car are blanked. For example, with four
    /// cars, rows 5 and 6 are blanked and filled with no car data.
    /// </summary>
    void ShowMissionRankInfo()
    {
        RaceCarData[] rcd = RaceManager.instance.raceData.raceCarData;

        for(int i = 0; i < 6; i++)
        {
            if(i < rcd.Length)
            {
                // Row names are one-based, so a car whose rank value is 0 lands in row 1. This
                // requires currentCarToRank to have an entry for every car index below rcd.Length.
                GameObject item = goMissionRankList.transform.Find((currentCarToRank[i] + 1).ToString()).gameObject;

                GameObject goCarInfo = item.transform.Find("CarInfo").gameObject;
                UILabel rank = item.transform.Find("Label_rank").gameObject.GetComponent<UILabel>();
                UILabel rankTH = rank.transform.Find("Label_th").gameObject.GetComponent<UILabel>();
                UILabel name = item.transform.Find("Label_name").gameObject.GetComponent<UILabel>();
                UISprite name_bg = item.transform.Find("Sprite_name").gameObject.GetComponent<UISprite>();
                UISprite name_bg_on = item.transform.Find("Sprite_name_on").gameObject.GetComponent<UISprite>();

                UILabel carLv = goCarInfo.transform.Find("Label_car_lv").gameObject.GetComponent<UILabel>();
                UISprite grade = goCarInfo.transform.Find("Sprite_grade").gameObject.GetComponent<UISprite>();
                UITexture txCarIcon = goCarInfo.transform.Find("Texture_carIcon").gameObject.GetComponent<UITexture>();

                name.text = rcd[i].userName;
                carLv.text = rcd[i].carLv.ToString();

                // Car index 0 gets the highlighted name background and every other car gets the
                // plain one, so the highlight follows that car to whatever row its rank picks.
                if(i == 0)
                {
                    name_bg.gameObject.SetActive(false);
                    name_bg_on.gameObject.SetActive(true);
                }
                else
                {
                    name_bg.gameObject.SetActive(true);
                    name_bg_on.gameObject.SetActive(false);
                }

                // A per-iteration copy for the texture callback. The for-loop variable i is shared
                // across iterations in C#, so a callback that runs after the loop would otherwise
                // read its final value.
                int carIndex = i;
                StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + rcd[i].carNo.ToString(), (Texture2D texture) =>
                {
                     item.GetComponent<CarDetailInfoScrollItemTrigger>().carLv = (short)rcd[carIndex].carLv;
                     item.GetComponent<CarDetailInfoScrollItemTrigger>().carNo =  (short)rcd[carIndex].carNo;

                     txCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                     txCarIcon.mainTexture = texture;
                     txCarIcon.gameObject.SetActive(true);
                }));

                // The grade sprite comes from the thousands part of the car number minus one; for
                // example, carNo 3012 gives index 3 and the sprite cup_list_car_c2.
                int index = rcd[i].carNo / 1000;
                grade.spriteName = "cup_list_car_c" + (index-1).ToString();
                
                item.SetActive(true);
            }
            else
            {
                // Rows past the last car are found by their own position (i + 1) rather than by a
                // rank, then emptied and still activated, so all six rows always show.
                GameObject item = goMissionRankList.transform.Find((i + 1).ToString()).gameObject;

                GameObject goCarInfo = item.transform.Find("CarInfo").gameObject;
                UILabel rank = item.transform.Find("Label_rank").gameObject.GetComponent<UILabel>();
                UILabel rankTH = rank.transform.Find("Label_th").gameObject.GetComponent<UILabel>();
                UILabel name = item.transform.Find("Label_name").gameObject.GetComponent<UILabel>();
                UISprite name_bg = item.transform.Find("Sprite_name").gameObject.GetComponent<UISprite>();
                UISprite name_bg_on = item.transform.Find("Sprite_name_on").gameObject.GetComponent<UISprite>();

                UILabel carLv = goCarInfo.transform.Find("Label_car_lv").gameObject.GetComponent<UILabel>();
                UISprite grade = goCarInfo.transform.Find("Sprite_grade").gameObject.GetComponent<UISprite>();
                UITexture txCarIcon = goCarInfo.transform.Find("Texture_carIcon").gameObject.GetComponent<UITexture>();

                // The text and icons are cleared here because these rows are reused from the
                // prefab and could otherwise show leftover content.
                rank.text = "";
                rankTH.text = "";
                name.text = "";
                carLv.text = "";

                name_bg.gameObject.SetActive(true);
                name_bg_on.gameObject.SetActive(false);
                txCarIcon.gameObject.SetActive(false);
                grade.gameObject.SetActive(false);

                item.SetActive(true);
            }
        }

        goMissionRank.SetActive(true);
    }

    /// <summary>
    /// Adds the back-key handler together with showing the Next button.
    /// OnMissionRankNextButtonClicked removes it again, so the two calls must stay paired to avoid
    /// stacking handlers.
    /// </summary>
    public void ShowMissionRankNextButton()
    {
        BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
        goMissionRank.transform.Find("NextButton").gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the back-key handler before anything else, so a repeated back press cannot request
    /// the result twice through this path. It then stops BaseGameLogic's fixed update and requests
    /// the result.
    /// </summary>
    public void OnMissionRankNextButtonClicked()
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
        baseGameLogic.StopFixedUpdate();
        RequestRaceResult();
        goMissionRank.SetActive(false);
    }

    /// <summary>
    /// Depth-first walk that puts the object and all of its descendants on the named layer. A layer
    /// name that is not defined gives NameToLayer's -1 for every object.
    /// </summary>
    void ChangeLayersRecursively(Transform trans, string name)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(name);
        foreach(Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }
    
    /// <summary>
    /// In the test bed the race returns to the initial scene with no server call. Otherwise input
    /// is blocked until an answer or result screen calls SetDisableScreen(false). The shared result
    /// scene is built once, and the mode's result prefab is added under its panel before that
    /// mode's request is sent.
    /// </summary>
    public void RequestRaceResult()
    {    
        if(GameSettings.instance.testBedLaunched)
        {
            TransitionManager.instance.TransitionRaceToInitial();
        }
        else
        {
            RequestErrorHandler.instance.SetDisableScreen(true);
        
            if(resultGO == null)
            {
                // The result scene is placed 500 units to the left of the origin, so it does not
                // overlap the race scene's own objects.
                resultGO = Instantiate(Resources.Load("Race/RaceResult"), new Vector3(-500f, 0f, 0f), Quaternion.identity) as GameObject;
                
                GameObject raceResultPaenl = Resources.Load("Popup/Panel-Popup", typeof(GameObject)) as GameObject;
                // The popup panel is created under the result scene's camera and moved to the
                // RaceResult layer, so that camera renders it and routes touches to it. Its
                // PopupUIManager is then kept for the end-of-mode and error popups.
                GameObject childPopup =  NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera").gameObject, raceResultPaenl);
                childPopup.name = "Panel-Popup";
                ChangeLayersRecursively(childPopup.transform, "RaceResult");

                popupUIManager = childPopup.GetComponent<PopupUIManager>();
            }

            GameObject result = null;
            // Each case adds a prefab under UI Root/Camera/Panel with NGUITools.AddChild, which
            // creates a copy named with Unity's (Clone) suffix. The Show methods look for those
            // suffixed names. Any mode not listed falls through to default and returns to the main
            // scene without a result screen.
            switch (raceMode)
            {
                case RaceMode.League:
                    result = Instantiate(Resources.Load("Race/League"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "League";
                    GameObject lrr = Instantiate(Resources.Load("Race/LeagueRaceRankChange"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    lrr.name = "LeagueRaceRankChange";
                    GameObject lr = Instantiate(Resources.Load("Race/LeagueRankChange"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    lr.name = "LeagueRankChange";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, lr);
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, lrr);
                    // League also adds both rank-change panels before the request is sent, so the
                    // league result handler can find them when its answer arrives.
                    RequestLeagueRaceResult();
                    break;
                case RaceMode.Normal:
                case RaceMode.Elimination:
                case RaceMode.TimeExtend:
                case RaceMode.Boss:
                case RaceMode.Reverse:
                    result = Instantiate(Resources.Load("Race/Mission"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "Mission";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    // The Mission panel is shared by several modes. Only the mission and special
                    // mission flags decide which server request goes out, and neither request is
                    // sent when both flags are false.
                    if(GameManager.isPlayMission)
                        RequestMissionRaceResult();
                    else if(GameManager.isPlaySpecialMission)
                        RequestSpecialMissionRaceResult();
                    break;
                case RaceMode.Cup:
                    result = Instantiate(Resources.Load("Race/Cup"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "Cup";
                    GameObject rr = Instantiate(Resources.Load("Race/CupRankChange"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    rr.name = "CupRankChange";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, rr);
                    // Cup and expert cup share the Cup prefab and its rank-change panel;
                    // ExpertCupManager decides which request is sent.
                    if(ExpertCupManager.instance.isExpertCup)
                        RequestExpertCupRaceResult();
                    else
                        RequestCupRaceResult();
                    break;
                case RaceMode.ClanMission:
                    result = Instantiate(Resources.Load("Race/ClanMission"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "ClanMission";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestClanMissionRaceResult();
                    break;
                case RaceMode.ClanRecord:
                    result = Instantiate(Resources.Load("Race/ClanRecord"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "ClanRecord";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestClanRecordResult();
                    break;
                case RaceMode.ClanAttack:
                    result = Instantiate(Resources.Load("Race/ClanAttack"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "ClanAttack";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestClanAttackResult();
                    break;
                case RaceMode.ClanDefence:
                    result = Instantiate(Resources.Load("Race/ClanDefence"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "ClanDefence";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestClanDefenceResult();
                    break;
                case RaceMode.Practice:
                    result = Instantiate(Resources.Load("Race/PracticeResult"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    result.name = "PracticeResult";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestPracticeResult();
                    break;
                case RaceMode.QuickRace:
                    result = Instantiate(Resources.Load("Race/QuickRaceResult"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    result.name = "QuickRaceResult";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestQuickRaceResult();
                    break;
                case RaceMode.BlueTooth:
                    result = Instantiate(Resources.Load("Race/BlueToothResult"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    result.name = "BlueToothResult";
                    NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, result);
                    RequestBlueToothResult();
                    break;
                
                default:
                    // A mode with no result screen, such as StatTest, goes straight back to the
                    // main scene.
                    TransitionManager.instance.TransitionRaceToMain();
                    break;
            }
        }
    }

    /// <summary>
    /// Removes both callbacks from both popup events before a transition or retry, so repeated
    /// popups do not stack handlers. Removing a delegate that was never added is a no-op in C#, so
    /// this is correct whichever one was added.
    /// </summary>
    void RemovePopupDelegate()
    {
        popupUIManager.pushSinglePopupBtn -= OnReturnToMain;
        popupUIManager.pushSinglePopupBtn -= OnRetryRaceFinish;
        popupUIManager.pushPopupCloseBtn -= OnReturnToMain;
        popupUIManager.pushPopupCloseBtn -= OnRetryRaceFinish;
    }

    #region Callbacks

    /// <summary>
    /// Popup button and close handler that leaves the result flow for the main scene.
    /// </summary>
    public void OnReturnToMain(int popupType)
    {
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

    /// <summary>
    /// Popup handler for a generic error: it clears the popup handlers and sends the mode's result
    /// request again through RequestRaceResult.
    /// </summary>
    public void OnRetryRaceFinish(int popupType)
    {
        RemovePopupDelegate();
        RequestRaceResult();
    }


    #endregion

    /// <summary>
    /// Shown when a cup result answer reports that the cup can no longer be played. Both the button
    /// and the close box lead back to the main scene.
    /// </summary>
    public void OpenCupEnd()
    {
        string title = Localization.Localize("CUI_POPUP_TITLE");
        string description = string.Format(Localization.Localize("CUI_POPUP_INVALID_CUP_NO"));

        popupUIManager.pushSinglePopupBtn += OnReturnToMain;
        popupUIManager.pushPopupCloseBtn += OnReturnToMain;

        popupUIManager.OpenSinglePopup( title, description, Localization.Localize("OK"), 1);
    }


    /// <summary>
    /// Shown after the league data reload that follows an already-ended league race. Both the
    /// button and the close box lead back to the main scene.
    /// </summary>
    public void OpenLeagueEnd()
    {
        string title = Localization.Localize("TITLE_LEAGUE");
        string description = string.Format(Localization.Localize("LUI_LEAGUE_END"));
        
        popupUIManager.pushSinglePopupBtn += OnReturnToMain;
        popupUIManager.pushPopupCloseBtn += OnReturnToMain;
        
        popupUIManager.OpenSinglePopup( title, description, Localization.Localize("OK"), 1);
    }

    /// <summary>
    /// Clears the special-mission animation and play flags and asks the main scene to open the
    /// special mission screen, before showing the expired-mission popup.
    /// </summary>
    public void OpenSpecialMissionEnd()
    {
        GameManager.needSpecialMissionAnimation = false;
        GameManager.isPlaySpecialMission = false;
        GameManager.goToSpecialMissionMain = true;

        string title = Localization.Localize("SUI_TITLE");
        string description = string.Format(Localization.Localize("SUI_POPUP_INVALID_MISSION_NO"));
        
        popupUIManager.pushSinglePopupBtn += OnReturnToMain;
        popupUIManager.pushPopupCloseBtn += OnReturnToMain;
        
        popupUIManager.OpenSinglePopup( title, description, Localization.Localize("OK"), 1);
    }


    /// <summary>
    /// Picks the popup text and follow-up for a failed result code. The first two codes share the
    /// clan mission text and reset the bonus popup. The next three clear the clan match flags
    /// before returning to main. Any other code shows a generic error with the code number, and OK
    /// retries the request.
    /// </summary>
    public void ShowRaceErrorResult(int result)
    {
        string title = string.Empty;
        string description = string.Empty;

        // These two codes have identical handling; both reset ClanMissionManager's bonus-popup
        // value to 0 before returning to main.
        if (result == 23601)
        {
            title = Localization.Localize("COMISSION_TITLE");
            description = Localization.Localize("COMISSION_POPUP_ENDMISSION");
            ClanMissionManager.instance.mOpenBonusPopup = 0;

            popupUIManager.pushSinglePopupBtn += OnReturnToMain;
            popupUIManager.pushPopupCloseBtn += OnReturnToMain;
        }
        else if (result == 23602)
        {
            title = Localization.Localize("COMISSION_TITLE");
            description = Localization.Localize("COMISSION_POPUP_ENDMISSION");
            ClanMissionManager.instance.mOpenBonusPopup = 0;

            popupUIManager.pushSinglePopupBtn += OnReturnToMain;
            popupUIManager.pushPopupCloseBtn += OnReturnToMain;
        }
        else if (result == 23513)
        {
            // This code and the next both clear all three clan match flags and set goClanner; only
            // the description text differs between them.
            title = Localization.Localize("CLAN_CLANBATTLE_RACE");
            description = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");

            popupUIManager.pushSinglePopupBtn += OnReturnToMain;
            popupUIManager.pushPopupCloseBtn += OnReturnToMain;

            GameManager.isPlayClanMatchAttack = false;
            GameManager.isPlayClanMatchDefence = false;
            GameManager.isPlayClanMatchRecord = false;
            GameManager.goClanner = true;
        }
        else if (result == 23521)
        {
            title = Localization.Localize("CLAN_CLANBATTLE_RACE");
            description = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE1");

            popupUIManager.pushSinglePopupBtn += OnReturnToMain;
            popupUIManager.pushPopupCloseBtn += OnReturnToMain;

            GameManager.isPlayClanMatchAttack = false;
            GameManager.isPlayClanMatchDefence = false;
            GameManager.isPlayClanMatchRecord = false;
            GameManager.goClanner = true;
        }
        else if (result == 23510)
        {
            // This code clears the clan mission flag as well as the three clan match flags, but it
            // does not set goClanner.
            description = Localization.Localize("CLAN_BAN_POPUP_DESC");
            title = Localization.Localize("CLAN_CLANBATTLE_RACE");

            popupUIManager.pushSinglePopupBtn += OnReturnToMain;
            popupUIManager.pushPopupCloseBtn += OnReturnToMain;

            GameManager.isPlayClanMatchAttack = false;
            GameManager.isPlayClanMatchDefence = false;
            GameManager.isPlayClanMatchRecord = false;
            GameManager.isPlayClanMission = false;
        }
        else
        {
            // The error text is formatted with the code number itself, so the player sees the raw
            // result value.
            title = Localization.Localize("ERROR_POPUP_TITLE");
            description = string.Format(Localization.Localize("ERROR_CODE"), result);

            // Retry handlers keep the player on the result flow, because OnRetryRaceFinish calls
            // RequestRaceResult again.
            popupUIManager.pushSinglePopupBtn += OnRetryRaceFinish;
            popupUIManager.pushPopupCloseBtn += OnRetryRaceFinish;
        }

        // All branches share this single-button popup with type 1. The handlers added above decide
        // what its button and close box do.
        popupUIManager.OpenSinglePopup(title, description, Localization.Localize("OK"), 1);
    }


    /// <summary>
    /// Works out the experience gauge limits and hands them, with the race rank, both times, the
    /// coin difference and the rank table, to the cup result handler.
    /// </summary>
    void ShowCupRaceResult(int oldMoney, int newMoney, float lastRaceTime, int result, int oldLv, int newLv, int oldExp, int newExp, int change_rank_condition, tellalix.protocol.player_cup_class_rank_table_info rank_table)
    {
        // Requires RequestRaceResult to have added the Cup prefab under resultGO, since this
        // lookup matches its (Clone) name.
        GameObject cupResult = resultGO.transform.Find("UI Root/Camera/Panel/Cup(Clone)").gameObject;
        cupResult.SetActive(true);

        int raceRank = racePosition;
        // Gauge limits are read from the level table under key 312 for the old level and, when
        // needed, the new level and the one after it. Every level index used here must exist in
        // gamePlayerLevelInfo.
        int oldGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)oldLv].GetPropTable((short)312);
        int preNextGaugeMaxExp = 0;
        int newGaugeMaxExp = 0;
        // A newExp of 0 uses the old level's limit for all three values. Otherwise, for example
        // old level 5 and new level 6, preNext is the value for level 6 and new is the value for
        // level 7.
        if( newExp == 0 )
        {
            preNextGaugeMaxExp = oldGaugeMaxExp;
            newGaugeMaxExp = oldGaugeMaxExp;
        }
        else
        {
            preNextGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)newLv].GetPropTable((short)312);
            newGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)(newLv + 1)].GetPropTable((short)312);
        }

        CupResultHandler craceResult = cupResult.GetComponent<CupResultHandler>();
        // The coin figure is the difference between the balance read before this answer was
        // applied and the balance the answer reports; for example, 1200 before and 1450 after
        // passes 250.
        craceResult.SetResult
        (
            raceRank,
            raceData.raceTime[0]._PlainValue,
            lastRaceTime,
            oldLv,
            newLv,
            oldExp,
            newExp,
            oldGaugeMaxExp,
            preNextGaugeMaxExp,
            newGaugeMaxExp,
            (newMoney - oldMoney),
            rank_table,
            change_rank_condition,
            limitedItemInfo,
            limitedItemDetailInfo
        );
    }

    /// <summary>
    /// Same gauge calculation and Cup panel as ShowCupRaceResult, but it passes the expert cup rank
    /// table to SetExpertResult.
    /// </summary>
    void ShowExpertCupRaceResult(int oldMoney, int newMoney, float lastRaceTime, int result, int oldLv, int newLv, int oldExp, int newExp, int change_rank_condition, tellalix.protocol.player_expert_cup_class_rank_table_info rank_table)
    {
        GameObject cupResult = resultGO.transform.Find("UI Root/Camera/Panel/Cup(Clone)").gameObject;
        cupResult.SetActive(true);
        
        int raceRank = racePosition;
        int oldGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)oldLv].GetPropTable((short)312);
        int preNextGaugeMaxExp = 0;
        int newGaugeMaxExp = 0;
        if( newExp == 0 )
        {
            preNextGaugeMaxExp = oldGaugeMaxExp;
            newGaugeMaxExp = oldGaugeMaxExp;
        }
        else
        {
            preNextGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)newLv].GetPropTable((short)312);
            newGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)(newLv + 1)].GetPropTable((short)312);
        }
        
        CupResultHandler craceResult = cupResult.GetComponent<CupResultHandler>();
        craceResult.SetExpertResult
            (
                raceRank,
                raceData.raceTime[0]._PlainValue,
                lastRaceTime,
                oldLv,
                newLv,
                oldExp,
                newExp,
                oldGaugeMaxExp,
                preNextGaugeMaxExp,
                newGaugeMaxExp,
                (newMoney - oldMoney),
                rank_table,
                change_rank_condition,
                limitedItemInfo,
                limitedItemDetailInfo
            );
    }


    /// <summary>
    /// Builds the cup finish request from raceData and the racePosition field, attaches the ghost
    /// data, and sends it. The answer handler re-enables input, stores the limited item and bonus
    /// data, refreshes the player's level, car, money and quest data, and opens the cup result
    /// screen.
    /// </summary>
    public void RequestCupRaceResult()
    {
        NetSender<gc_ls_player_cup_race_finish_v3_req, gc_ls_player_cup_race_finish_v3_ans> req = new NetSender<gc_ls_player_cup_race_finish_v3_req, gc_ls_player_cup_race_finish_v3_ans>();

        // Key 3 carries the current camera view mode; every server-reported mode below sets this
        // key the same way.
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        int classNo = raceData.classNo;    // 서버는 Class로 되어있음 주의 
        int cupNo = raceData.cupNo;
        int carNo = raceData.carNo;
        int numOfLap = raceData.numOfLap._PlainValue;
        // Time goes to the server as whole milliseconds, with the fraction cut off; for example,
        // 83.4567 s becomes 83456.
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);
        player_car_info pci = null;
        // carLv is read without checking, so the raced car must be in playerCarDictionary.
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)carNo))
            pci = DataManager.instance.playerCarDictionary[(short)carNo];
        int carLv = pci.GetPropTable((short)324);
        
        info.SetPropTable((short)396, classNo);
        info.SetPropTable((short)531, cupNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        // racePosition is the one-based value from UpdateRacePosition, so it must be set before
        // the race ends.
        info.SetPropTable((short)363, racePosition);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);

        // The ghost table holds the recorded byte data and the one-based start grid slot; for
        // example, startPosition 0 is sent as 1.
        req.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
        req.GetReq().GetGhostTableInfo().SetPropTable((short)363, raceData.startPosition[0] + 1);
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);

        req.Send((answer) =>
        {
            gc_ls_player_cup_race_finish_v3_ans ans = answer as gc_ls_player_cup_race_finish_v3_ans;
            
            int result = ans.GetResult();
            // Input is re-enabled as soon as any answer arrives, before the result code is
            // checked, so both the success path and every popup path run with input active.
            RequestErrorHandler.instance.SetDisableScreen(false);

            // A result of 1 is success; every other value goes to the cup-ended popup or to
            // ShowRaceErrorResult.
            if(result == 1)
            {
                // The answer table is copied into a new dictionary only to test whether it
                // contains key 24300; that key decides whether limited-item data is read.
                Dictionary<short, int> AnswerInfoTable = new Dictionary<short, int>(ans.GetAnswerInfo().GetPropTable());
                int bonusCoinPercentage = ans.GetAnswerInfo().GetPropTable((short)748);

                PlayerDataManager.instance.bonusCoinPercentage = bonusCoinPercentage;

                if (AnswerInfoTable.ContainsKey((short)24300))
                {
                    limitedItemInfo = new tellalix.protocol.game_limited_item_info(ans.GetLimitedItemInfo());
                    limitedItemDetailInfo = new tellalix.protocol.game_item_info(ans.GetLimitedItemInfo().GetItemInfo());
                }
                else
                {
                    limitedItemInfo = null;
                    limitedItemDetailInfo = null;
                }

                // The old coin, level and exp values are read before the Update calls below, so
                // the differences shown compare against values taken before this answer is
                // applied.
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = ans.GetMoneyInfo().GetPropTable((short)315);
                int newRaceTime = ans.GetAnswerInfo().GetPropTable((short)362);
                int change_rank_condition = ans.GetAnswerInfo().GetPropTable((short)409);
                
                player_cup_class_rank_table_info rank_table = ans.GetRankTable();
                
                int oldLv = DataManager.instance.playerLv;
                int newLv = ans.GetLevelInfo().GetPropTable((short)313);
                int oldExp = DataManager.instance.playerExp;
                int newExp = ans.GetLevelInfo().GetPropTable((short)312);  //newExp가 0이 되면 레벨이 업된것

                DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
                DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                DailyQuestManager.instance.SetNewQuestTable(ans.GetDailyQuestTableInfo());

                // An answer time that Util counts as empty is shown as 0 rather than as the raw
                // value.
                if (Util.IsEmptyRaceTime(newRaceTime))
                {
                    newRaceTime = 0;
                }

                // A level of 0 or less from the server keeps the old level. A real increase sends
                // a level_up event with the new level.
                if (newLv <= 0)
                {
                    newLv = oldLv;
                } else if (newLv > oldLv)
                {
                    SelvasHubPlugin.CreateEvent("", "level_up", "user_level", newLv);
                }

                // The server's best time is converted from milliseconds to seconds for display;
                // for example, 83456 becomes 83.456.
                ShowCupRaceResult(oldMoney, newMoney, newRaceTime / 1000.0f, result, oldLv, newLv, oldExp, newExp, change_rank_condition, rank_table);
            }
            else
            {
                // This code means the cup is no longer playable: the challenge flag is cleared and
                // the class selection is reset to -1 before the cup-ended popup opens.
                if (result == 23204)
                {
                    GameManager.isPlayChallenge = false;
                    CupManager.instance.SelectClassNo = -1;

                    OpenCupEnd();
                }
                else
                    ShowRaceErrorResult(result);
            }

        });
    }

    /// <summary>
    /// Same request and answer flow as RequestCupRaceResult, with the expert cup message types and
    /// ExpertCupManager. Unlike the cup answer, this answer does not refresh the daily quest table.
    /// </summary>
    public void RequestExpertCupRaceResult()
    {
        NetSender<gc_ls_player_expert_cup_race_finish_req, gc_ls_player_expert_cup_race_finish_ans> req = new NetSender<gc_ls_player_expert_cup_race_finish_req, gc_ls_player_expert_cup_race_finish_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        int classNo = raceData.classNo;    // 서버는 Class로 되어있음 주의 
        int cupNo = raceData.cupNo;
        int carNo = raceData.carNo;
        int numOfLap = raceData.numOfLap._PlainValue;
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);
        player_car_info pci = null;
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)carNo))
            pci = DataManager.instance.playerCarDictionary[(short)carNo];
        int carLv = pci.GetPropTable((short)324);
        
        info.SetPropTable((short)396, classNo);
        info.SetPropTable((short)531, cupNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)363, racePosition);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);

        req.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
        req.GetReq().GetGhostTableInfo().SetPropTable((short)363, raceData.startPosition[0] + 1);
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);
        
        req.Send((answer) =>
        {
            gc_ls_player_expert_cup_race_finish_ans ans = answer as gc_ls_player_expert_cup_race_finish_ans;
            
            int result = ans.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);

            if(result == 1)
            {
                Dictionary<short, int> AnswerInfoTable = new Dictionary<short, int>(ans.GetAnswerInfo().GetPropTable());
                int bonusCoinPercentage = ans.GetAnswerInfo().GetPropTable((short)748);

                PlayerDataManager.instance.bonusCoinPercentage = bonusCoinPercentage;

                if (AnswerInfoTable.ContainsKey((short)24300))
                {
                    limitedItemInfo = new tellalix.protocol.game_limited_item_info(ans.GetLimitedItemInfo());
                    limitedItemDetailInfo = new tellalix.protocol.game_item_info(ans.GetLimitedItemInfo().GetItemInfo());
                }
                else
                {
                    limitedItemInfo = null;
                    limitedItemDetailInfo = null;
                }

                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = ans.GetMoneyInfo().GetPropTable((short)315);
                int newRaceTime = ans.GetAnswerInfo().GetPropTable((short)362);
                int change_rank_condition = ans.GetAnswerInfo().GetPropTable((short)409);
                
                player_expert_cup_class_rank_table_info rank_table = ans.GetRankTable();
                
                int oldLv = DataManager.instance.playerLv;
                int newLv = ans.GetLevelInfo().GetPropTable((short)313);
                int oldExp = DataManager.instance.playerExp;
                int newExp = ans.GetLevelInfo().GetPropTable((short)312);  //newExp가 0이 되면 레벨이 업된것
                
                DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
                DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());

                if (Util.IsEmptyRaceTime(newRaceTime))
                {
                    newRaceTime = 0;
                }

                if (newLv <= 0)
                {
                    newLv = oldLv;
                }
                else if (newLv > oldLv)
                {
                    SelvasHubPlugin.CreateEvent("", "level_up", "user_level", newLv);
                }
                
                ShowExpertCupRaceResult(oldMoney, newMoney, newRaceTime / 1000.0f, result, oldLv, newLv, oldExp, newExp, change_rank_condition, rank_table);
            }
            else
            {
                if (result == 23204)
                {
                    GameManager.isPlayChallenge = false;
                    // Resets the expert cup's class selection, where the normal cup path resets
                    // CupManager's.
                    ExpertCupManager.instance.SelectClassNo = -1;

                    OpenCupEnd();
                }
                else
                    ShowRaceErrorResult(result);
            }
            
        });
    }

    /// <summary>
    /// Sends a clan defence finish with the match season, the selected track and entry ids, and the
    /// defence race number. No ghost data is attached. On success it shows the rank reported by the
    /// server along with the coin gain.
    /// </summary>
    public void RequestClanDefenceResult()
    {
        NetSender<gc_ls_player_clan_match_defence_race_finish_req, gc_ls_player_clan_match_defence_race_finish_ans> req = new NetSender<gc_ls_player_clan_match_defence_race_finish_req, gc_ls_player_clan_match_defence_race_finish_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        int season          = ClanManager.instance.mClanMatchSeason;
        // Despite its name, cupNo holds the car number here. It is used both to look up the car
        // level and under the key the other modes use for the car number.
        int cupNo           = raceData.carNo;
        int numOfLap        = raceData.numOfLap._PlainValue;
        int raceTime        = (int)(raceData.raceTime[0]._PlainValue * 1000);
        player_car_info pci = null;
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)cupNo))
            pci = DataManager.instance.playerCarDictionary[(short)cupNo];
        int carLv           = pci.GetPropTable((short)324);
        
        info.SetPropTable((short)15124, season);
        info.SetPropTable((short)411, ClanManager.instance.mSelectTrackUniqueNo);
        info.SetPropTable((short)412, ClanManager.instance.mSelectUniqueNo);
        info.SetPropTable((short)303, cupNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)564, ClanManager.instance.mSelectDefenceRaceNo);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);
        // Key 5 is set to 1 after the request info is stored, as every server-reported mode here
        // does just before sending.
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);
        
        req.Send((answer) =>
                 {
            gc_ls_player_clan_match_defence_race_finish_ans ans = answer as gc_ls_player_clan_match_defence_race_finish_ans;
            
            int result = ans.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            
            if(result == 1)
            {
                // The rank from the answer goes to ShowClanDefenceResult as its result argument.
                int rank = ans.GetAnswerInfo().GetPropTable((short)15125);
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = ans.GetMoneyInfo().GetPropTable((short)315);
                
                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                
                ShowClanDefenceResult(oldMoney, newMoney, rank);
            }
            else
                ShowRaceErrorResult(result);
        }
                 );
    }
    
    /// <summary>
    /// Shows the clan defence panel with the server's rank, this race's time in milliseconds and
    /// the coin gain.
    /// </summary>
    void ShowClanDefenceResult(int oldMoney, int newMoney, int result)
    {
        GameObject clanDefenceResult = resultGO.transform.Find("UI Root/Camera/Panel/ClanDefence(Clone)").gameObject;
        clanDefenceResult.SetActive(true);
        
        ClanDefenceResultHandler cdefenceResult = clanDefenceResult.GetComponent<ClanDefenceResultHandler>();
        cdefenceResult.SetResult(result, raceData.raceTime[0]._PlainValue * 1000.0f, (newMoney - oldMoney));
    }
    
    /// <summary>
    /// Same shape as the defence request, but it uses the attack race number, attaches ghost data
    /// with the start slot, and reads the remaining attempts from the answer.
    /// </summary>
    public void RequestClanAttackResult()
    {
        NetSender<gc_ls_player_clan_match_attack_race_finish_req, gc_ls_player_clan_match_attack_race_finish_ans> req = new NetSender<gc_ls_player_clan_match_attack_race_finish_req, gc_ls_player_clan_match_attack_race_finish_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        int season          = ClanManager.instance.mClanMatchSeason;
        int cupNo           = raceData.carNo;
        int numOfLap        = raceData.numOfLap._PlainValue;
        int raceTime        = (int)(raceData.raceTime[0]._PlainValue * 1000);
        player_car_info pci = null;
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)cupNo))
            pci = DataManager.instance.playerCarDictionary[(short)cupNo];
        int carLv           = pci.GetPropTable((short)324);
        
        info.SetPropTable((short)15124, season);
        info.SetPropTable((short)411, ClanManager.instance.mSelectTrackUniqueNo);
        info.SetPropTable((short)412, ClanManager.instance.mSelectUniqueNo);
        info.SetPropTable((short)303, cupNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)564, ClanManager.instance.mSelectAttackRaceNo);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);
        
        req.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
        req.GetReq().GetGhostTableInfo().SetPropTable((short)363, raceData.startPosition[0] + 1);
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);
        
        req.Send((answer) =>
        {
            gc_ls_player_clan_match_attack_race_finish_ans ans = answer as gc_ls_player_clan_match_attack_race_finish_ans;
            
            int result = ans.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            
            if(result == 1)
            {
                int rank = ans.GetAnswerInfo().GetPropTable((short)15125);
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = ans.GetMoneyInfo().GetPropTable((short)315);
                // The remaining attempt count from the answer is passed to the result screen
                // unchanged.
                int remainChance = ans.GetAnswerInfo().GetPropTable((short)533);
                
                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                
                ShowClanAttackResult(oldMoney, newMoney, rank, remainChance);
            }
            else
                ShowRaceErrorResult(result);
        }
        );
    }
    
    /// <summary>
    /// Shows the clan attack panel with the server's rank, this race's time in milliseconds, the
    /// coin gain and the remaining attempts.
    /// </summary>
    void ShowClanAttackResult(int oldMoney, int newMoney, int result, int remainChance)
    {
        GameObject clanAttackResult = resultGO.transform.Find("UI Root/Camera/Panel/ClanAttack(Clone)").gameObject;
        clanAttackResult.SetActive(true);
        
        ClanAttackResultHandler cattackResult = clanAttackResult.GetComponent<ClanAttackResultHandler>();
        cattackResult.SetResult(result, raceData.raceTime[0]._PlainValue * 1000.0f, (newMoney - oldMoney), remainChance);
    }

    /// <summary>
    /// Sends a clan record run with the season and the track's unique number. The ghost data goes
    /// without a start slot. On success it shows the coin gain and the server's recorded time.
    /// </summary>
    public void RequestClanRecordResult()
    {
        NetSender<gc_ls_player_clan_match_record_race_finish_req, gc_ls_player_clan_match_record_race_finish_ans> req = new NetSender<gc_ls_player_clan_match_record_race_finish_req, gc_ls_player_clan_match_record_race_finish_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        int season          = ClanManager.instance.mClanMatchSeason;
        int trackNo         = RaceManager.instance.raceData.trackUniqNo;
        int carNo           = raceData.carNo;
        int numOfLap        = raceData.numOfLap._PlainValue;
        int raceTime        = (int)(raceData.raceTime[0]._PlainValue * 1000);
        player_car_info pci = null;
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)carNo))
            pci = DataManager.instance.playerCarDictionary[(short)carNo];
        int carLv           = pci.GetPropTable((short)324);
        
        info.SetPropTable((short)15124, season);
        info.SetPropTable((short)411, trackNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);
        
        req.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);

        req.Send((answer) =>
        {
            gc_ls_player_clan_match_record_race_finish_ans ans = answer as gc_ls_player_clan_match_record_race_finish_ans;
            
            int result = ans.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            
            if(result == 1)
            {
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = ans.GetMoneyInfo().GetPropTable((short)315);
                int newRaceTime = ans.GetAnswerInfo().GetPropTable((short)362);
                
                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());

                if (Util.IsEmptyRaceTime(newRaceTime))
                {
                    newRaceTime = 0;
                }

                // The server time is passed in milliseconds here, unlike the cup and league paths,
                // which divide by 1000 first.
                ShowClanRecordResult(oldMoney, newMoney, newRaceTime);
            }
            else
                ShowRaceErrorResult(result);
        }
        );
    }

    /// <summary>
    /// The current race time is also passed in milliseconds, so both times reach the clan record
    /// handler on the same scale.
    /// </summary>
    void ShowClanRecordResult(int oldMoney, int newMoney, float lastRaceTime)
    {
        GameObject clanRecordResult = resultGO.transform.Find("UI Root/Camera/Panel/ClanRecord(Clone)").gameObject;
        clanRecordResult.SetActive(true);

        ClanRecordResultHandler crecordResult = clanRecordResult.GetComponent<ClanRecordResultHandler>();
        crecordResult.SetResult((newMoney - oldMoney), raceData.raceTime[0]._PlainValue * 1000.0f, lastRaceTime);
    }

    /// <summary>
    /// A Bluetooth result makes no server call: the rival's time comes from the times collected
    /// over the network during WaitOtherPlayer.
    /// </summary>
    public void RequestBlueToothResult()
    {
        // The Bluetooth flag is cleared first, so the pause panel and OnRaceRetry stop treating
        // the session as a Bluetooth race.
        GameManager.isPlayBlueToothRace = false;
        float myRaceTime = raceData.raceTime[0]._PlainValue * 1000.0f;

        
        float rivalRaceTime;
        NetworkViewID _nvid = raceData.raceCarData[1].nvid;
        // The rival is assumed to be raceCarData[1]. If no time was recorded under its network id,
        // TryGetValue leaves rivalRaceTime at 0.
        NetworkGameManager.instance.otherRaceRecords.TryGetValue(_nvid, out rivalRaceTime);

        ShowBlueToothResult(myRaceTime, rivalRaceTime);
    }

    /// <summary>
    /// Shows the Bluetooth result panel and re-enables input, since no server answer will do it.
    /// </summary>
    void ShowBlueToothResult(float myRaceTime, float rivalRaceTime)
    {
        GameObject blueToothResult = resultGO.transform.Find("UI Root/Camera/Panel/BlueToothResult(Clone)").gameObject;
        blueToothResult.SetActive(true);
        RequestErrorHandler.instance.SetDisableScreen(false);

        BlueToothResultHandler btresult = blueToothResult.GetComponent<BlueToothResultHandler>();
        btresult.SetResult(myRaceTime, rivalRaceTime);

    }

    /// <summary>
    /// Practice results stay on the device: the best time for the track key is loaded, and this
    /// run's ghost data and details are saved when it is the first or a faster run.
    /// </summary>
    public void RequestPracticeResult()
    {
        GameManager.isPlayPracticeRace = false;
        int carNo = raceData.carNo;
        int carLv = raceData.carLv;
        // The driver number comes from the crew set under key 688 and is saved with the run so it
        // can be restored with the ghost.
        int driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable((short)688);
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);

        string key = PracticeManager.instance.GetTrackKeyString();
        int lastRaceTime;
        int lastCarNo;
        int lastCarLv;   
        int lastDriverNo;
        RankData.instance.LoadRaceData(key, out lastRaceTime, out lastCarNo, out lastCarLv, out lastDriverNo);

        // A stored time of 0 counts as no previous record. For example, a previous 90000 ms and
        // this run's 85000 ms saves the new run.
        if(lastRaceTime == 0 || lastRaceTime > raceTime)
        {
            RankData.instance.SavePracticeData(key, baseGameLogic.convertByteArray(), raceTime, carNo, carLv, driverNo);
        }

        // The previous best is passed even when this run replaced it, so the screen can compare
        // the two times.
        ShowPracticeResult(lastRaceTime);
    }

    void ShowPracticeResult(float lastRaceTime)
    {
        GameObject practiceResult = resultGO.transform.Find("UI Root/Camera/Panel/PracticeResult(Clone)").gameObject;
        practiceResult.SetActive(true);
        RequestErrorHandler.instance.SetDisableScreen(false);

        PracticeResultHandler preResult = practiceResult.GetComponent<PracticeResultHandler>();
        preResult.SetResult(raceData.raceTime[0]._PlainValue * 1000.0f, lastRaceTime);

    }

    /// <summary>
    /// Sends a quick race finish with the track, car and time, and a win flag under key 867. Ghost
    /// data is attached only when there is any. On success it refreshes the win count, quests and
    /// money, then shows a win or loss screen.
    /// </summary>
    public void RequestQuickRaceResult()
    {
        // The quick race flag is cleared before sending, so it is already false when the answer or
        // an error popup arrives.
        GameManager.isPlayQuickRace = false;
        NetSender<gc_ls_player_race_casual_finish_req, gc_ls_player_race_casual_finish_ans> req = new NetSender<gc_ls_player_race_casual_finish_req, gc_ls_player_race_casual_finish_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        int carNo = raceData.carNo;
        int numOfLap = raceData.numOfLap._PlainValue;
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);

        player_car_info pci = null;
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)carNo))
            pci = DataManager.instance.playerCarDictionary[(short)carNo];
        int carLv = pci.GetPropTable((short)324);

        info.SetPropTable((short)411, RaceManager.instance.raceData.trackUniqNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        // 1 when this player finished first and 0 otherwise; the same racePosition == 1 test later
        // picks the win or loss screen.
        info.SetPropTable((short)867, racePosition == 1 ? 1 : 0);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);

        // With no ghost data the ghost table is left unset and only a log line is written.
        byte[] ghostData = baseGameLogic.convertByteArray();
        if (ghostData != null)
        {
            req.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
            req.GetReq().GetGhostTableInfo().SetPropTable((short)363, raceData.startPosition[0] + 1);
        }
        else
        {
            Debug.Log("Unable To Find Ghost Data");
        }

        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);

        req.Send((ans) =>
        {
            gc_ls_player_race_casual_finish_ans answer = ans as gc_ls_player_race_casual_finish_ans;
            
            int result = answer.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            
            if(result == 1)
            {
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = answer.GetMoneyInfo().GetPropTable((short)315);
                
                int oldQuickRaceCoupon = DataManager.instance.playerCoupon;
                int newQuickRaceCoupon = answer.GetMoneyInfo().GetPropTable((short)320);
                
                int newWinCount = answer.GetAnswerInfo().GetPropTable((short)868);
                
                // The local win count follows the server after a win and after a loss.
                if(QuickRaceManager.instance.WinCount != newWinCount)
                {
                    QuickRaceManager.instance.WinCount = newWinCount;
                }

                int newRaceTime = answer.GetAnswerInfo().GetPropTable((short)362);

                DailyQuestManager.instance.SetNewQuestTable(answer.GetDailyQuestTableInfo());

                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());

                if (Util.IsEmptyRaceTime(newRaceTime))
                {
                    newRaceTime = 0;
                }

                // The screen is chosen from the local position, not from any value in the answer.
                ShowQuickRaceResult(racePosition == 1 ? true : false);
            }
            else
            {
                ShowRaceErrorResult(result);
            }

        });
    }

    /// <summary>
    /// Shows the quick race panel and re-enables input with a single win or loss flag.
    /// </summary>
    void ShowQuickRaceResult(bool amIWin)
    {
        GameObject quickRaceResult = resultGO.transform.Find("UI Root/Camera/Panel/QuickRaceResult(Clone)").gameObject;
        quickRaceResult.SetActive(true);
        RequestErrorHandler.instance.SetDisableScreen(false);

        QuickRaceResultHandler qrResult = quickRaceResult.GetComponent<QuickRaceResultHandler>();
        qrResult.SetResult(amIWin);
    }


	/// <summary>
	/// Sends the league finish with the race and track numbers and the rank, plus the tournament
	/// rank when the league is in its tournament phase. A race the server reports as already ended
	/// triggers a league data reload instead of a result screen.
	/// </summary>
	public void RequestLeagueRaceResult()
    {
        NetSender<gc_ls_player_league_race_finish_v2_req, gc_ls_player_league_race_finish_v2_ans> req = new NetSender<gc_ls_player_league_race_finish_v2_req, gc_ls_player_league_race_finish_v2_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info info = req.GetReq().GetRequestInfo();
        
        // Only in the tournament phase is the league info's key 306 value sent under the same key
        // in the request.
        if(LeagueManager.instance.LeagueProgress == (int)LeagueManager.Progress.TOURNAMENT)
        {
            int tournament_new_rank = LeagueManager.instance.leagueInfo.GetPropTable((short)306);
            info.SetPropTable((short)306, tournament_new_rank);
        }
        
        int raceNo = raceData.raceNo;
        int trackNo = RaceManager.instance.raceData.trackUniqNo;
        int carNo = raceData.carNo;
        int numOfLap = raceData.numOfLap._PlainValue;
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);
        int rank = racePosition;
        
        player_car_info pci = null;
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)carNo))
            pci = DataManager.instance.playerCarDictionary[(short)carNo];
        int carLv = pci.GetPropTable((short)324);
        
        info.SetPropTable((short)307, raceNo);
        info.SetPropTable((short)411, trackNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, numOfLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)363, rank);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);
        
        req.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
        req.GetReq().GetGhostTableInfo().SetPropTable((short)363, raceData.startPosition[0] + 1);
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);

        req.Send((ans) =>
        {
            gc_ls_player_league_race_finish_v2_ans answer = ans as gc_ls_player_league_race_finish_v2_ans;
            
            int result = answer.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            if(result == 1)
            {
                int achievementType = answer.GetAnswerInfo().GetPropTable((short)15235);
                // An achievement id above 0 in the answer is sent on to the achievement service; 0
                // or less sends nothing.
                if(achievementType > 0)
                {
                    GoogleAchieveManager.SendAchievement(achievementType);
                }

                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = answer.GetMoneyInfo().GetPropTable((short)315);
                
                int oldCoupon = DataManager.instance.playerCoupon;
                int newCoupon = answer.GetMoneyInfo().GetPropTable((short)320);
                int newRaceTime = answer.GetAnswerInfo().GetPropTable((short)362);
                int change_rank_condition = answer.GetAnswerInfo().GetPropTable((short)409);
                // trackNo is overwritten from the answer, but nothing after this line reads it.
                trackNo = answer.GetAnswerInfo().GetPropTable((short)411);
                
                player_league_race_rank_table_info race_rank_table = answer.GetRaceRankTableInfo();
                player_league_rank_table_info rank_table = answer.GetRankTableInfo();
                
                DataManager.instance.UpdatePlayerLevelInfo(answer.GetLevelInfo().GetPropTable());
                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());
                LeagueManager.instance.UpdateLeageuRankTable(rank_table);
                DailyQuestManager.instance.SetNewQuestTable(answer.GetDailyQuestTableInfo());

                if (Util.IsEmptyRaceTime(newRaceTime))
                {
                    newRaceTime = 0;
                }

                // The server's best time is converted from milliseconds to seconds, as in the cup
                // path.
                ShowLeagueRaceResult(oldMoney, newMoney, oldCoupon, newCoupon, newRaceTime / 1000.0f, change_rank_condition, race_rank_table, rank_table );
            }
            else if (result == (int)sc_error_code.PLAYER_RACE_CASUAL_FINISH_E_ALREADY_END_RACE)
            {
                // An already-ended race updates the league progress from the answer and reloads
                // league data; OnReloadLeagueData then shows the league-ended popup.
                LeagueManager.instance.UpdateLeagueProgress(answer.GetAnswerInfo().GetPropTable((short)794));

                StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
            }
            else
            {
                ShowRaceErrorResult(result);
            }

        });
    }

    /// <summary>
    /// Reload callback. On success it re-enables input, clears the league flag and shows the
    /// league-ended popup. Any other result starts another reload with this same callback, so it
    /// keeps retrying until a reload returns 1.
    /// </summary>
    public void OnReloadLeagueData(int result)
    {
        if (result == 1)
        {
            RequestErrorHandler.instance.SetDisableScreen(false);
            GameManager.isPlayLeague = false;
            OpenLeagueEnd();
            
        }
        else
        {
            StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
        }
    }

    /// <summary>
    /// Shows the league panel with the one-based rank, this race's time and the server's time in
    /// seconds, the coin and coupon differences, both rank tables and the stored limited-item pair.
    /// </summary>
    void ShowLeagueRaceResult(int oldMoney, int newMoney, int oldCoupon, int newCoupon, float lastRaceTime, int change_rank_condition, player_league_race_rank_table_info race_rank_table, player_league_rank_table_info rank_table)
    {
        GameObject leagueResult = resultGO.transform.Find("UI Root/Camera/Panel/League(Clone)").gameObject;
        leagueResult.SetActive(true);
        
        int raceRank = racePosition;
        LeagueResultHandler lresult = leagueResult.GetComponent<LeagueResultHandler>();
        lresult.SetResult(raceRank, raceData.raceTime[0]._PlainValue, lastRaceTime, (newMoney - oldMoney), (newCoupon - oldCoupon), race_rank_table, rank_table, change_rank_condition, limitedItemInfo, limitedItemDetailInfo);
    }

    /// <summary>
    /// Sends a clan mission finish with the selected mission, car level, laps raced, time and the
    /// manager's lose count. On success it shows whether the mission was cleared, the reward coin,
    /// the mission's target time and this race's time.
    /// </summary>
    public void RequestClanMissionRaceResult()
    {
        NetSender<gc_ls_player_clan_mission_race_finish_req, gc_ls_player_clan_mission_race_finish_ans> req = new NetSender<gc_ls_player_clan_mission_race_finish_req, gc_ls_player_clan_mission_race_finish_ans>();

        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        player_request_info info = req.GetReq().GetRequestInfo();

        int missionNo = ClanMissionManager.instance.mSelectMissionNo;
        int carNo = raceData.carNo;
        // For clan missions the laps raced go under the key the other modes fill with the lap count.
        int carLv = raceData.carLv;
        int carRacedLap = raceData.racedLap._PlainValue;
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);

        info.SetPropTable((short)305, missionNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, carRacedLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        // The lose count kept by ClanMissionManager goes under key 15152.
        info.SetPropTable((short)15152, ClanMissionManager.instance.mClanLoseCount);
        req.GetReq().SetRequestInfo(info);

        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);
        req.Send((ans) =>
        {
            gc_ls_player_clan_mission_race_finish_ans answer = ans as gc_ls_player_clan_mission_race_finish_ans;

            int result = answer.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            if (result == 1)
            {
                int missionResult = answer.GetAnswerInfo().GetPropTable((short)606);  //0 : 실패, 1: 성공
                int rewardCoin = answer.GetAnswerInfo().GetPropTable((short)372);
                // The bonus-popup value from the answer is stored on ClanMissionManager;
                // ShowRaceErrorResult resets the same field to 0 on its clan mission codes.
                ClanMissionManager.instance.mOpenBonusPopup = answer.GetAnswerInfo().GetPropTable((short)15153);
                // The target time is read from the mission's race info under the same key 361 the
                // request uses for this race's time, so both times passed below are in
                // milliseconds.
                int conditionTime = ClanMissionManager.instance.mRaceInfo.GetPropTable((short)361);

                // Logs only the key of each money entry, before the money table is applied.
                foreach (KeyValuePair<short, int> money in answer.GetMoneyInfo().GetPropTable())
                {
                    Debug.Log(string.Format(" Key Type : {0}  ", money.Key));
                }

                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());

                // The coin argument receives the mission's reward coin, and the last argument is this
                // race's time in milliseconds.
                ShowClanMissionRaceResult(missionResult == 1 ? true : false, rewardCoin, conditionTime, raceTime);
            }
            else
            {
                ShowRaceErrorResult(result);
            }

        });
    }

    /// <summary>
    /// Sends the stage mission finish for the current stage, race and mode numbers with rank, laps
    /// and time. The answer updates the tutorial state, stage tables, progress snapshots and
    /// rewards. It then works out whether a clear step was reached and shows the mission result.
    /// </summary>
    public void RequestMissionRaceResult()
    {
        NetSender<gc_ls_player_stage_race_finish_v2_req, gc_ls_player_stage_race_finish_v2_ans> req = new NetSender<gc_ls_player_stage_race_finish_v2_req, gc_ls_player_stage_race_finish_v2_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();

        // The stage number comes from the stage manager's current table under key 605, not from
        // raceData.
        int stageNo = StageManager.instance.player_stage_current_table.GetPropTable((short)605);
        int raceNo = raceData.raceNo;
        int kindNo = raceData.raceModeNo;
        int carNo = raceData.carNo;
        int carRacedLap = raceData.racedLap._PlainValue;
        int carLv = raceData.carLv;
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);
        int rank = racePosition;
        
        info.SetPropTable((short)601, stageNo);
        info.SetPropTable((short)307, raceNo);
        info.SetPropTable((short)211, kindNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, carRacedLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)363, rank);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        info.SetPropTable((short)102, 85);
        req.GetReq().SetRequestInfo(info);
        
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);

        req.Send((ans) =>
        {
            gc_ls_player_stage_race_finish_v2_ans answer = ans as gc_ls_player_stage_race_finish_v2_ans;
            
            int result = answer.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            
            // The mission play flag is cleared only on success; error paths leave it set.
            if(result == 1)
            {
                GameManager.isPlayMission = false;
                int achievementType = answer.GetAnswerInfo().GetPropTable((short)15235);
                if(achievementType > 0)
                {
                    GoogleAchieveManager.SendAchievement(achievementType);
                }

                Dictionary<short, int> AnswerInfoTable = new Dictionary<short, int>(answer.GetAnswerInfo().GetPropTable());

                if (AnswerInfoTable.ContainsKey((short)24300))
                {
                    limitedItemInfo = new tellalix.protocol.game_limited_item_info(answer.GetLimitedItemInfo());
                    limitedItemDetailInfo = new tellalix.protocol.game_item_info(answer.GetLimitedItemInfo().GetItemInfo());
                }
                else
                {
                    limitedItemInfo = null;
                    limitedItemDetailInfo = null;
                }

                // The tutorial value from the answer replaces DataManager's. PauseUI, OnRaceEnd
                // and OnRaceRetry check whether that value is non-zero.
                int tempTutorial = answer.GetAnswerInfo().GetPropTable((short)761);
                DataManager.instance.tutorial = tempTutorial;

                StageManager.instance.curStageRank = answer.GetAnswerInfo().GetPropTable((short)504);
                StageManager.instance.clanMissionKey = answer.GetAnswerInfo().GetPropTable((short)618);
                
                //플레이한 stageNo , raceNo 아래에 id 비교해서 늘어나면 단계 깬거.
                player_stage_table_info StageTableInfo = new player_stage_table_info(answer.GetStageTableInfo());
                player_stage_current_table_info StageCurTableInfo = answer.GetStageCurTableInfo();
                player_world_rank_table_info worldTopRankInfo = answer.GetTopRankTableInfo();
                player_world_rank_table_info otherWorldRankInfo = answer.GetSurroundRankTableInfo();




					// The previous league, cup and clan progress values are saved before the
					// answer overwrites them, so later screens can compare old and new progress.
					PlayerDataManager.instance.old_gameLeagueProgress = PlayerDataManager.instance.game_league_progress;
					PlayerDataManager.instance.old_gameCupProgress = PlayerDataManager.instance.game_cup_progress;
					PlayerDataManager.instance.old_gameClanProgress = PlayerDataManager.instance.game_clan_progress;
					PlayerDataManager.instance.game_league_progress = answer.GetAnswerInfo().GetPropTable((short)623);
					PlayerDataManager.instance.game_cup_progress = answer.GetAnswerInfo().GetPropTable((short)624);
					PlayerDataManager.instance.game_clan_progress = answer.GetAnswerInfo().GetPropTable((short)625);

                // exp adds up the values of any exp cards in the reward. A valid car card instead
                // stores the whole card table as the card reward; more than one such card stores
                // the same table again.
                int exp = 0;
                StageManager.instance.stageCarReward = null;
                StageManager.instance.stageCarReward = new player_car_table_info(answer.GetRewardCarTableInfo());
                StageManager.instance.stageCardReward = null;
                if (answer.GetCardTableInfo().GetCardTable().Count > 0)
                {
                    foreach (KeyValuePair<short, player_card_info> obj in answer.GetCardTableInfo().GetCardTable())
                    {
                        if (GarageDataManager.IsExpCard(obj.Key))
                            exp += GarageDataManager.GetExpValue(obj.Key);
                        else if (GarageDataManager.instance.IsValidCarCard(obj.Key))
                            StageManager.instance.stageCardReward = new player_card_table_info(answer.GetCardTableInfo());

                    }
                }
                    
                bool isMilestoneStage = false;
                player_stage_current_info tempInfo;
                // If the local stage table has no entry for this race number, the handler returns
                // here. Then none of the updates below run and no result screen opens.
                if(!StageManager.instance.player_stage_current_table.GetStageCurrentTable((short)raceNo, out tempInfo))
                {
                    return;
                }
                int oldCleanStep = tempInfo.GetPropTable((short)606);
                // The answer's table may lack the entry; tempInfo is then left null and the new
                // step stays 0, which can never count as an advance.
                StageCurTableInfo.GetStageCurrentTable((short)raceNo, out tempInfo);

                int newCleanStep = 0;
                if (tempInfo != null)
                {
                    newCleanStep = tempInfo.GetPropTable((short)606);
                }

                // The milestone flag is set only when the clear step under key 606 grows. For
                // example, an old step of 1 and a new step of 2 sets it, while 2 and 2 does not.
                if(newCleanStep > oldCleanStep)
                {
                    isMilestoneStage = true;
                }
                
                int oldLv = DataManager.instance.playerLv;
                int newLv = answer.GetLevelInfo().GetPropTable((short)313);
                int oldExp = DataManager.instance.playerExp;
                int newExp = answer.GetLevelInfo().GetPropTable((short)312);  //newExp가 0이 되면 레벨이 업된것
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = answer.GetMoneyInfo().GetPropTable((short)315);
                int lackTime = answer.GetAnswerInfo().GetPropTable((short)617);
                
                int oldCoupon = DataManager.instance.playerCoupon;
                int newCoupon = answer.GetMoneyInfo().GetPropTable((short)320);

                // The coupon difference is stored before UpdatePlayerMoneyInfo, using the coupon
                // count read just above.
                StageManager.instance.playerMissionStageClearRewardCouponDiff = newCoupon - oldCoupon;

                // Car data is updated twice: first from the regular car table, then from the
                // reward car table, so reward cars are added on top.
                DataManager.instance.UpdatePlayerLevelInfo(answer.GetLevelInfo().GetPropTable());
                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetRewardCarTableInfo().GetCarTable());
                DataManager.instance.UpdatePlayerCardInfoDic(answer.GetCardTableInfo().GetCardTable());
                StageManager.instance.UpdatePlayerStageCurrentTable(StageCurTableInfo);
                StageManager.instance.UpdatePlayerStageTable(StageTableInfo);
                StageManager.instance.UpdatePlayerStageRaceWorldRankTable(worldTopRankInfo, otherWorldRankInfo);
                DailyQuestManager.instance.SetNewQuestTable(answer.GetDailyQuestTableInfo());
                
                if(newLv <= 0)
                {
                    newLv = oldLv;
                } else if (newLv > oldLv)
                {
                    SelvasHubPlugin.CreateEvent("", "level_up", "user_level", newLv);
                }
                    
                int bonusCoinPercentage = answer.GetAnswerInfo().GetPropTable((short)748);
                PlayerDataManager.instance.bonusCoinPercentage = bonusCoinPercentage;

                // The milestone flag is what the result screen receives as success, and the summed
                // exp card value goes in the last argument.
                ShowMissionRaceResult(isMilestoneStage, oldLv, newLv, oldExp, newExp, oldMoney, newMoney, lackTime, exp);
            }
            else
            {
                ShowRaceErrorResult(result);
            }

        });
    }

    /// <summary>
    /// Sends a special mission finish with mission, difficulty, race, rank, laps and time. The
    /// answer handles limited items, clear state, bonus item accounting, exp cards, progress and
    /// the trophy animation flag. An expired mission opens its own popup instead.
    /// </summary>
    public void RequestSpecialMissionRaceResult()
    {   
        NetSender<gc_ls_player_mission_race_finish_req, gc_ls_player_mission_race_finish_ans> req = new NetSender<gc_ls_player_mission_race_finish_req, gc_ls_player_mission_race_finish_ans>();
        
        req.GetReq().GetRequestInfo().SetPropTable((short)3, (int)GameSettings.instance.viewMode);
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        
        player_request_info info = req.GetReq().GetRequestInfo();
        
        int missionNo = StageManager.instance.selectedSpecialMissionNo;
        int difficultyNo = StageManager.instance.selectedSpecialMissionDifficultyNo;
        int raceNo = raceData.raceNo;
        int carNo = raceData.carNo;
        int carRacedLap = raceData.racedLap._PlainValue;
        int carLv = raceData.carLv;
        int raceTime = (int)(raceData.raceTime[0]._PlainValue * 1000);
        int rank = racePosition;
        
        info.SetPropTable((short)305, missionNo);
        info.SetPropTable((short)307, raceNo);
        info.SetPropTable((short)201, difficultyNo);
        info.SetPropTable((short)303, carNo);
        info.SetPropTable((short)324, carLv);
        info.SetPropTable((short)360, carRacedLap);
        info.SetPropTable((short)361, raceTime);
        info.SetPropTable((short)363, rank);
        info.SetPropTable((short)732, RaceManager.raceServerKey);
        req.GetReq().SetRequestInfo(info);
        
        req.GetReq().GetRequestInfo().SetPropTable((short)5, 1);

        req.Send((ans) =>
        {
            gc_ls_player_mission_race_finish_ans answer = ans as gc_ls_player_mission_race_finish_ans;
            
            int result = answer.GetResult();
            RequestErrorHandler.instance.SetDisableScreen(false);
            
            if(result == 1)
            {
                GameManager.isPlaySpecialMission = false;
                int achievementType = answer.GetAnswerInfo().GetPropTable((short)15235);
                if(achievementType > 0)
                {
                    GoogleAchieveManager.SendAchievement(achievementType);
                }

                Dictionary<short, int> AnswerInfoTable = new Dictionary<short, int>(answer.GetAnswerInfo().GetPropTable());

                if (AnswerInfoTable.ContainsKey((short)24300))
                {
                    limitedItemInfo = new tellalix.protocol.game_limited_item_info(answer.GetLimitedItemInfo());
                    limitedItemDetailInfo = new tellalix.protocol.game_item_info(answer.GetLimitedItemInfo().GetItemInfo());
                }
                else
                {
                    limitedItemInfo = null;
                    limitedItemDetailInfo = null;
                }

                // The mission counts as cleared when the answer's key 606 value is above 0.
                bool missionClear = false;
                if(answer.GetAnswerInfo().GetPropTable((short)606) > 0)
                {
                    missionClear = true;
                }
                
                int oldLv = DataManager.instance.playerLv;
                int newLv = answer.GetLevelInfo().GetPropTable((short)313);
                int oldExp = DataManager.instance.playerExp;
                int newExp = answer.GetLevelInfo().GetPropTable((short)312);  //newExp가 0이 되면 레벨이 업된것
                int oldMoney = DataManager.instance.playerCoin;
                int newMoney = answer.GetMoneyInfo().GetPropTable((short)315);

                int lackTime = answer.GetAnswerInfo().GetPropTable((short)617);
                int oldCoupon = DataManager.instance.playerCoupon;
                int newCoupon = answer.GetMoneyInfo().GetPropTable((short)320);
                int missionBonusItemType = answer.GetAnswerInfo().GetPropTable((short)694);
                int missionBonusItemCount = answer.GetAnswerInfo().GetPropTable((short)695);
                int expCardValue = 0;

                int bonusCoinPercentage = answer.GetAnswerInfo().GetPropTable((short)748);
                StageManager.instance.clanMissionKey = answer.GetAnswerInfo().GetPropTable((short)618);
                StageManager.instance.curStageRank = answer.GetAnswerInfo().GetPropTable((short)504);
                // When the bonus item is a coupon, it is left out of the stored clear-reward
                // difference. For example, coupons going from 10 to 15 with a bonus of 3 stores 2.
                if(missionBonusItemType == (short)sc_item_type.COUPON)
                {
                    StageManager.instance.playerMissionStageClearRewardCouponDiff = newCoupon - oldCoupon - missionBonusItemCount;
                }
                else
                {
                    StageManager.instance.playerMissionStageClearRewardCouponDiff = newCoupon - oldCoupon;
                }
                StageManager.instance.spMissionBonusItemType = missionBonusItemType;
                StageManager.instance.spMissionBonusItemCount = missionBonusItemCount;
                // Only exp cards are summed here; the special mission path does not set a card
                // reward on the stage manager.
                if (answer.GetCardTableInfo().GetCardTable().Count > 0)
                {
                    foreach (KeyValuePair<short, player_card_info> obj in answer.GetCardTableInfo().GetCardTable())
                    {
                        if (GarageDataManager.IsExpCard(obj.Key))
                            expCardValue += GarageDataManager.GetExpValue(obj.Key);
                    }
                }

                
                DataManager.instance.UpdatePlayerLevelInfo(answer.GetLevelInfo().GetPropTable());
                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());
                DataManager.instance.UpdatePlayerCardInfoDic(answer.GetCardTableInfo().GetCardTable());

                // The old progress entry is read before UpdateSpecialMissionProgressTable replaces
                // it. oldPMPI stays null if the mission has no entry, and then no trophy animation
                // is set.
                player_mission_progress_info oldPMPI = null;
                StageManager.instance.specialMissionProgressTable.GetProgressTable((short)missionNo, out oldPMPI);
                // The mission table must contain this mission number, or the indexer throws before
                // the progress comparison.
                int maxHighScore = StageManager.instance.specialMissionTable.GetMissionTable()[(short)missionNo].GetPropTable((short)744);

                // The trophy animation runs only when the progress value under key 742 went up and
                // stays within the mission's maximum; for example, 2 to 3 with a maximum of 3 sets
                // the flag.
                if(oldPMPI != null
                   && oldPMPI.GetPropTable((short)742) < answer.GetProgressInfo().GetPropTable((short)742)
                   && answer.GetProgressInfo().GetPropTable((short)742) <= maxHighScore)
                    StageManager.instance.needSPMTrophyAnimation = true;
                else
                    StageManager.instance.needSPMTrophyAnimation = false;

                StageManager.instance.UpdateSpecialMissionProgressTable(missionNo, answer.GetProgressInfo());
                
                // As in the other paths, a server level of 0 or less keeps the old level. This
                // path sends no level_up event.
                if(newLv <= 0)
                {
                    newLv = oldLv;
                }


					PlayerDataManager.instance.old_gameLeagueProgress = PlayerDataManager.instance.game_league_progress;
					PlayerDataManager.instance.old_gameCupProgress = PlayerDataManager.instance.game_cup_progress;
					PlayerDataManager.instance.old_gameClanProgress = PlayerDataManager.instance.game_clan_progress;
					PlayerDataManager.instance.game_league_progress = answer.GetAnswerInfo().GetPropTable((short)623);
					PlayerDataManager.instance.game_cup_progress = answer.GetAnswerInfo().GetPropTable((short)624);
					PlayerDataManager.instance.game_clan_progress = answer.GetAnswerInfo().GetPropTable((short)625);


                PlayerDataManager.instance.bonusCoinPercentage = bonusCoinPercentage;

                ShowMissionRaceResult(missionClear, oldLv, newLv, oldExp, newExp, oldMoney, newMoney, lackTime, expCardValue);
            }
            else if(result == (int)sc_error_code.PLAYER_MISSION_RACE_FINISH_E_MISSION_EXPIRED)
            {
                // An expired mission clears the special mission flags inside OpenSpecialMissionEnd
                // and returns to main from its popup.
                OpenSpecialMissionEnd();
            }
            else
            {
                ShowRaceErrorResult(result);
            }
            
        });
    }
    
    /// <summary>
    /// lackTime is the server's lack_of_sec: how far the race fell short of the mission's time.
    /// </summary>
    void ShowMissionRaceResult(bool success, int oldLv, int newLv, int oldExp, int newExp, int oldCoin, int newCoin, int lackTime, int expCardValue)
    {
        // Shared by mission and special mission results, which both use the Mission prefab added
        // by RequestRaceResult.
        GameObject missoinResult = resultGO.transform.Find("UI Root/Camera/Panel/Mission(Clone)").gameObject;
        missoinResult.SetActive(true);
        
        int raceRank = racePosition;
        
        MissionResultHandler mresult = missoinResult.GetComponent<MissionResultHandler>();
        // Same gauge rule as the cup path: a newExp of 0 copies the old level's limit into all
        // three values.
        int oldGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)oldLv].GetPropTable((short)312);
        int preNextGaugeMaxExp = 0;
        int newGaugeMaxExp = 0;
        if( newExp == 0 )
        {
            preNextGaugeMaxExp = oldGaugeMaxExp;
            newGaugeMaxExp = oldGaugeMaxExp;
        }
        else
        {
            preNextGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)newLv].GetPropTable((short)312);
            newGaugeMaxExp = DataManager.instance.gamePlayerLevelInfo[(short)(newLv + 1)].GetPropTable((short)312);
        }
        int maxLap = raceData.numOfLap._PlainValue;
        int missionParams = 0;

        // Only Normal and Boss pass their first mission parameter; every other mode passes 0.
        switch(raceMode)
        {
            case RaceMode.Normal:
                missionParams = raceData.missionParams[0];
                break;
            case RaceMode.Boss:
                missionParams = raceData.missionParams[0];
                break;
        }

        // Laps raced and the lap total go separately, so the result screen can show partial
        // completion.
        mresult.SetResult(raceMode, success, raceRank, raceData.racedLap._PlainValue, oldLv, newLv, oldExp, newExp,
            oldGaugeMaxExp, preNextGaugeMaxExp, newGaugeMaxExp, (newCoin - oldCoin), maxLap, missionParams,limitedItemInfo, limitedItemDetailInfo, lackTime, expCardValue);
    }

    /// <summary>
    /// Shows the clan mission panel with its clear flag, reward coin, target time and this race's
    /// time, as passed in by the clan mission answer.
    /// </summary>
    void ShowClanMissionRaceResult(bool success, int coin, int conditionRaceTime, int resultRaceTime)
    {
        GameObject clanMissionResult = resultGO.transform.Find("UI Root/Camera/Panel/ClanMission(Clone)").gameObject;
        clanMissionResult.SetActive(true);

        ClanMissionResultHandler cmresult = clanMissionResult.GetComponent<ClanMissionResultHandler>();
        cmresult.SetResult(success, coin, conditionRaceTime, resultRaceTime);
    }
    #endregion
    
    #region HUD Methods
    /// <summary>
    /// Marks the race finished, which Update, ShowMessage and OnApplicationPause check. It also
    /// disables input widgets, hides the minimap and moves the finish flags to near the screen
    /// centre.
    /// </summary>
    void HUDRaceFinish()
    {
        raceIsFinished = true;
        script_uiInputHandler.Disable();
        
        ui_object_MiniMap.SetActive(false);

        // Only x and y are changed; the flags keep their z position.
        Vector3 flagDisplayPos = ui_display_Flags.transform.localPosition;
        flagDisplayPos.x = 0;
        flagDisplayPos.y = 4;
        ui_display_Flags.transform.localPosition = flagDisplayPos;

        ui_display_Flags.SetActive(true);
    }

    /// <summary>
    /// Disables car input and destroys the HUD widgets, then releases unused assets and forces a
    /// garbage collection before the result screen is built.
    /// </summary>
    void HUDKill()
    {
        if(gameObject.GetComponent<CarControllerUserInput>() != null)
        {
            gameObject.GetComponent<CarControllerUserInput>().enabled = false;
        }
        
        Destroy(ui_object_Inputs);
        Destroy(ui_object_MiniMap);
        Destroy(ui_display_Flags);
        Destroy(ui_object_RaceCountdown);
        Destroy(goSliderPanel);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Slides the team skill banner on screen to x -203 or off screen to x -750 over half a second.
    /// Showing it adds a one-shot finish callback that blinks its label. Hiding it starts the nitro
    /// gauge flashing.
    /// </summary>
    public void ActiveTeamSkill(bool active)
    {
        Vector3 twPosition;
        if(active)
        {
            twPosition = new Vector3(-203, -230f, 0);
        }
        else
        {
            twPosition = new Vector3(-750f, -230f, 0);
            // The nitro flashing starts when the banner leaves, which happens at the end of
            // ChangeTeamSkillSprite's blinking.
            AnimateNitro(true);
        }
        
        TweenPosition tp = TweenPosition.Begin(trTeamSkill.gameObject, 0.5f, twPosition);
        
        // The true argument makes the callback one-shot, so a later show adds a new one rather
        // than stacking several.
        if(active) EventDelegate.Add(tp.onFinished, OnTeamSkillTweenFinish, true);
    }


    /// <summary>
    /// Loads the crew icon of the manager stored under key 691 of the crew set into the banner's
    /// texture. The null check covers the banner being destroyed before the load finishes.
    /// </summary>
    public IEnumerator PrepareManager()
    {
        UITexture texManager = trTeamSkill.Find("Texture").GetComponent<UITexture>();
        int managerNo = DataManager.instance.playerCrewSetInfo.GetPropTable((short)691);
        string crewTextureNameString = CrewDataManager.instance.GetCrewTextureNameString(managerNo);
        
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CrewIcon", crewTextureNameString, (Texture2D texture) =>
                {
                    if(texManager != null)
                    {
                        texManager.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                        texManager.mainTexture = texture;
                    }
                }
                    ));
    }

    /// <summary>
    /// Tween-finish callback for the banner's slide-in.
    /// </summary>
    public void OnTeamSkillTweenFinish()
    {
        StartCoroutine(ChangeTeamSkillSprite());
    }

    /// <summary>
    /// Switches the banner's label sprite between on and off three times, 0.2 s per state, about
    /// 1.2 s in total. It then hides the banner again.
    /// </summary>
    IEnumerator ChangeTeamSkillSprite()
    {
        float sec = 0.2f;
        trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event_on";
        yield return new WaitForSeconds(sec);
        trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event";
        yield return new WaitForSeconds(sec);
        trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event_on";
        yield return new WaitForSeconds(sec);
        trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event";
        yield return new WaitForSeconds(sec);
        trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event_on";
        yield return new WaitForSeconds(sec);
        trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event";
        yield return new WaitForSeconds(sec);
        
        ActiveTeamSkill(false);
    }

    /// <summary>
    /// Forwards the crew skip button to BaseGameLogic when it was found in Awake.
    /// </summary>
    public void OnCrewSkip()
    {
        if(baseGameLogic != null)
            baseGameLogic.OnCrewSkip();
    }

    public void StartRaceCountdown()
    {
    
        script_uiRaceCountdownHandler.StartCountdown();
    }
    
    public void InitialiseMiniMap(int map)
    {
        script_uiMiniMapHandler.Initialise(map);
    }
    public void LinkCarToMiniMap(int car, Transform tf, bool local)
    {
        script_uiMiniMapHandler.LinkCarToMiniMap(car, tf, local);
    }
    
    public void FireNitro()
    {
        script_uiInputHandler.FireNitro();
    }

    public void AddNitro()
    {
        script_uiInputHandler.AddNitro();
    }

    public void SetAvailableNitros(int nitros)
    {
        script_uiInputHandler.SetAvailableNitros(nitros);
    }
    
    public void SetMaxNitros(int maxNitros)
    {
        script_uiInputHandler.SetMaxNitros(maxNitros);
    }

    /// <summary>
    /// Converts the car's speed value into a display speed. For example, s 30 gives floor(3000) /
    /// 12 = 250 km/h, or floor(1864.11) / 12 = 155 MPH. Both divisions are integer divisions, so
    /// the result is truncated.
    /// </summary>
    public void SetSpeed(float s)
    {
        if(CurrentSpeed == null)
            return;
        if(GameSettings.instance.MPH == false)   // MPH or KM/H
        {
            int speed =Mathf.FloorToInt( s * 100 ) / 12;
            CurrentSpeed.GetComponent<UILabel>().text = speed.ToString() + " km/h";
        }
        else
        {
            // 0.62137 converts km/h into miles per hour before the same division by 12.
            int speed =Mathf.FloorToInt( s * 100 * 0.62137f ) / 12;
            CurrentSpeed.GetComponent<UILabel>().text = speed.ToString() + " MPH";
        }
    }
		
    /// <summary>
    /// Only the total is shown. SetRank's Elimination check compares against this exact /N text, so
    /// the format must stay in step with it.
    /// </summary>
    public void SetPlayerCount(int current, int total)
    {
        if(TotalPos == null)
            return;
        TotalPos.GetComponent<UILabel>().text = "/" + total.ToString();        
    }
		
    /// <summary>
    /// Positions outside 1 to 8 are ignored. Normal and Boss warn when the position is behind the
    /// mission's first parameter, and Elimination warns when the player is last. The warning text
    /// and red colour clear once the condition stops holding.
    /// </summary>
    public void SetRank(int racePos)
    {
        if(racePos <= 0 || racePos > 8)
            return;

        CurrentPos.text = racePos.ToString();

        if (raceMode == RaceMode.Normal || raceMode == RaceMode.Boss)
        {
            // For example, a parameter of 3 and position 4 shows the red warning, while position 3
            // clears it.
            int lackRank = raceData.missionParams[0];

            if (lackRank < racePos)
            {
                remainTimeText.color = Color.red;
                remainTimeText.text = Localization.Localize("MIG_ELIMINATION_WARNING");
                CurrentPos.color = Color.red;
            }
            else
            {
                remainTimeText.text = string.Empty;
                CurrentPos.color = Color.white;
            }
        }
        else if (raceMode == RaceMode.Elimination)
        {
            // Last place is found by matching the total label; for example, /6 with racePos 6
            // shows the warning.
            if (TotalPos.GetComponent<UILabel>().text == "/" + racePos.ToString())
            {
                remainTimeText.color = Color.red;
                remainTimeText.text = Localization.Localize("MIG_ELIMINATION_WARNING");
                CurrentPos.color = Color.red;
            }
            else
            {
                remainTimeText.text = string.Empty;
                CurrentPos.color = Color.white;
            }
        }
    }
    
    /// <summary>
    /// Starts or stops the flashing gauge background. The coroutine is started by name because
    /// Unity's StopCoroutine with a string only stops coroutines started that way. Stopping also
    /// restores the normal background sprite.
    /// </summary>
    public void AnimateNitro(bool active)
    {
        if(active)
        {
            StartCoroutine("SpriteChange");
        }
        else
        {
            StopCoroutine("SpriteChange");
            sliderNitro.transform.Find("Background").GetComponent<UISprite>().spriteName = "hud_nitro_gauge_bg";
        }
    }

    /// <summary>
    /// Switches the gauge background between the team skill sprite and the normal sprite every 0.3
    /// s until AnimateNitro(false) stops it.
    /// </summary>
    IEnumerator SpriteChange()
    {

        bool skillSprite = true;
        while(true)
        {
            if(skillSprite)
            {
                sliderNitro.transform.Find("Background").GetComponent<UISprite>().spriteName = "hud_nitro_gauge_team_skill";
                skillSprite = false;
            }
            else
            {
                sliderNitro.transform.Find("Background").GetComponent<UISprite>().spriteName = "hud_nitro_gauge_bg";
                skillSprite = true;
            }
            yield return new WaitForSeconds(0.3f);
        }
    }
    
    public void InitNitro(float nitroVol)
    {
        sliderNitro.value = nitroVol;

    }

    /// <summary>
    /// The percentage is cut off, not rounded; for example, 0.456 shows 45%. Unlike InitNitro, this
    /// also updates the label.
    /// </summary>
    public void SetNitro(float nitroVol)
    {


        sliderNitro.value = nitroVol;
        nitroPercent.text = ((int)(sliderNitro.value * 100)).ToString() + "%";

    }
    
    /// <summary>
    /// This debug readout is written only when the game runs in the test bed.
    /// </summary>
    public void SetSpeed3(float speed3)
    {
        if(GameSettings.instance.testBedLaunched)
            labelSpeed3.text = "speed3 : " + speed3.ToString();
    }
		
    /// <summary>
    /// Formats seconds as minutes, seconds and hundredths. For example, 83.456 shows 01:23:45, with
    /// the fraction coming from (8345.6 % 100) cut off to 45.
    /// </summary>
    public void SetRemainTime(float time)
    {
        int minute = Mathf.FloorToInt(time / 60);
        int seconds = Mathf.FloorToInt(time % 60);
        int fraction = Mathf.FloorToInt((time * 100) % 100);
        
        // Unity's bool conversion skips the write when the label is missing or destroyed.
        if(remainTimeText)
            remainTimeText.text = " " + string.Format("{0}:{1}:{2}", minute.ToString("00") ,seconds.ToString("00"), fraction.ToString("00"));
    }
		
    public void HideRemainTime()
    {
        if(remainTimeText)
            remainTimeText.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Two-argument form: a non-skippable message, so it waits for any message already on screen.
    /// </summary>
    public void ShowMessage(string message, float time)
    {
        if(raceIsFinished)
            return;
        
        ShowMessage(message, time, false);
    }

    /// <summary>
    /// Shows the message at once when the label is free and schedules it to hide after the given
    /// time. A non-skippable message arriving while another is showing waits for the label to free
    /// up; a skippable one is dropped. The colour defaults to white.
    /// </summary>
    public void ShowMessage(string message, float time, bool skippable, Color? color = null)
    {
        if(messageText == null || raceIsFinished)
            return;

        if(!messageText.gameObject.activeSelf)
        {
            messageText.gameObject.SetActive(true);
            messageText.text = message;
            messageText.color = color.HasValue ? color.Value : Color.white;

            StartCoroutine(HideMessage(time));
        }
        else if(!skippable)
        {
            // Each waiting message polls separately, so several queued messages compete once the
            // label hides, and any that find it busy again start waiting again.
            StartCoroutine(WaitForMessage(message, time));
        }
    }

    private IEnumerator WaitForMessage(string message, float time)
    {
        if(messageText == null) yield return null;
        
        // Polls every 0.1 s while the label is showing, then re-enters ShowMessage, which rechecks
        // raceIsFinished.
        while(messageText && messageText.gameObject.activeSelf)
        {
            yield return new WaitForSeconds(0.1f);
        }

        ShowMessage(message, time);
    }

    /// <summary>
    /// After the delay it clears the text and hides the label, which frees it for the next waiting
    /// message.
    /// </summary>
    public IEnumerator HideMessage(float time)
    {
        if(messageText == null || raceIsFinished) yield return null;
        yield return new WaitForSeconds(time);
        
        messageText.text = "";
        messageText.gameObject.SetActive(false);
    }
    
    #endregion
    
    #region Race Finish Handlers
    void EndRaceResultsList()
    {

    }

    #endregion
    
    #region Callbacks
    /// <summary>
    /// Pause button handler. It does nothing while a Loading object is active, after the finish, or
    /// before pausing is allowed.
    /// </summary>
    public void OnPause()
    {
        if(GameObject.Find("Loading") != null && GameObject.Find("Loading").activeSelf)
            return;

        if(!raceIsFinished && BaseGameLogic.pauseReady)
        {
            GlobalEventController.PauseGame(true);
            baseGameLogic.pauseStartSound();
        }
    }
    
    public void OnPauseClose()
    {
        baseGameLogic.ChangeStartSoundVolume();
        GlobalEventController.PauseGame(false);
    }
    
    
    /// <summary>
    /// Leaves the race for the main scene, or the initial scene for StatTest. It is ignored during
    /// the tutorial. Before the transition it resumes the game, clears the animation flags and, in
    /// a Bluetooth race, tells the other device to stop.
    /// </summary>
    public void OnRaceEnd()
    {

        if(DataManager.instance.tutorial != 0)
        {
            return;
        }

        
        // Resumes the game before leaving, so the next scene does not start paused.
        GlobalEventController.PauseGame(false);
        if(GameManager.needMissionAnimation)
            GameManager.needMissionAnimation = false;

        if(GameManager.needSpecialMissionAnimation)
            GameManager.needSpecialMissionAnimation = false;

        if(GameManager.isPlayBlueToothRace)
            NetworkGameManager.instance._networkView.RPC("OnForceStopInGame", RPCMode.Others);

        // A race left without its result ends its mode here, as its result handler would.
        GameManager.isPlayMission = GameManager.isPlaySpecialMission = GameManager.isPlayClanMission = GameManager.isPlayChallenge = false;
        GameManager.isPlayLeague = GameManager.isPlayQuickRace = GameManager.isPlayPracticeRace = GameManager.isPlayBlueToothRace = false;
        GameManager.isPlayClanMatchRecord = GameManager.isPlayClanMatchAttack = GameManager.isPlayClanMatchDefence = false;

        if(raceMode == RaceMode.StatTest)
        {
            TransitionManager.instance.TransitionRaceToInitial();
        }
        else
        {
            TransitionManager.instance.TransitionRaceToMain();
        }
    }
    
    /// <summary>
    /// Retry goes back to the main scene with isRaceRetry set. It is ignored during the tutorial
    /// and in Bluetooth races, which also have their Retry button disabled in PauseUI.
    /// </summary>
    public void OnRaceRetry(GameObject goButton)
    {
        if(DataManager.instance.tutorial != 0)
        {
            return;

        }

        if(GameManager.isPlayBlueToothRace)
            return;
        
        GlobalEventController.PauseGame(false);
        if(GameManager.needMissionAnimation)
            GameManager.needMissionAnimation = false;

        if(GameManager.needSpecialMissionAnimation)
            GameManager.needSpecialMissionAnimation = false;

        // The retry flag is set before the transition, for the main scene to read.
        GameManager.isRaceRetry = true;
        TransitionManager.instance.TransitionRaceToMain();
    }
    
    /// <summary>
    /// Swaps the pause panel for the option panel; OnOptionClose swaps them back.
    /// </summary>
    public void OnOptionOpen(GameObject goButton)
    {
        goPause.SetActive(false);
        goOption.SetActive(true);
        isOptionOpen = true;
    }

	/// <summary>
	/// Writes the slider value to the sensitivity for the current control mode, in top view when
	/// the top toggle is on and in behind view otherwise, then refreshes the value label.
	/// </summary>
	public void OnSensitivityChange()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				GameSettings.instance.TopWheelSensitivity = sliderSensitivity.value;
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
				GameSettings.instance.TopArrowSensitivity = sliderSensitivity.value;
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
				GameSettings.instance.BehindArrowSensitivity = sliderSensitivity.value;
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				GameSettings.instance.BehindWheelSensitivity = sliderSensitivity.value;
		}
		
		m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);
	}

	/// <summary>
	/// Only a switch from wheel to arrow is possible. From arrow, or any other mode, it returns
	/// before touching the label, and after the switch it loads the arrow sensitivity for the
	/// selected view.
	/// </summary>
	public  void OnControlNext()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
				// After switching to arrow, the previous arrow turns orange and the next arrow
				// gray, since no mode follows arrow.
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
				sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity;
		}
		else
		{
			// The behind-view branch uses the same top control objects as the top branch; only the
			// sensitivity it loads differs.
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
				sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity;
		}

		m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);
	}	

	/// <summary>
	/// The reverse of OnControlNext: only arrow switches to wheel, and wheel or any other mode
	/// returns without changes.
	/// </summary>
	public  void OnControlPre()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				return;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity;
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				return;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity;
		}

		m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);
	}	

	/// <summary>
	/// Toggle callbacks fire on both selection and deselection, so the early return keeps the
	/// handler from acting when the top toggle turns off.
	/// </summary>
	public  void OnCamearaTop()
	{
		if(!toggleTop.value)
			return;

		m_txViewTopSample.gameObject.SetActive(true);
		m_txViewBackSample.gameObject.SetActive(false);

        // Setting the view mode here affects only GameSettings. The change is saved to prefs in
        // OnOptionClose.
        GameSettings.instance.viewMode = GameSettings.ViewMode.TOP_VIEW;
        
        if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
        {
            trTopWheelControl.gameObject.SetActive(true);
            trTopArrowControl.gameObject.SetActive(false);
            trTopSliderControl.gameObject.SetActive(false);
            
            sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity;
            
            trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
        }
        else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
        {
            trTopWheelControl.gameObject.SetActive(false);
            trTopArrowControl.gameObject.SetActive(true);
            trTopSliderControl.gameObject.SetActive(false);
            
            sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity;
            
            trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
        }
               
        // The control mode selector is shown for both camera views.
        trControlMode.gameObject.SetActive(true);

		m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);
	}

	/// <summary>
	/// Behind-view counterpart of OnCamearaTop, loading the behind sensitivities instead of the top
	/// ones.
	/// </summary>
	public  void OnCamearaBehind()
	{
		if(!toggleBehind.value)
			return;
		m_txViewTopSample.gameObject.SetActive(false);
		m_txViewBackSample.gameObject.SetActive(true); 
     
        GameSettings.instance.viewMode = GameSettings.ViewMode.BEHIND_VIEW;
        
        if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
        {
            trTopWheelControl.gameObject.SetActive(true);
            trTopArrowControl.gameObject.SetActive(false);
            trTopSliderControl.gameObject.SetActive(false);
            
            sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity;
            
            trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
        }
        else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
        {
            trTopWheelControl.gameObject.SetActive(false);
            trTopArrowControl.gameObject.SetActive(true);
            trTopSliderControl.gameObject.SetActive(false);
            
            sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity;
            
            trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
        }
        
        
        trControlMode.gameObject.SetActive(true);
        
        m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);
    }
    
	/// <summary>
	/// Copies the toggle state into GameSettings, saves prefs, and re-applies the music volume to
	/// the main camera's AudioHandler when there is one.
	/// </summary>
	public void OnBGMMute()
	{
		if(trToggleBgmMute.GetComponent<UIToggle>().value)
			GameSettings.instance.bgmMute = true;
		else if(!trToggleBgmMute.GetComponent<UIToggle>().value)
			GameSettings.instance.bgmMute = false;

		GameSettings.instance.SavePrefs();

		GameObject go = GameObject.FindGameObjectWithTag("MainCamera");

		if(go != null)
		{
            AudioHandler ah = go.GetComponent<AudioHandler>();

            if(ah != null)
            {
                float bgmVol = GameSettings.instance.GetMusicPlayVol();
                ah.changeMusicVolume(bgmVol);
            }
		}
	}
	
	/// <summary>
	/// Copies the toggle into GameSettings and re-applies the effect volume to every active UI
	/// sound player and audio handler. It does not save prefs itself.
	/// </summary>
	public void OnSoundMute()
	{
		if(trToggleSoundMute.GetComponent<UIToggle>().value)
			GameSettings.instance.soundMute = true;
		else if(!trToggleSoundMute.GetComponent<UIToggle>().value)
			GameSettings.instance.soundMute = false;

        UISoundEffectPlayer[] sounds = NGUITools.FindActive<UISoundEffectPlayer>();
        foreach(UISoundEffectPlayer sound in sounds)
        {
            sound.ChangeVolume(GameSettings.instance.GetSoundPlayVol());
        }

        AudioHandler[] audios = NGUITools.FindActive<AudioHandler>();
        foreach(AudioHandler audio in audios)
        {
            audio.changeSoundVolume(GameSettings.instance.GetSoundPlayVol());
        }
	}

	/// <summary>
	/// Saves the slider into the sensitivity for the selected view and control mode, saves the flip
	/// and MPH toggles, sets the player car's steer speed, and returns to the pause panel.
	/// </summary>
	public void OnOptionClose()
	{
		float angleMax = 0;
		float angleMin = 0;

		// The behind toggle is checked first. When neither toggle is on, no sensitivity is saved
		// and both bounds stay 0.
		if(toggleBehind.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.BehindWheelSensitivity = sliderSensitivity.value;
				angleMax = GameSettings.instance.behindWheelSensitivityMax;
				angleMin = GameSettings.instance.behindWheelSensitivityMin;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.BehindArrowSensitivity = sliderSensitivity.value;
				angleMax = GameSettings.instance.behindArrowsensitivityMax;
				angleMin = GameSettings.instance.behindArrowsensitivityMin;
			}
		}
		else if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.TopWheelSensitivity = sliderSensitivity.value;
				angleMax = GameSettings.instance.topWheelSensitivityMax;
				angleMin = GameSettings.instance.topWheelSensitivityMin;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.TopArrowSensitivity = sliderSensitivity.value;
				angleMax = GameSettings.instance.topArrowSensitivityMax;
				angleMin = GameSettings.instance.topArrowSensitivityMin;
			}
		}

		// SetSpeed reads the MPH flag, and SetFlip passes the flip flag to the input handler.
		GameSettings.instance.flip = toggleFlip.value;
		GameSettings.instance.MPH = toggleMPH.value; // MPH
		SetFlip(GameSettings.instance.flip);

        GameObject playerCar = GameObject.Find("Car0");
        if(playerCar != null)
        {
            // Maps the 0..1 slider onto the mode's range. For example, 0.5 with a minimum of 100
            // and a maximum of 300 gives 200. This is applied only when an object named Car0 is
            // active.
            playerCar.GetComponent<CarBaseLogic>().CarSteerSpeed = sliderSensitivity.value * (angleMax - angleMin) + angleMin;
        }

        GameSettings.instance.SavePrefs();
        goPause.SetActive(true);
        goOption.SetActive(false);
        isOptionOpen = false;

        UISoundEffectPlayer[] sounds = NGUITools.FindActive<UISoundEffectPlayer>();
        foreach(UISoundEffectPlayer sound in sounds)
        {
            sound.ChangeVolume(GameSettings.instance.GetSoundPlayVol());
        }
    }
    
    /// <summary>
    /// Copies the popup list's chosen quality name into its Current label.
    /// </summary>
    public void OnQualityItem()
    {
        UIPopupList pl = goOption.transform.Find("Quality/QualityLevel").GetComponent<UIPopupList>();
        goOption.transform.Find("Quality/QualityLevel/Current").GetComponent<UILabel>().text = pl.value;
    }
    
    /// <summary>
    /// Shows the quality section with the current frame rate target and fills the quality list from
    /// Unity's quality names. It then selects the active level and loads the engine sound, particle
    /// and shadow toggles.
    /// </summary>
    public void OnQualityTab()
    {
		if(!toggleQuality.value)
			return;
		trControls.gameObject.SetActive(false);
		trSound.gameObject.SetActive(false);
		trQuality.gameObject.SetActive(true);
        goOption.transform.Find("Quality/Input/Value").GetComponent<UILabel>().text = Application.targetFrameRate.ToString();
        UIPopupList pl = goOption.transform.Find("Quality/QualityLevel").GetComponent<UIPopupList>();
        // The list is cleared first, so opening the tab again does not add the names twice.
        pl.items.Clear();
        string[] items = QualitySettings.names;
        foreach(var item in items)
        {
            pl.items.Add(item);
        }
        pl.value = items[QualitySettings.GetQualityLevel()];
        
        toggleEngineSound.value = GameSettings.instance.enableEngineSound;
        toggleParticle.value = GameSettings.instance.enableParticle;
        toggleShadow.value = GameSettings.instance.enableShadow;
	}

    /// <summary>
    /// Stores and applies the music volume, keeps the mute toggle in step with it, and saves prefs.
    /// A volume of 0 turns mute on, and any positive volume turns it off.
    /// </summary>
    public void OnBGMVolumeChange()
    {
        GameSettings.instance.user_settings_MusicVolume = bgmSlider.value;

        GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
        if(go != null)
        {
            AudioHandler ah = go.GetComponent<AudioHandler>();
            if(ah != null)
            {
                ah.changeMusicVolume(bgmSlider.value);
            }
        }
        
        if(bgmSlider.value == 0 && !trToggleBgmMute.GetComponent<UIToggle>().value)
        {
            trToggleBgmMute.GetComponent<UIToggle>().value = true;
        }
        else if(bgmSlider.value > 0 && trToggleBgmMute.GetComponent<UIToggle>().value)
        {
            trToggleBgmMute.GetComponent<UIToggle>().value = false;
        }
        
        GameSettings.instance.SavePrefs();
    }

    /// <summary>
    /// Set by OnSoundTab when the BGM slider has no change handlers; Update then adds both volume
    /// handlers after its frame countdown.
    /// </summary>
    bool needAddCallBack = false;

	/// <summary>
	/// Shows the controls section and sets the view toggle, slider, arrow colours and control
	/// widget for the stored view and control mode. It then copies the flip and MPH settings into
	/// their toggles.
	/// </summary>
	public void OnControlTab()
	{
		if(!toggleControl.value)
			return;

		trControls.gameObject.SetActive(true);
		trSound.gameObject.SetActive(false);
		trQuality.gameObject.SetActive(false);

		if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
		{
			toggleTop.value = true;
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				trTopWheelControl.gameObject.SetActive(true);
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trTopArrowControl.gameObject.SetActive(true);
			}
		}
		else if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
		{
			toggleBehind.value = true;
			
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				trTopWheelControl.gameObject.SetActive(true);
				
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trTopArrowControl.gameObject.SetActive(true);
			}
		}

		m_lbSensitivityValue.text = string.Format("{0:F3}", sliderSensitivity.value);

        if(GameSettings.instance.flip)
        {
            toggleFlip.value = true;
        }
        else
        {
            toggleFlip.value = false;
        }

        if(GameSettings.instance.MPH)   // MPH
        {
            toggleMPH.value = true;
        }
        else
        {
             toggleMPH.value = false;
        }
	
	}

	/// <summary>
	/// Shows the sound section and loads both sliders from the stored volumes. The mute toggles are
	/// only switched on here, never off.
	/// </summary>
	public void OnSoundTab()
	{
		if(!toggleSound.value)
			return;
		trControls.gameObject.SetActive(false);
		trSound.gameObject.SetActive(true);
		trQuality.gameObject.SetActive(false);

        bgmSlider.value = GameSettings.instance.user_settings_MusicVolume;
        soundSlider.value = GameSettings.instance.user_settings_SoundVolume;

        if(GameSettings.instance.bgmMute)
        {
            trToggleBgmMute.GetComponent<UIToggle>().value = true;
        }

        if(GameSettings.instance.soundMute)
        {
            trToggleSoundMute.GetComponent<UIToggle>().value = true;
        }

        foreach(EventDelegate ed in bgmSlider.onChange)
        {
            Log.Debug("BGM ===================================== " + ed.methodName);
        }
        
        // The handlers are added through Update's countdown only when the slider has none yet, so
        // opening the tab again does not add them twice.
        if(bgmSlider.onChange.Count == 0)
        {
             needAddCallBack = true;
        }
    }

	/// <summary>
	/// Keeps the sound mute toggle in step with a zero or positive volume, stores the volume, and
	/// applies the effect volume to every active UI sound player and audio handler. Unlike the BGM
	/// handler, it does not save prefs.
	/// </summary>
	public void OnSoundVolumeChange()
	{
        if(soundSlider.value == 0 && !trToggleSoundMute.GetComponent<UIToggle>().value)
        {
            trToggleSoundMute.GetComponent<UIToggle>().value = true;
        }
        else if(soundSlider.value > 0 && trToggleSoundMute.GetComponent<UIToggle>().value)
        {
            trToggleSoundMute.GetComponent<UIToggle>().value = false;
        }

        GameSettings.instance.user_settings_SoundVolume = soundSlider.value;
        UISoundEffectPlayer[] sounds = NGUITools.FindActive<UISoundEffectPlayer>();
        foreach(UISoundEffectPlayer sound in sounds)
        {
            sound.ChangeVolume(GameSettings.instance.GetSoundPlayVol());
        }

        AudioHandler[] audios = NGUITools.FindActive<AudioHandler>();
        foreach(AudioHandler audio in audios)
        {
            audio.changeSoundVolume(GameSettings.instance.GetSoundPlayVol());
        }
	}

	/// <summary>
	/// Fills the two-player intro panel from raceCarData entries 0 and 1, loads the car, flag and
	/// track images one after another, and slides the panel in. It then hides the loading screen
	/// and waits until the panel times out or is skipped.
	/// </summary>
	public IEnumerator ShowPVPInfo()
	{
		m_lbPVPLocalPlayer.text = RaceManager.instance.raceData.raceCarData[0].userName;
        m_lbPVPLocalCarLv.text = RaceManager.instance.raceData.raceCarData[0].carLv.ToString();
		m_lbPVPRivalPlayer.text = RaceManager.instance.raceData.raceCarData[1].userName;
        m_lbPVPRivalCarLv.text = RaceManager.instance.raceData.raceCarData[1].carLv.ToString();
        // The grade sprite comes from the thousands part of the car number minus one; for example,
        // carNo 2005 gives popup_c1.
        m_spPVPLocalGrade.spriteName = "popup_c" + ( (RaceManager.instance.raceData.raceCarData[0].carNo / 1000) - 1 ).ToString();

        m_spPVPRivalGrade.spriteName = "popup_c" + ( (RaceManager.instance.raceData.raceCarData[1].carNo / 1000) - 1 ).ToString();
		
		m_lbPVPMapName.text = Localization.Localize("TRACK_NAME_" + RaceManager.instance.raceData.trackNo);
		m_lbPVPMapLaps.text = string.Format(Localization.Localize("LAP"), RaceManager.instance.raceData.numOfLap._PlainValue.ToString());

		// Each load is awaited before the next starts, so the five images arrive in a fixed order
		// before the panel animates.
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", RaceManager.instance.raceData.raceCarData[0].carNo.ToString(), (Texture2D texture) =>
		                                                                    {
			if(m_txLocalPlayerCarIcon != null)
			{
				m_txLocalPlayerCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		        m_txLocalPlayerCarIcon.mainTexture = texture;
			}
		}
		));
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", RaceManager.instance.raceData.raceCarData[1].carNo.ToString(), (Texture2D texture) =>
		                                                                    {
			if(m_txRivalCarIcon != null)
			{
				m_txRivalCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				m_txRivalCarIcon.mainTexture	= texture;
			}
		}
		));
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", RaceManager.instance.raceData.raceCarData[0].country, (Texture2D texture) =>
		                                                                    {
			m_txLocalPlayerCountry.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            m_txLocalPlayerCountry.mainTexture = texture;

            m_txLocalPlayerCountry.MakePixelPerfect();
		}
		));
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", RaceManager.instance.raceData.raceCarData[1].country, (Texture2D texture) =>
		                                     {
		m_txRivalCountry.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		m_txRivalCountry.mainTexture	= texture;
	
		m_txRivalCountry.MakePixelPerfect();
	}
		));
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + RaceManager.instance.raceData.trackNo.ToString(), (Texture2D texture) =>
		                                                                    {
			m_txMapThumb.material = new Material(Shader.Find("Unlit/Transparent Colored"));
	    	m_txMapThumb.mainTexture= texture;
		}
		));

	    // The finish callback shows the skip background once the 0.1 s tween from the origin ends.
	    EventDelegate.Add(m_goPanelPVP.GetComponent<TweenPosition>().onFinished, ShowPVPInfoFinish);
		m_goPanelPVP.GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
		m_goPanelPVP.GetComponent<TweenPosition>().duration = 0.1f;
		m_goPanelPVP.GetComponent<TweenPosition>().enabled = true;
	    m_goPanelPVP.GetComponent<TweenPosition>().PlayForward();
        UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CREW_STAT);

        // The loading screen is hidden only after all images are loaded and the panel has started
        // to move.
        TransitionManager.instance.HideLoadingScreen();

		// The coroutine ends only after WaitCrewBonusShow has hidden the panel.
		yield return StartCoroutine(WaitCrewBonusShow());
	}

	public void ShowPVPInfoFinish()
	{
		m_goPanelPVP.transform.Find("SkipBG").gameObject.SetActive(true);
	}

	/// <summary>
	/// Polls every 0.1 s and hides the panel after 4.5 s, or sooner once OnPVPSkip has set the skip
	/// flag.
	/// </summary>
	IEnumerator WaitCrewBonusShow()
	{
	    float startTime = Time.time;

	    while(true)
		{	  
			if( (Time.time - startTime) > 4.5f || PVPInfoSkip)
				break;

            yield return new WaitForSeconds(0.1f);
        }
		
		m_goPanelPVP.gameObject.SetActive(false);
	}

	/// <summary>
	/// Set by the skip button; the wait loop checks it on every poll.
	/// </summary>
	bool PVPInfoSkip = false;
	public void OnPVPSkip()
	{
		PVPInfoSkip = true;
	}
    #endregion
    #endregion
}
