/*
 * Runs one race car: Awake and Start gather scene objects and shared particle emitters, and
 * initialiseCarData loads the car's stats. initialiseCarData must run after SetCarId, because it
 * indexes the race data by carId. It then attaches a user or AI controller. Each FixedUpdate reads
 * that controller's steering, throttle, brake and nitro outputs and turns them into Rigidbody
 * forces and a direct yaw turn. Each Update handles engine sound, dust and skid particles, the
 * ground shadow, a throttled ground raycast, and a respawn when the car stays airborne or flipped
 * too long. In quick races the car also counts its progress along a densified waypoint path, and
 * AI cars compare that count with Car0's to scale their grip, fire nitro or finish early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VPCryptDataType;

public class CarBaseLogic : MonoBehaviour {
	#region property ids
	/// <summary>
	/// Ids looked up with GetPropTable in config, crew and level-stat tables; SetProperties scales
	/// the integers it gets back before adding them to the car's base stats.
	/// </summary>
	const short PROP_NITRO_FILLUP_RATE = 20026;
	const short PROP_CREW_SKILL_NUM = 685;
	const short PROP_DEFAULT_GRIP1 = 441;
	const short PROP_DEFAULT_GRIP2 = 442;
	const short PROP_DEFAULT_GRIP3 = 443;
	const short PROP_DEFAULT_ACCEL1 = 444;
	const short PROP_DEFAULT_ACCEL2 = 445;
	const short PROP_DEFAULT_ACCEL3 = 446;
	const short PROP_DEFAULT_SPEED1 = 447;
	const short PROP_DEFAULT_SPEED2 = 448;
	const short PROP_DEFAULT_SPEED3 = 449;
	const short PROP_DEFAULT_NITRO_FULL = 450;
	const short PROP_DEFAULT_NITRO_POWER = 458;
	const short PROP_DEFAULT_NITRO_TIME = 459;
	const short PROP_DEFAULT_NITRO_CHARGE = 670;
	#endregion
	
	#region public
	[HideInInspector]
	public Rigidbody rigidBody;
	[HideInInspector]
	public Transform carTrans;
	[HideInInspector]
	public GameObject carObj;
	[HideInInspector]
	public int carId = -1;
	[HideInInspector]
	public Vector3 carPreviousPos = Vector3.zero;
	[HideInInspector]
	public int carSkin;
	[HideInInspector]
	public GameObject carControllerGO;
	[HideInInspector]
	public CarControllerLogic carControllerLogic;
	[HideInInspector]
	public CarControllerLogic sub_carControllerLogic;
	[HideInInspector]
	public float carMassMultiplier;
	float carSteerSpeed;
	/// <summary>
	/// Yaw degrees per 60 Hz step at full steering input; SetProperties derives it from the
	/// player's sensitivity setting for car 0 and uses a fixed 4.5 for every other car.
	/// </summary>
	public float CarSteerSpeed {
		get {
			return carSteerSpeed;
		}
		set {
			carSteerSpeed = value;
		}
	}
	/// <summary>
	/// The three speed bands: GetPartAcceleration and UpdateGrip pick P1 at or below carMaxSpeedP1,
	/// P2 at or below carMaxSpeedP2, otherwise P3; carMaxSpeedP3 is also the throttle cut-off.
	/// </summary>
	[HideInInspector]
	public float carAccelerationP1;
	[HideInInspector]
	public float carAccelerationP2;
	[HideInInspector]
	public float carAccelerationP3;
	/// <summary>
	/// Velocity magnitude, refreshed first thing in each FixedUpdate, so Update code reads the
	/// value from the last physics step.
	/// </summary>
	public float carCurrentSpeed;
	[HideInInspector]
	public float carMaxSpeedP1;
	[HideInInspector]
	public float carMaxSpeedP2;
	[HideInInspector]
	public float carMaxSpeedP3;
	float carGrip;
	[HideInInspector]
	public float carGripP1;
	[HideInInspector]
	public float carGripP2;
	[HideInInspector]
	public float carGripP3;
	/// <summary>
	/// Base drain per physics step, kept so the team-skill discount in AdjustNitroConsumption can
	/// be undone.
	/// </summary>
	float initNitroConsumption = 0.003f;
	public float nitroConsumption = 0.003f;
	
	public float nitroMaxVol;
	
	/// <summary>
	/// Encrypted tank level: writes go through _Value and reads through _PlainValue; the code keeps
	/// it between 0 and nitroMaxVol.
	/// </summary>
	public VPFloat nitroVol = new VPFloat(0.0f);
	[HideInInspector]
	public bool nitroPossible;
	
	[HideInInspector]
	public int racePosition;
	[HideInInspector]
	public int raceLap;
	[HideInInspector]
	public int raceLastCheckpoint;
	[HideInInspector]
	public Transform respawnPoint;
	[HideInInspector]
	public bool ready;
	[HideInInspector]
	public float[] frontTyresResetAngle;
	[HideInInspector]
	public float control_Steering;
	[HideInInspector]
	public bool isLocalPlayer;
	[HideInInspector]
	public bool isGhostPlayer;
	[HideInInspector]
	public bool controlFireNitro;
	[HideInInspector]
	public bool NitroFired;
	[HideInInspector]
	public float frontTyresMaxSteer = 55.0f;
	[HideInInspector]
	public float maximumRollTime = 5.0f;
	[HideInInspector]
	public float maximumCrashTime = 2.5f;
	/// <summary>
	/// Written by DetectGround only on every fourth Update; between checks the last result stands,
	/// and SetReady forces it to true.
	/// </summary>
	[HideInInspector]
	public bool carGrounded = true;
	[HideInInspector]
	public Transform carShadow;
	/// <summary>
	/// Both are used as indexes into the seven-slot particleEmitterHolder and terrainSkidSound
	/// arrays, so every TerrainType value used here must be below 7.
	/// </summary>
	TerrainType currentTerrainType;
	TerrainType baseTerrainType;
	bool inTerrainPenaltyArea;
	
	//for teamskill repair
	private bool teamSkillStart = false;
	private bool teamSkillEnd = false;
	
	MotionBlur mBlur;
	#endregion
	
	#region public in inspector
	public Transform[] carTyres;
	public Transform[] carSteeringPivot;
	public AudioSource carAudio;
	public AudioSource carAudio_Skidding;
	
	public AudioSource asNitroFire;
	public AudioSource asNitroEmpty;
	
	public CarBodyRoll carBodyRoll;
	public Transform dustEmitSource;
	
	public AudioClip[] terrainSkidSound;
	
	public float nitroVolumeFadeOut = 0.01f;
	#endregion
	
	#region private
	/// <summary>
	/// Set while nitro is released; the next press sees it and cuts the fading nitro sound before
	/// replaying it.
	/// </summary>
	bool nitroKeyUp = false;
	bool nitroActivated;
	float nozLeft;
	float nitrousPower;
	float nitroCharge;
	float nitroSpeed;
	/// <summary>
	/// Both are deadlines in Time.time. A ground hit, a reset and SetReady each push them forward;
	/// CheckForRoll and HasCrashed act only once they have passed.
	/// </summary>
	float noCrashTime;
	float noGroundTime;
	bool isResetting;
	bool crashed;
	/// <summary>
	/// Its negative is used as the acceleration both for a brake press and for SlowDownSpeed.
	/// </summary>
	float brakePower = 0.1f;
	float wheelRotation;
	float accel;
	float accelRemainTime;
	bool isSkidding;
	
	/// <summary>
	/// Staged friction values that SetReady copies onto the collider material when the race starts.
	/// </summary>
	float readyToStaticFriction1;
	float readyToStaticFriction2;
	float readyToDynamicFriction1;
	float readyToDynamicFriction2;
	
	float carEngineSoundModifier = 0.4f;
	float skidSoundModifier = 0.5f;
	
	float carAudioMinPitch = 0.5f;
	float carAudioMaxPitch = 2.0f;
	
	/// <summary>
	/// Latched when nitro pushes the car past carMaxSpeedP3 plus nitroSpeed; while set, normal
	/// throttle adds no force until speed falls back below carMaxSpeedP3.
	/// </summary>
	bool speedOverMax;	
	
	GUIText txtName;
	Transform trName;
	
	private GameUIHandler gameUIHandler;
	private Renderer refCarBodyRenderer;
	
	/// <summary>
	/// The driver crew's top-speed bonus, kept apart so the terrain code can rebuild carMaxSpeedP3
	/// from the base speed plus this bonus without losing it.
	/// </summary>
	float driverSpeed3;
	#endregion
	
	#region AI
	Vector3 direction = Vector3.zero;
	bool controlledByAI;
	#endregion
	
	#region Particle Effect Holders
	public Transform dustEmitterTransform;
	float dustEmitCount;
	float skidEmitCount;
	#endregion
	
	#region Hardware Dependent Effects
	int groundLayerMask = 65536;//63ms, larger the slower
	int minIterations;
	int maxIterations;
	float kMaxRayCastDistance = 0.8f;//raycast distance
	/// <summary>
	/// Set by CheckFrameRate; it makes EmitDust emit only on every other call and, for cars other
	/// than the local player, turns off skid marks.
	/// </summary>
	bool slowHardware;
	bool emitFrame = true;
	bool skidMarkSafe = true;
	int detectGroundFrequency;//low hardware reduces check ground call
	#endregion
	
	#region Particle Emitters
	public ParticleEmitter[] particleEmitterHolder;
	public ParticleEmitter dustEmitter;
	public ParticleEmitter skidMarkEmitter;
	public ParticleEmitter nitroBurstEmitter;
	public ParticleSystem rainSandDustEmitterLeft;
	public ParticleSystem rainSandDustEmitterRight;
	public ParticleEmitter rainAsphaltDustEmitter;
	#endregion
	
	#region Clouds
	public Transform skidMarkEmitterTransform;
	public Transform nitroBurstEmitterTransform;
	#endregion
	
	BaseGameLogic baseGameLogic;
	
	string driverName;
	Camera refMainCamera;
	
	private Font fMpNameFont;
	
	#region Speed
	float slowDownSpeed;
	bool isSlowDown;
	#endregion
	
	#region cheat
	/// <summary>
	/// Nitro amount requested through FireAiNitro. While it is positive and the tank can cover it,
	/// nitro stays on, and each firing step subtracts nitroConsumption from it.
	/// </summary>
	float toConsumeAiNitro;
	#endregion
	
	#region quick race
	private RaceData raceData;
	private RaceCarData raceCarData;
    private GameObject go_Car0;
    /// <summary>
    /// Raw, unwrapped waypoint counter: it keeps growing across laps and is taken modulo
    /// totalNavPoints only when aiBiasedPath is read, so it also measures progress between cars.
    /// </summary>
    public int currentNavPoint = 0;
    List<Vector3> aiPoints;
    Vector3[] aiBiasedPath;
    int lapmarkerCnt;
    int totalNavPoints;
    public bool isRealAI = false;
	bool asNitroFired = false;
	bool asNitroFadeOuting = false;
	/// <summary>
	/// Number of Car-tagged colliders this car is touching now: OnCollisionEnter adds one and
	/// OnCollisionExit removes one.
	/// </summary>
	int cntCrash = 0;
	#endregion
	
	
	/// <summary>
	/// Needs a child named CarBody. Physics.gravity is global, so each car sets the same value for
	/// the whole scene.
	/// </summary>
	void Awake() {
		isSlowDown = false;
		
		gameObject.tag = "Car";	
		rigidBody = transform.rigidbody;	
		
		carTrans = transform;		
		carObj = gameObject;
		
		refCarBodyRenderer = transform.Find("CarBody").gameObject.GetComponent<Renderer>();
		
		// An empty GameObject of its own, so the respawn pose can be copied into it; it is renamed
		// per car in initialiseCarData.
		respawnPoint = new GameObject().transform;
		
		carCurrentSpeed = 0;
		
		Physics.gravity = new Vector3(0, -12.5f, 0);
		carId = -1;
		
		if(carPreviousPos == Vector3.zero) {
			carPreviousPos = gameObject.transform.position;
		}
		
		fMpNameFont = GameSettings.instance.defaultFont;
	}
	
	/// <summary>
	/// Lap count used by FindNearestAIPath. UpdateCurrentNavPoint increments it each time the next
	/// waypoint index reaches a multiple of the path length.
	/// </summary>
	private int lapCounterCurNavPointBased = 0;
	/// <summary>
	/// Filled for AI cars by DataManager.GetAIAdvanType; NeedSlowDownForRival returns its
	/// non-neutral factors only when these are set.
	/// </summary>
	private bool m_needAfterAdv = false;
	private bool m_needBeforeAdv = false;
	
	/// <summary>
	/// Finds objects by exact scene names and paths, so a renamed object breaks this with a null
	/// reference. Quick races then build the AI path from the slow waypoints on reverse tracks and
	/// the fast waypoints otherwise.
	/// </summary>
	void Start() {
		refMainCamera = GameObject.Find("Main Camera").camera;
		baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
		gameUIHandler = GameObject.Find("Hud/HUD_UI").GetComponent<GameUIHandler>();
		
		#region quick race ai path
		if(RaceManager.instance.raceData.raceMode == RaceMode.QuickRace) 
		{
			if(RaceManager.instance.raceData.isReverseTrack) {
                // Positions are copied into a plain array so MakeFakePoint can replace the array
                // without touching the waypoint transforms.
                aiBiasedPath = new Vector3[AIManager.slowWaypoints.Length];
                for(int i = 0; i < AIManager.slowWaypoints.Length; i++) {
                    aiBiasedPath[i] = new Vector3(AIManager.slowWaypoints[i].position.x, AIManager.slowWaypoints[i].position.y, AIManager.slowWaypoints[i].position.z);
                }
            }
            else {
                aiBiasedPath = new Vector3[AIManager.fastWaypoints.Length];
                for(int i = 0; i < AIManager.fastWaypoints.Length; i++) {
                    aiBiasedPath[i] = new Vector3(AIManager.fastWaypoints[i].position.x, AIManager.fastWaypoints[i].position.y, AIManager.fastWaypoints[i].position.z);
                }
            }
			// MakeFakePoint grows the array, so totalNavPoints must be read after it.
			MakeFakePoint();
			totalNavPoints = aiBiasedPath.Length;
            go_Car0 = GameObject.Find("Car0");
		}
		#endregion
		
		// Seven slots indexed by TerrainType. The entries are the same emitter objects held by
		// GameSettings, so every car moves an emitter to its own position before emitting from it.
		int leng = 7;
		particleEmitterHolder = new ParticleEmitter[leng];
		terrainSkidSound = new AudioClip[leng];
		
		for(int i = 0; i < leng; i++) {
			particleEmitterHolder[i] = GameSettings.instance.dustEmitters[i];
			terrainSkidSound[i] = GameSettings.instance.skidSounds[i];
		}
		
		nitroBurstEmitter = GameSettings.instance.nitroBurstEmitter;
		skidMarkEmitter = GameSettings.instance.skidMarkEmitter;
		

		// The rain asphalt emitter is instantiated as a child of this car, so each car has its own
		// copy.
		rainAsphaltDustEmitter =  NGUITools.AddChild(this.gameObject, GameSettings.instance.rainAsphaltDustEmitter.gameObject).GetComponent<ParticleEmitter>();
		
		nitroBurstEmitterTransform = nitroBurstEmitter.transform;
		skidMarkEmitterTransform = skidMarkEmitter.transform;
		
		
		// The sand-rain emitters are instantiated under tyres 2 and 3; tracks 905 and 906 each use
		// their own prefab, and every other track uses the default one.
		int trackNo = RaceManager.instance.raceData.trackNo;
		if(trackNo == 905) {
			rainSandDustEmitterLeft = NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.rainSand905).GetComponent<ParticleSystem>();
			rainSandDustEmitterRight = NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.rainSand905).GetComponent<ParticleSystem>();
		}
		else if(trackNo == 906) {
			rainSandDustEmitterLeft = NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.rainSand906).GetComponent<ParticleSystem>();
			rainSandDustEmitterRight = NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.rainSand906).GetComponent<ParticleSystem>();
		}
		else {
			rainSandDustEmitterLeft = NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.rainSand).GetComponent<ParticleSystem>();
			rainSandDustEmitterRight = NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.rainSand).GetComponent<ParticleSystem>();
		}
		
		//add electronic trail
		if(baseGameLogic.baseTerrainType == TerrainType.Electronic) {
			NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.prefTrailRenderer);
			NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.prefTrailRenderer);
		}
	}
	
	/// <summary>
	/// Arms only when the car is already faster than the limit; FixedUpdate clears it once speed is
	/// at or below the limit. Example: at speed 30 with limit 20, UpdateControls applies
	/// −brakePower instead of band acceleration until speed drops to 20.
	/// </summary>
	public void SlowDownSpeed(float limit) {
		if(carCurrentSpeed > limit) {
			slowDownSpeed = limit;
			isSlowDown = true;
		}
	}
	
	/// <summary>
	/// CheckForRoll runs before DetectGround, so it tests the ground deadline left by the previous
	/// ground check.
	/// </summary>
	void Update() {
		if(ready)
			UpdateParticleEffects();
		updateEngineSound();
		
		if(!isResetting)
			CheckForRoll();
		
		UpdateShadow();
		DetectGround();
	}
	
	/// <summary>
	/// Fades the ghost car in: every 0.08 s it adds 0.02 to the _Color alpha of the body and all
	/// four wheels until alpha reaches 0.43. Example: starting at 0, the 22nd step reaches 0.44 and
	/// the coroutine ends after about 1.76 s.
	/// </summary>
	IEnumerator TweenGhostShaderAlpha() {
		while(true) {
			Transform trBody = transform.Find("CarBody");
			Color matColor = trBody.renderer.material.GetColor("_Color");
			
			if(matColor.a < 0.43f) {
				matColor.a += 0.02f;
				
				trBody.renderer.material.SetColor("_Color", matColor);
				
				CarGenerator cg = this.GetComponent<CarGenerator>();
				for(int i = 0; i < 4; i++) {
					Transform tempController = null;
					
					switch(i) {
						case 0: 
							tempController = cg.steerPivotLeft.Find("WheelFrontLeft");
							break;
						case 1: 
							tempController = cg.steerPivotRight.Find("WheelFrontRight");
							break;
						case 2: 
							tempController = cg.wheelReerLeft;
							break;
						case 3: 
							tempController = cg.wheelReerRight;
							break;
					}
					
					tempController.renderer.material.SetColor("_Color", matColor);
				}
				yield return new WaitForSeconds(0.08f);
			}
			else {
				yield break;
			}
		}
	}
	
	/// <summary>
	/// For the local player with an active team skill, consumption is cut by teamSkillVol percent
	/// for the first teamSkillDur seconds of the race. Example: vol 20 gives 0.003 × 0.8 = 0.0024
	/// per step. Once the duration has passed, the base value returns and teamSkillEnd stops
	/// further checks.
	/// </summary>
	void AdjustNitroConsumption() {
		if(isLocalPlayer && !teamSkillEnd && baseGameLogic.raceStartTime._PlainValue > 0 && 
			raceData.teamSkillLv > 0 && raceData.teamSkillDur > 0 && raceData.teamSkillVol > 0) {
			float playTime = Time.time - baseGameLogic.raceStartTime._PlainValue;
			if(playTime <= raceData.teamSkillDur && !teamSkillStart) {
				teamSkillStart = true;
				nitroConsumption = initNitroConsumption * ((100.0f - raceData.teamSkillVol) / 100.0f);
			}
			else if(playTime > raceData.teamSkillDur) {
				nitroConsumption = initNitroConsumption;//revert to original value
				teamSkillEnd = true;
				gameUIHandler.AnimateNitro(false);
			}
		}
		
		// In quick races, cars other than the local player drain no nitro at all.
		if(!isLocalPlayer && raceData.raceMode == RaceMode.QuickRace) {
			nitroConsumption = 0;
		}
	}
	
	/// <summary>
	/// Sets a timed push: a force magnitude, a remaining time in seconds and a world direction.
	/// UpdateAutoAccelrator uses them.
	/// </summary>
	public void SetAutoAccelerator(float a, float art, Vector3 r) {
		this.accel = a;
		this.accelRemainTime = art;
		this.direction = r;
	}
	
	/// <summary>
	/// Runs once per physics step while both the time left and the force are positive; the
	/// direction is normalized, so a zero vector gives no force.
	/// </summary>
	void UpdateAutoAccelrator() {
		if(accelRemainTime > 0 && accel > 0) {
			accelRemainTime -= Time.fixedDeltaTime;
			rigidBody.AddForce(direction.normalized * accel * carMassMultiplier);
		}
	}
	
	/// <summary>
	/// Speed is read first so the slow-down check, the controls and the HUD in this step all use
	/// the same value.
	/// </summary>
	void FixedUpdate() {
		carCurrentSpeed = rigidBody.velocity.magnitude;
		
		if(isSlowDown && slowDownSpeed >= carCurrentSpeed)
			isSlowDown = false;
		
		if(ready && !HasCrashed()) {
			UpdateControls();
			UpdateAutoAccelrator();
			
			AdjustNitroConsumption();
		}
		
		// If HasCrashed started a crash just above, it has already set crashed, so this second
		// call returns false and the wheels and yaw are still updated in that step.
		if(!HasCrashed()) {
			UpdateCarTrans();
		}
		
		if(isLocalPlayer && !baseGameLogic.raceFinished) {
			gameUIHandler.SetSpeed(carCurrentSpeed);
		}
	}
	
	public void StopFixedUpdate() {
		ready = false;
	}
	
	/// <summary>
	/// Every race mode leaves ready true. Stopping asNitroEmpty and clearing the reference means
	/// the empty-tank branch of UpdateControls skips that sound through its null check from now on.
	/// </summary>
	public void RaceFinish() {
		switch(raceData.raceMode) {
		case RaceMode.Normal:
		case RaceMode.Elimination:
		case RaceMode.TimeExtend:
		case RaceMode.Boss:
		case RaceMode.Reverse:
			ready = true;
			break;
		default:
			ready = true;
			break;
		}
		
		if(asNitroFire != null) asNitroFire.Stop();
		if(asNitroEmpty != null) {
			asNitroEmpty.Stop();
			asNitroEmpty = null;
		}
	}
	
	/// <summary>
	/// Adds 20 % of the car's base nitro volume, capped at nitroMaxVol. Example: base 0.5, tank
	/// 0.3, max 0.5 gives min(0.4, 0.5) = 0.4.
	/// </summary>
	public void ChargeNitro() {
		nitroVol._Value = Mathf.Min(nitroVol._PlainValue + (raceCarData.nitroVol * 0.2f), nitroMaxVol);
	}
	
	public float GetRemainingNitro() {
		return nitroVol._PlainValue;
	}
	
	/// <summary>
	/// Needs the label object named MPNameText plus carId and does nothing without it. The local
	/// player's name is green, a ghost's uses ColorManager.color_2, and other cars keep the label's
	/// current color.
	/// </summary>
	public void SetPlayerName() {
        GameObject temp = GameObject.Find("MPNameText" + carId);
		if(temp) {
			trName = temp.transform;
			GUIText guitxt = trName.GetComponent<GUIText>();
			guitxt.text = RaceManager.instance.raceData.raceCarData[carId].userName;
			guitxt.font = fMpNameFont;
			
			//reset color
			int driverNo = RaceManager.instance.raceData.raceCarData[carId].driverNo;
			if(isLocalPlayer) {
				guitxt.color = Color.green;
			}
			else if(isGhostPlayer) {
				guitxt.color = ColorManager.color_2;
			}
				
			//set info
			this.GetComponent<PlayerNameHandler>().SetTransformMPPlayerName(trName);
			
			//driving card
			if(
				(!isGhostPlayer &&	//내차
				(GameManager.isPlayLeague || GameManager.isPlayChallenge || GameManager.isPlayMission || 
				  GameManager.isPlayClanMission || GameManager.isPlayClanMatchRecord || GameManager.isPlayClanMatchAttack || GameManager.isPlayClanMatchDefence ||
				  GameManager.isPlaySpecialMission || GameManager.isPlayPracticeRace || GameManager.isPlayQuickRace || GameManager.isPlayBlueToothRace))
				||
				(isGhostPlayer && 	//유령차
				(GameManager.isPlayClanMatchAttack || GameManager.isPlayClanMatchDefence))
			) 
			{	
				// A driver card loads only when the thousands digit of driverNo is 1; its id is
				// the last two digits. Example: 1023 gives card 23 and texture crew_dr_23s_1023.
				if(driverNo > 0 && (driverNo / 1000) % 10 == 1) {
					int cardid = driverNo % 100;
					StartCoroutine(AssetBundleManager.instance.LoadTexture("Driver", "crew_dr_" + string.Format("{0:D2}", cardid) + "s_" + driverNo, (texture)=> {
						this.GetComponent<PlayerNameHandler>().SetCard(carId, texture);
					}));
				}
			}
		}
	}
	
	/// <summary>
	/// Returns 1 until initialiseCarData has loaded raceCarData.
	/// </summary>
	public int GetStartNitroRate() {
		if (raceCarData != null)
			return raceCarData.startNitroRate;
		else
			return 1;
	}
	
	/// <summary>
	/// Car 0 is the local player. SetProperties must come before the name, position and terrain
	/// steps, because it sets raceData. Every other car gets an AI controller, and so does car 0 in
	/// auto-drive.
	/// </summary>
	public void initialiseCarData() {
		raceCarData = RaceManager.instance.raceData.raceCarData[carId];
		
		if(carId == 0) {
			isLocalPlayer = true;
			
			// The blur is added to the main camera but stays disabled; UpdateControls turns it on
			// near nitro top speed. It exists only for car 0, so every later use is guarded by
			// isLocalPlayer.
			mBlur = refMainCamera.gameObject.AddComponent<MotionBlur>();
			mBlur.enabled = false;
			mBlur.shader = GameSettings.instance.motionBlurShader;
			mBlur.blurAmount = 0.6f;
			mBlur.extraBlur = false;
		}
		
		SetProperties();
		
		SetPlayerName();
		racePosition = raceData.startPosition[carId];
		carShadow = GameObject.Find("ShadowPlane" + carId).transform;
		UpdateShadow();
		DetectGround();
		
		maximumRollTime = 6.0f;
		
		CarShader carChk = GameObject.Find("CarShader").GetComponent<CarShader>();
		maximumCrashTime = carChk._MaximumCrashTime;
		
		respawnPoint.name = "Car" + carId + "RespawnPoint";
		
		CarLapCounterHandler carLapCounterHandler = transform.Find("LogicCollider").GetComponent<CarLapCounterHandler>();
		carLapCounterHandler.Initialise();
		
		// On sand, snow or water base tracks the third argument is false, which SetTerrainType
		// turns into inTerrainPenaltyArea = true, so off-road penalties apply across the whole
		// track.
		bool shouldEmitDust = true;
		switch(baseGameLogic.baseTerrainType) {
		case TerrainType.Sand:
		case TerrainType.Snow:
		case TerrainType.Water:
			shouldEmitDust = false;
			break;
		}
		
		// ready is still false here, so no penalty is applied yet; SetReady applies the terrain
		// friction when the race starts.
		SetTerrainType(baseGameLogic.baseTerrainType, true, shouldEmitDust, false);
		
		if(carId == 0) {
			DetermineControlSource(GameSettings.instance.keyboardControl);
			
			if(GameManager.isAutoDrive) {	//auto play - add AI Controller
				AttachAIController();
			}
			
		}
		else {
			AttachAIController();
		}
		
		// The frame-rate probe runs only when isDroid is set.
		if(GameSettings.instance.isDroid)
			StartCoroutine(CheckFrameRate());
		
		asNitroFire.clip= WrtSoundEffect.SoundEffectLoader.instance.LoadClip(WrtSoundEffect.EffectName.NITRO_START);
		asNitroEmpty.clip= WrtSoundEffect.SoundEffectLoader.instance.LoadClip(WrtSoundEffect.EffectName.NITRO_EMPTY);
		
		// Only AI cars fetch the rubber-banding flags.
		if (carId > 0)
			DataManager.instance.GetAIAdvanType(out m_needAfterAdv, out m_needBeforeAdv);
	}
	
	public void FireAiNitro(float toConsume) {
		toConsumeAiNitro = toConsume;
	}
	
	/// <summary>
	/// Pitch = speed × 0.05 × (2.0 − 0.5) + 0.5, so speed 0 gives 0.5 and speed 20 gives 2.0.
	/// Volume is speed ÷ carMaxSpeedP3 × sound volume × 0.4, clamped to 0–1. While paused the
	/// volume is zero but the clip keeps playing.
	/// </summary>
	public void updateEngineSound() {
		if(GlobalEventController.isGamePaused) {
			carAudio.volume = 0.0f;
		}
		else {
			carAudio.pitch = carCurrentSpeed * 0.05f * (carAudioMaxPitch - carAudioMinPitch) + carAudioMinPitch;
			carAudio.volume = Mathf.Clamp01(carCurrentSpeed / carMaxSpeedP3 * GameSettings.instance.GetSoundPlayVol() * carEngineSoundModifier);
		
			if(!carAudio.isPlaying) 
				carAudio.Play();
		}
	}
	
	/// <summary>
	/// Called when the gauge's TweenColor finishes; restores the normal gauge sprite and rewinds
	/// the tween.
	/// </summary>
	public void ResetPickupEffect() {
		if(baseGameLogic.raceFinished)
			return;
		
		gameUIHandler.nitroForeground.spriteName = "hud_nitro_gauge";
		
		gameUIHandler.nitroForeground.GetComponent<TweenColor>().ResetToBeginning();
	}
	
	/// <summary>
	/// The charge rate comes from the config table as a percentage ÷ 100 (0.2 on the test bed).
	/// Example: rate 25 with max 0.8 adds 0.2, capped at the max. AI cars get the charge only when
	/// allowAINitro is set. Type 1 counts a mini collectible, and pickupType also indexes the
	/// pickup sound.
	/// </summary>
	public void GetPickup(int pickupType) {
		if(baseGameLogic.raceFinished)
			return;		
		
		float chargeRate = 0.0f;
		if(GameSettings.instance.testBedLaunched) {
			//testbed
			chargeRate = 0.2f;
		}
		else {
			chargeRate = DataManager.instance.gameConfigInfo.GetPropTable(PROP_NITRO_FILLUP_RATE) / 100.0f;
		}
		
		switch(pickupType) {
			case 0:	//nitro
				if(isLocalPlayer) {
					nitroVol._Value = Mathf.Min(nitroVol._PlainValue + (nitroMaxVol * chargeRate), nitroMaxVol);
					
					gameUIHandler.nitroForeground.spriteName = "hud_nitro_gauge_charge";
					
					gameUIHandler.nitroForeground.GetComponent<TweenColor>().enabled = true;
					
					gameUIHandler.nitroForeground.GetComponent<TweenColor>().PlayForward();
					
					EventDelegate.Add(gameUIHandler.nitroForeground.GetComponent<TweenColor>().onFinished, ResetPickupEffect);
				} else {
					if(RaceManager.instance.raceData.allowAINitro)
						nitroVol._Value = Mathf.Min(nitroVol._PlainValue + (nitroMaxVol * chargeRate), nitroMaxVol);// ai should also receive bonus charge effect
				}
				
				break;
			case 1:
				baseGameLogic.PickupMiniCollect();
				
				break;
		}
		
		if(isLocalPlayer) {
			AudioSource.PlayClipAtPoint(GameSettings.instance.pickupSounds[pickupType], transform.position, GameSettings.instance.GetSoundPlayVol());
		}
	}
	
	/// <summary>
	/// dir is the controller's steering output; both steering pivots get z = dir ×
	/// frontTyresMaxSteer, e.g. 0.5 × 55 = 27.5 degrees.
	/// </summary>
	public void TurnWheels(float dir) {
		Vector3 tempWheel1 = carSteeringPivot[0].localEulerAngles;
		Vector3 tempWheel2 = carSteeringPivot[1].localEulerAngles;
		
		tempWheel1.z = dir * frontTyresMaxSteer;
		tempWheel2.z = dir * frontTyresMaxSteer;
		
		carSteeringPivot[0].localEulerAngles = tempWheel1;
		carSteeringPivot[1].localEulerAngles = tempWheel2;
	}
	
	/// <summary>
	/// All four tyres share one spin angle, which UpdateCarTrans advances.
	/// </summary>
	public void SpinWheels() {
		Vector3 tempWheel1 = carTyres[0].localEulerAngles;
		Vector3 tempWheel2 = carTyres[1].localEulerAngles;
		Vector3 tempWheel3 = carTyres[2].localEulerAngles;
		Vector3 tempWheel4 = carTyres[3].localEulerAngles;
		
		tempWheel1.y = wheelRotation;
		tempWheel2.y = wheelRotation;
		tempWheel3.y = wheelRotation;
		tempWheel4.y = wheelRotation;
		
		carTyres[0].localEulerAngles = tempWheel1;
		carTyres[1].localEulerAngles = tempWheel2;
		carTyres[2].localEulerAngles = tempWheel3;
		carTyres[3].localEulerAngles = tempWheel4;
	}
	
	/// <summary>
	/// Expects "nextNavPoint;lap", e.g. "12;2"; any other number of fields is ignored, and
	/// non-numeric fields make int.Parse throw. baseGameLogic is fetched here when still null, in
	/// case this runs before Start.
	/// </summary>
	public void SetCarRaceProgress(string data) {
		string[] strData = data.Split(";"[0]);
		if(strData.Length == 2) {
			int nextNavPoint = int.Parse(strData[0]);
			int playerCarLap = int.Parse(strData[1]);
			
			if ( RaceManager.instance.raceData.raceMode == RaceMode.QuickRace)
				NeedEarlyFinish();
			
			if(baseGameLogic == null)
				baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
			
			baseGameLogic.SetCarRaceProgress(nextNavPoint, playerCarLap);
		}
	}
	
	/// <summary>
	/// Used for the start position; unlike SetRespawnPoint it applies to ghost cars too and never
	/// flips for reverse tracks.
	/// </summary>
	public void SetInitRespawnPoint(Transform newPoint) {	//by CarGenerator
		respawnPoint.position = newPoint.position;
		respawnPoint.rotation = newPoint.rotation;
		
		if ( carControllerLogic != null )
		{
			carControllerLogic.SetRespawnNavPoint();
		}
	}
	
	public void SetRespawnPoint(Transform newPoint) {	//by LapCounter
		if(gameObject.CompareTag("GhostCar")) return;
		
		respawnPoint.position = newPoint.position;
		respawnPoint.rotation = newPoint.rotation;
		
		// Rotates 180° about local z, the axis DetectGround casts along as down, so on reverse
		// tracks the car respawns facing the other way.
		if(raceData.isReverseTrack)
			respawnPoint.Rotate(Vector3.forward * 180.0f);
		
		if ( carControllerLogic != null )
		{
			carControllerLogic.SetRespawnNavPoint();
		}
	}
	
	/// <summary>
	/// Records the front tyres' starting z angles.
	/// </summary>
	public void OnGenerated() {
		frontTyresResetAngle = new float[2];
		frontTyresResetAngle[0] = carTyres[0].localEulerAngles.z;
		frontTyresResetAngle[1] = carTyres[1].localEulerAngles.z;
	}
	
	/// <summary>
	/// isBase also records the terrain that RevertTerrainType returns to. emitOnly true swaps
	/// particles and skid sound without setting the penalty flag. Friction and speed are recomputed
	/// only once ready; before that, SetReady covers them.
	/// </summary>
	public void SetTerrainType(TerrainType terrainType, bool isBase, bool emitOnly, bool unPaved) {
		if(!enabled)
			return;
		
		if(isBase) {
			baseTerrainType = terrainType;
		}
		
		inTerrainPenaltyArea = !emitOnly;
		
		currentTerrainType = terrainType;
		
		if(particleEmitterHolder[(int)currentTerrainType] != null) {
			dustEmitter = particleEmitterHolder[(int)currentTerrainType];
			dustEmitterTransform = particleEmitterHolder[(int)currentTerrainType].transform;
		}
		else {
			dustEmitter = null;
			dustEmitterTransform = null;
		}
		
		carAudio_Skidding.clip = terrainSkidSound[(int)currentTerrainType];
		
		if(ready)
			AdjustTerrainPenalty(unPaved);
	}
	
	/// <summary>
	/// Goes back to the base terrain, always sets the penalty flag, and reapplies friction at once,
	/// ready or not.
	/// </summary>
	public void RevertTerrainType() {
		if(!enabled)
			return;
		
		currentTerrainType = baseTerrainType;
		
		if(particleEmitterHolder[(int)currentTerrainType] != null) {
			dustEmitter = particleEmitterHolder[(int)currentTerrainType];
			dustEmitterTransform = particleEmitterHolder[(int)currentTerrainType].transform;
		}
		else {
			dustEmitter = null;
			dustEmitterTransform = null;
		}
		
		carAudio_Skidding.clip = terrainSkidSound[(int)currentTerrainType];		
		inTerrainPenaltyArea = true;
		AdjustTerrainPenalty();
	}
	
	public void SetCarId(int num) {
		carId = num;
	}
	
	public int GetCarID() {
		return carId;
	}
	
	bool GetLocalPlayer() {
		return isLocalPlayer;
	}
	
	void DetermineControlSource(bool AIOrPlayer) {
		AttachUserController();
	}
	
	/// <summary>
	/// After a 4 s warm-up, frames are counted in windows just over 3 s; count × 0.33 approximates
	/// the frame rate. Example: 80 frames gives 26.4 &lt; 30, so the car is marked slow. The
	/// coroutine then ends and nothing clears the flag.
	/// </summary>
	IEnumerator CheckFrameRate() {
		//hardware test
		
		yield return new WaitForSeconds(4.0f);
		
		int tempCount = 0;
		float tempTime = Time.time;
		
		while(true) {
			tempCount++;
			
			if(Time.time - tempTime > 3.0f) {				
				if((tempCount * 0.33f) < 30.0f) {
					break;
				}
				
				tempTime = Time.time;
				tempCount = 0;	
			}
			
			yield return null;
		}
		
		slowHardware = true;
		
		if(!isLocalPlayer)
			skidMarkSafe = false;
	}
	
	/// <summary>
	/// Accumulators give about (0.05 + 0.01 × speed) × 60 dust particles per second (15 at speed
	/// 20) and 45 skid marks per second. Each frame emits at most one of each and subtracts 1, so
	/// fractions carry over.
	/// </summary>
	void UpdateParticleEffects() {
		dustEmitCount += ((0.05f + (carCurrentSpeed * 0.01f)) * 60.0f) * Time.deltaTime;
		skidEmitCount += (0.75f * 60.0f) * Time.deltaTime;

		// This HasCrashed call can also start a crash, from Update.
		if(!HasCrashed()) {
			if(skidEmitCount >= 1.0f) {
				if(carGrounded && currentTerrainType == TerrainType.Asphalt && isSkidding) {
					MakeSkidmarks();
				}
				
				skidEmitCount--;
			}
			if(carGrounded && dustEmitCount >= 1.0f) {
				EmitDust();
				
				dustEmitCount--;
			}
		}
	}
	
	/// <summary>
	/// In auto-drive the existing controller is kept as sub_carControllerLogic, so its brake and
	/// nitro presses still count; otherwise it is destroyed. The new AI controller is enabled only
	/// if a controller existed before; otherwise it waits for SetReady.
	/// </summary>
	public void AttachAIController() {
		
		bool wasActive = false;
		
		if(carControllerLogic) {
			
			if(GameManager.isAutoDrive) {	//auto play
				sub_carControllerLogic = carControllerLogic;
			}
			else {
				Destroy(carControllerLogic);
			}
			wasActive = true;
		}
		
		carControllerLogic = gameObject.AddComponent<CarControllerAI>();
		controlledByAI = true;
		carControllerLogic.enabled = wasActive;
		SetCarTag();
		
		// If auto-drive starts with no previous controller, the AI controller also fills the
		// secondary slot, so the sub_carControllerLogic reads in UpdateControls never hit null.
		if(!sub_carControllerLogic && GameManager.isAutoDrive)	//auto play
			sub_carControllerLogic = carControllerLogic;
	}
	
	/// <summary>
	/// The user controller lives on the HUD object, not on the car, so it gets a back-reference to
	/// this car; any controller component already on the car is destroyed.
	/// </summary>
	void AttachUserController() {
		bool wasActive = true;
		
		if(carControllerLogic) {
			Destroy(carControllerLogic);
			wasActive = true;
		}
		
		carControllerLogic = GameObject.Find("Hud/HUD_UI").GetComponent<CarControllerUserInput>();
		carControllerLogic.carBaseLogic = this;
		controlledByAI = false;
		carControllerLogic.enabled = wasActive;
		SetCarTag();
	}
	
	/// <summary>
	/// Only the local player's LogicCollider is retagged: IgnoreMe while an AI drives it, PlayerCar
	/// while the user does.
	/// </summary>
	void SetCarTag() {
		if(isLocalPlayer) {
			if(controlledByAI) {
				transform.Find("LogicCollider").tag  = "IgnoreMe";
			}
			else {
				transform.Find("LogicCollider").tag  = "PlayerCar";
			}
		}
	}
	
	/// <summary>
	/// Starts the race for this car. It applies the staged static friction and computes dynamic
	/// friction for the current terrain and weather; dry asphalt keeps the gripP3 value staged in
	/// SetProperties. It then resets the crash and roll deadlines and enables the controller.
	/// </summary>
	void SetReady() {
		rigidBody.collider.material.staticFriction = readyToStaticFriction1;
		rigidBody.collider.material.staticFriction2 = readyToStaticFriction2;
		
		if(baseGameLogic.isRain()) {
			switch(currentTerrainType) {
				case TerrainType.Asphalt:
					readyToDynamicFriction1 = carGrip * raceCarData.penaltyRainOnGrip;
					break;
				case TerrainType.Sand:
				case TerrainType.Snow:
				case TerrainType.Water:
					readyToDynamicFriction1 = carGrip * raceCarData.penaltyRainOffGrip;
					readyToDynamicFriction2 = raceCarData.dynamicFriction2 * raceCarData.penaltyRainOffDynamicFriction;
					
					PenaltySpeed3();
					break;
			}
		}
		else {
			switch(currentTerrainType) {
				case TerrainType.Sand:
				case TerrainType.Snow:
				case TerrainType.Water:
					readyToDynamicFriction1 = carGrip * raceCarData.penaltyGrip;
					readyToDynamicFriction2 = raceCarData.dynamicFriction2 * raceCarData.penaltyDynamicFriction;
					
					PenaltySpeed3();
					break;
			}
		}
		
		rigidBody.collider.material.dynamicFriction = readyToDynamicFriction1;
		rigidBody.collider.material.dynamicFriction2 = readyToDynamicFriction2;
		
		ready = true;
		carGrounded = true;
		noGroundTime = Time.time + maximumRollTime;
		noCrashTime = Time.time + maximumCrashTime;
		crashed = false;
		carControllerLogic.enabled = true;
	}
	
	/// <summary>
	/// A crash is when the car is airborne past noCrashTime with its x rotation outside 220–320
	/// degrees. Example: 270 is not a crash, 180 is. The crashed flag stops further triggers until
	/// Crash clears it.
	/// </summary>
	bool HasCrashed() {
		if(!carGrounded && !crashed && !isResetting && ready && Time.time > noCrashTime) {
			if((carTrans.eulerAngles.x < 220 || carTrans.eulerAngles.x > 320)) {
				crashed = true;
				StartCoroutine(Crash());
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Main driving step: grip, nav progress, downforce, skid audio, nitro, then throttle.
	/// nitroPossible is worked out before the controller is read, so it reflects the ground state
	/// from the last check.
	/// </summary>
	void UpdateControls() {
		UpdateGrip(); //attempt to apply slippery feel
        if(RaceManager.instance.raceData.raceMode == RaceMode.QuickRace) UpdateCurrentNavPoint();
		
		if(!isResetting && carGrounded) {
			//CALCULATE GRIP
			rigidBody.AddRelativeForce(-Vector3.forward * carCurrentSpeed * 0.2f * Mathf.Abs(control_Steering));
		}
		
		// Cleared every step and set only when grounded, not resetting, |drift| above 15 and speed
		// above 1.
		isSkidding = false;
		if(carGrounded && !isResetting && Mathf.Abs(carBodyRoll.drift) > 15.0f && carCurrentSpeed > 1.0f) {			
			isSkidding = true;
		}
		else if(!carGrounded || isResetting || Mathf.Abs(carBodyRoll.drift) < 8.0f) {
			isSkidding = false;
		}

		// Drift 25 gives 0.5, so the skid pitch becomes 1.075.
		float clampDrift = Mathf.Clamp01(Mathf.Abs(carBodyRoll.drift) * 0.02f);
		
		if(carAudio_Skidding.isPlaying) {
			if(!isSkidding) {
				// The skid sound fades by 0.02 volume and 0.005 pitch per step and stops once the
				// volume reads exactly 0.
				carAudio_Skidding.volume -= 0.02f;
				carAudio_Skidding.pitch -= 0.005f;

				if(carAudio_Skidding.volume == 0) {
					carAudio_Skidding.Stop();
				}
			}
			else {
				carAudio_Skidding.volume = (carCurrentSpeed / carMaxSpeedP3) * GameSettings.instance.GetSoundPlayVol() * skidSoundModifier;
				carAudio_Skidding.pitch = 1.0f + (clampDrift * 0.15f);
			}
		}
		else {
			if (isSkidding) 
				carAudio_Skidding.Play();
		}
		
		if(carGrounded && !isResetting && nitroVol._PlainValue > 0) {
			nitroPossible = true;
		}
		else {
			nitroPossible = false;
		}
		
		control_Steering = carControllerLogic.outputSteering;
		
		float control_Accerator = carControllerLogic.outputAccelerator;	
		
		
		// Nitro is requested by the controller's button or key, by the secondary controller in
		// auto-drive, by an AI request the tank can cover, or in quick races when
		// NeedSlowDownForRival returns 10 and the path ahead does not climb.
		controlFireNitro = (carControllerLogic.UI_controls_Nitro_down || carControllerLogic.NitroKeydown 
			
			|| (GameManager.isAutoDrive && (sub_carControllerLogic.UI_controls_Nitro_down || sub_carControllerLogic.NitroKeydown)) 
			
			|| (toConsumeAiNitro > 0.0f && toConsumeAiNitro <= nitroVol._PlainValue) 
			
			|| (RaceManager.instance.raceData.raceMode == RaceMode.QuickRace && (NeedSlowDownForRival() == 10.0f) && CheckCurrentHight()) );
		
		// Public flag telling whether nitro is actually firing this step.
		NitroFired = controlFireNitro && nitroPossible && nitroVol._PlainValue > nitroConsumption;
		
		if(nitroPossible && controlFireNitro && !isResetting && nitroVol._PlainValue > 0.0f && nitroVol._PlainValue > nitroConsumption) {
			// Nitro forces full throttle for the band-acceleration step at the end.
			control_Accerator = 1.0f;	//fast fire
			
			if(nitroKeyUp) {
				nitroKeyUp = false;
				asNitroFadeOuting = false;
				asNitroFire.Stop(); //하나씬 짤라서 ㅋ
			}
			
			if(asNitroFire.isPlaying != true && isLocalPlayer)
			{
				asNitroFire.volume = GameSettings.instance.GetSoundPlayVol();
				// The first press plays the clip from the start. If the clip ends while nitro is
				// still held, it replays from 1 s and skips the opening.
				if (asNitroFired)	
				{
					asNitroFire.time = 1f;	// 1sec을 뺀다.
					asNitroFire.loop = false;
					asNitroFire.Play();
				}
				else
				{
					asNitroFired = true;
	                asNitroFire.time = 0.0f;    // 시작 포인트 세팅
	                asNitroFire.loop = false;   // 그 부분 시작해서 루핑 되면 다시 시작하지 않도록 루프 끔
	                asNitroFire.Play();
				}
			}
			
			emitNitroBurst();
			
			if(isLocalPlayer) {
				// Blur turns on within 1 unit of nitro top speed (carMaxSpeedP3 + nitroSpeed) and
				// off otherwise.
				if(((carMaxSpeedP3 + nitroSpeed) - carCurrentSpeed) <= 1.0f) {
					if(mBlur.shader != null) {
						mBlur.enabled = true;
					}
				}
				else {
					mBlur.enabled = false;
				}
			}
			
			// Above nitro top speed no force is added and nothing drains.
			if(carCurrentSpeed > carMaxSpeedP3 + nitroSpeed) {
				speedOverMax = true;
			}
			else if(carMassMultiplier != 0) {
				// Nitro force = nitrousPower × 2.7 ÷ 2 along local x. Each step drains
				// nitroConsumption: at 0.003, a tank of 1.0 lasts about 333 steps, about 6.7 s at
				// 50 steps per second.
				rigidBody.AddRelativeForce(Vector3.right * ((nitrousPower * carMassMultiplier) / 2));
				
				if(toConsumeAiNitro > 0.0f) {
					toConsumeAiNitro -= nitroConsumption;
				}
				nitroVol._Value = Mathf.Max(nitroVol._PlainValue - nitroConsumption, 0.0f);
			}
			
			// An empty tank also cancels any remaining AI request.
			if(nitroVol._PlainValue <= 0.0f) {
				toConsumeAiNitro = 0.0f;
			}
		}
		else if(controlFireNitro && (nitroVol._PlainValue < nitroConsumption)) {
			asNitroFire.Stop();
			asNitroFired = false;
			asNitroFadeOuting = false;
				
			if(isLocalPlayer) {
				mBlur.enabled = false;
			
				if(asNitroEmpty != null && !(asNitroEmpty.isPlaying)) {
					asNitroEmpty.volume = GameSettings.instance.GetSoundPlayVol();
		            asNitroEmpty.Play();
	            }
			}
		}
		else if(!controlFireNitro && nitroVol._PlainValue <= nitroMaxVol) {
			nitroKeyUp = true;
			asNitroFired = false;
			
			if(asNitroFire.isPlaying) {
				if(asNitroFire.volume > 0) {
					if(!asNitroFadeOuting) {
						asNitroFadeOuting = true;
						nitroVolumeFadeOut = GameSettings.instance.GetSoundPlayVol();
					}
					asNitroFire.volume -= nitroVolumeFadeOut * Time.deltaTime * 2.0f;
				}
			}
			else
				asNitroFadeOuting = false;
			
			if(isLocalPlayer) {
				mBlur.enabled = false;
			}
			
			nitroVol._Value = Mathf.Min(nitroVol._PlainValue + nitroCharge, nitroMaxVol);
		}
		else if(!nitroPossible && asNitroFire.isPlaying && isLocalPlayer) {		//to remove nitro after winning the race
			asNitroFired = false;
			asNitroFadeOuting = false;
			asNitroFire.Stop();
		}
		
		if(isLocalPlayer) {
			gameUIHandler.SetNitro(nitroVol._PlainValue);
		}
		
		// Drive force is applied only below carMaxSpeedP3, on the ground, not resetting, and with
		// throttle above −0.5.
		if(control_Accerator > -0.5f && carCurrentSpeed < carMaxSpeedP3 && carGrounded && !isResetting) {
			if(speedOverMax) {
				if(carCurrentSpeed < carMaxSpeedP3) {
					speedOverMax = false;
				}
			}
			else {
				float accel = GetPartAcceleration();
				
				// A negative band acceleration is clamped to zero before the slow-down check. The
				// brake comes last, so a brake press always ends up at −brakePower.
				if(accel < 0.0f) {
					accel = 0.0f;
				}
				else if(isSlowDown) {
					accel = brakePower * -1.0f;
				}
				
				// A full brake from either controller overrides everything above.
				if(carControllerLogic.outputBreak == 1.0f || (GameManager.isAutoDrive && sub_carControllerLogic.outputBreak == 1.0f)) {
					accel = (brakePower * -1.0f);
				}
				
				//For AI Speed
				float driverSpeedFactor = 1.0f;
				if(carId > 0) {
					driverSpeedFactor = 1.0f;
				}
				
				if(carMassMultiplier != 0) {
					// Force = acceleration × 2.7 × throttle along local x; e.g. band accel 10 at
					// full throttle gives 27.
					rigidBody.AddRelativeForce(Vector3.right * ((accel * carMassMultiplier) * control_Accerator * driverSpeedFactor));
				}
			}
		}
	}
	
	/// <summary>
	/// Steering turns the transform's yaw directly rather than through a force; in the air only 10
	/// % of the turn applies. Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s
	/// full lock with speed 4.5 turns 5.4 degrees per step.
	/// </summary>
	void UpdateCarTrans() {
		
		if(carControllerLogic == null) return;
		
		control_Steering = carControllerLogic.outputSteering;
		TurnWheels(control_Steering);
		
		// The spin angle advances 100 degrees per unit of speed per second and wraps at 360.
		wheelRotation = (wheelRotation + (Time.deltaTime * carCurrentSpeed * 100.0f)) % 360;
		SpinWheels();
		
		Vector3 tempEulerAngle = carTrans.localEulerAngles;
		
		if(carGrounded) {
			tempEulerAngle.y += control_Steering * carSteerSpeed * (Time.deltaTime * 60.0f);
		}
		else {
			tempEulerAngle.y += control_Steering * carSteerSpeed * 0.1f * (Time.deltaTime * 60.0f);
		}
		
		carTrans.localEulerAngles = tempEulerAngle;
	}
	
	/// <summary>
	/// Example: with band limits 10 and 20, speed 15 returns carAccelerationP2 and speed 25 returns
	/// P3.
	/// </summary>
	float GetPartAcceleration() {
		if(carCurrentSpeed <= carMaxSpeedP1) {
			return carAccelerationP1;
		}
		else if(carCurrentSpeed <= carMaxSpeedP2) {
			return carAccelerationP2;
		}
		else {
			return carAccelerationP3;
		}
	}

	/// <summary>
	/// Same bands as GetPartAcceleration; AdjustTerrainPenalty calls this to reset carGrip before
	/// scaling it.
	/// </summary>
	void GetPartGrip() {
		if(carCurrentSpeed <= carMaxSpeedP1) {
			carGrip = carGripP1;
		}
		else if(carCurrentSpeed <= carMaxSpeedP2) {
			carGrip = carGripP2;
		}
		else {
			carGrip = carGripP3;
		}
	}
	
	/// <summary>
	/// Chooses the grip for this step and writes the dynamic friction only when it changed, scaled
	/// by the terrain and rain penalties. Outside quick races, AI grip is scaled by steer ÷ 450, so
	/// steer 360 gives 0.8 of the band grip.
	/// </summary>
	void UpdateGrip() {
		float newGrip;
		
		// AI cars touching another car drop to grip 0.1 and skip rubber-banding.
		if(cntCrash > 0 && carId > 0) 
			newGrip = carId == 0 ? 0.8f : 0.1f;
		else if(carCurrentSpeed <= carMaxSpeedP1)
			newGrip = carGripP1;
		else if(carCurrentSpeed <= carMaxSpeedP2) {
			newGrip = carGripP2;
		}
		else
			newGrip = carGripP3;
		
		if(RaceManager.instance.raceData.raceMode == RaceMode.QuickRace) {
			if(carId > 0 && cntCrash <= 0) {
				// The rubber-band factor (0.5 to 10) multiplies grip directly.
				newGrip = newGrip * NeedSlowDownForRival();
			}
		} else if(carId > 0)
			newGrip = newGrip * raceCarData.steer / 450.0f;
		
		if(newGrip != carGrip) {
			carGrip = newGrip;
			
			if(baseGameLogic.isRain()) {
				switch(currentTerrainType) {
					case TerrainType.Asphalt:
						rigidBody.collider.material.dynamicFriction = carGrip * raceCarData.penaltyRainOnGrip;
						break;
					case TerrainType.Sand:
					case TerrainType.Snow:
					case TerrainType.Water:
						rigidBody.collider.material.dynamicFriction = carGrip * raceCarData.penaltyRainOffGrip;
						break;
				}
			}
			else {
				switch(currentTerrainType) {
					case TerrainType.Asphalt:
						rigidBody.collider.material.dynamicFriction = carGrip;
						break;
					case TerrainType.Sand:
					case TerrainType.Snow:
					case TerrainType.Water:
						rigidBody.collider.material.dynamicFriction = carGrip * raceCarData.penaltyGrip;
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Casts from tyre 0 along −forward for 0.8 units, once every fourth call; a hit pushes both
	/// deadlines forward.
	/// </summary>
	void DetectGround() {
		if(detectGroundFrequency < 3) {
			detectGroundFrequency++;
			return;
		}
		
		detectGroundFrequency = 0;

		Vector3 downVec = carTyres[0].position;
		
		carGrounded = Physics.Raycast(downVec, -carTrans.forward, kMaxRayCastDistance, groundLayerMask);
		
		if(carGrounded) {
			noGroundTime = Time.time + maximumRollTime;
			noCrashTime = Time.time + maximumCrashTime;
		}
	}
	
	/// <summary>
	/// Hides the shadow while the body is off-screen or no ground is hit. The ray direction mirrors
	/// the camera's forward vertically, then blends toward straight up as refraction grows.
	/// Example: a camera looking 45° down gives refraction 0.29, factor 0, so the ray runs down and
	/// back toward the camera; a level camera gives factor 1, a vertical ray.
	/// </summary>
	void UpdateShadow() {
		if(carShadow == null)
			return;
		
		if(!refCarBodyRenderer.isVisible)
		{
			carShadow.localScale = Vector3.zero;
			return;
		}
		
		RaycastHit hit = new RaycastHit();
		
		Vector3 offset = new Vector3(0.0f, 0.25f, 0.0f);
		float shadowMaxDistance = 4.0f;
		float shadowMinDistance = 1.0f;
		float raycastDistance = 16.0f;
		float shadowHeight = 0.1f;
		float kMinAngleForRefraction = 0.225f; // 82deg

		Vector3 shadowRayOrigin = carTrans.position + offset;
		int shadowLayerMask = 65536;
		Vector3 normal = Vector3.up;
		float alpha = 1.0f;
		
		// Correct raycast direction in case camera is under the plane
		Vector3 capsuleCastDirection = Vector3.Reflect(refMainCamera.transform.forward, -Vector3.up);
		float refraction = 1.0f - Vector3.Dot(capsuleCastDirection, Vector3.up);
		// refraction 0.45 or less gives 0, 0.675 or more gives 1.
		float reverseRefraction = Mathf.Clamp01(refraction / kMinAngleForRefraction - 2.0f);
		Vector3 finalDir = Vector3.Lerp(capsuleCastDirection, Vector3.up, reverseRefraction);
		
		bool hasDirection = Physics.Raycast(shadowRayOrigin, -finalDir, out hit, raycastDistance, shadowLayerMask);
		
		if(hasDirection) {
			Vector3 position = hit.point;
			position.y += shadowHeight;
			normal = hit.normal;
			// Alpha = 1 − (distance − 1) ÷ 3 ÷ 6, used as the shadow's scale. Example: distance 4
			// gives 0.83, and the 16 limit gives 0.17.
			alpha =  1.0f - (hit.distance - shadowMinDistance) / (shadowMaxDistance - shadowMinDistance) / 6.0f;
			
			if(alpha < 0.0f)
				alpha = 0.0f;
			
			carShadow.position = position;
			carShadow.rotation = Quaternion.LookRotation(normal, -carTrans.up);
			carShadow.localScale = new Vector3(alpha, alpha, alpha);
		}
		else {
			carShadow.localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Disables the controller for 0.1 s, respawns the car, then re-enables the controller and
	/// clears crashed.
	/// </summary>
	IEnumerator Crash() {
		carControllerLogic.enabled = false;
		
		yield return new WaitForSeconds(0.1f);
		
		StartCoroutine(ResetCar());
		
		carControllerLogic.enabled = true;
		crashed = false;
	}
	
	/// <summary>
	/// Respawns once the car has had no ground hit for maximumRollTime seconds; ResetCar pushes the
	/// deadline, so this fires once per timeout.
	/// </summary>
	public void CheckForRoll() {
		if(Time.time > noGroundTime && ready) {
			StartCoroutine(ResetCar());
			crashed = false;
		}
	}
	
	/// <summary>
	/// isResetting guards against overlapping resets. The car is placed 1 unit above the respawn
	/// point with zero linear velocity. For one frame the reset flag blocks grip force, skidding,
	/// nitro and throttle.
	/// </summary>
	public IEnumerator ResetCar() {
		if(!isResetting) {
			isResetting = true;
			
			carControllerLogic.UI_controls_Nitro_down = false;
			carControllerLogic.NitroKeydown = false;
		
			Vector3 tempPos = respawnPoint.position;
			tempPos.y += 1.0f;
			
			carTrans.position = tempPos;
			rigidBody.velocity = Vector3.zero;
			carTrans.rotation = respawnPoint.rotation;
			
			noGroundTime = Time.time + maximumRollTime;
			noCrashTime = Time.time + maximumCrashTime;
		
			carControllerLogic.Respawned();
			
			yield return null;
			
			isResetting = false;
		}
	}

	void SetProperties() {
		// Nitro volume gets a random key and a tamper handler before its first value is stored.
		nitroVol.SetCryptErrorHandler(new FNCryptError(MemoryCorruptionDetected));
        nitroVol.SetCryptKey((uint)Random.Range(int.MinValue, int.MaxValue));
		nitroVol._Value = raceCarData.nitroVol;
		raceData = RaceManager.instance.raceData;
		
		if(isLocalPlayer) {
			// The nitroTank bonus adds 0.15, capped at 1.0.
			if(raceData.nitroTank) {
				nitroVol._Value = Mathf.Min(nitroVol._PlainValue + 0.15f, 1.0f);
			}
			
			nitroMaxVol = nitroVol._PlainValue;

			carObj.AddComponent<AudioListener>();
		}
		
		// The max follows the starting volume for every car, so a car starts with a full tank.
		nitroMaxVol = nitroVol._PlainValue;

		nitrousPower = raceCarData.nitroPower;
		nitroSpeed = raceCarData.nitroSpeed;
		brakePower = raceCarData.brakePower;
		
		nitroCharge = raceCarData.nitroCharge;
		
		carAccelerationP1 = raceCarData.accelP1;
		carAccelerationP2 = raceCarData.accelP2;
		carAccelerationP3 = raceCarData.accelP3;
		
		carBodyRoll.SetProperties(raceCarData.balance);
		
		carMaxSpeedP1 = raceCarData.speedP1;
		carMaxSpeedP2 = raceCarData.speedP2;
		carMaxSpeedP3 = raceCarData.speedP3;
		
		// carGrip starts at the first band until UpdateGrip runs.
		carGrip = carGripP1 = raceCarData.gripP1;
		carGripP2 = raceCarData.gripP2;
		carGripP3 = raceCarData.gripP3;
		
		if(carId == 0) {
			float topWheelSensMax = GameSettings.instance.topWheelSensitivityMax;
			float topWheelSensMin = GameSettings.instance.topWheelSensitivityMin;
			
			float sensitivity = 0.5f;
			
			if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW) {
				if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL) {
					sensitivity = GameSettings.instance.TopWheelSensitivity;
					topWheelSensMax = GameSettings.instance.topWheelSensitivityMax;
					topWheelSensMin = GameSettings.instance.topWheelSensitivityMin;
				}
				else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW) {
					sensitivity = GameSettings.instance.TopArrowSensitivity;
					topWheelSensMax = GameSettings.instance.topArrowSensitivityMax;
					topWheelSensMin = GameSettings.instance.topArrowSensitivityMin;
				}
			}
			else {
				if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL) {
					sensitivity = GameSettings.instance.BehindWheelSensitivity;
					topWheelSensMax = GameSettings.instance.behindWheelSensitivityMax;
					topWheelSensMin = GameSettings.instance.behindWheelSensitivityMin;
				}
				else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW) {
					sensitivity = GameSettings.instance.BehindArrowSensitivity;
					topWheelSensMax = GameSettings.instance.behindArrowsensitivityMax;
					topWheelSensMin = GameSettings.instance.behindArrowsensitivityMin;
				}
			}
			

			
			// Maps the 0–1 slider into the mode's range; e.g. 0.5 between 2 and 6 gives 4. Control
			// modes other than wheel or arrow keep 0.5 and the top-wheel range.
			carSteerSpeed = sensitivity * (topWheelSensMax - topWheelSensMin) + topWheelSensMin;
		}
		else {
			carSteerSpeed = 4.5f;
		}
		
		
		rigidBody.drag = raceCarData.drag;
		rigidBody.angularDrag = raceCarData.angularDrag;
		rigidBody.mass = raceCarData.mass;
		carMassMultiplier = 2.7f;
		
		rigidBody.centerOfMass = raceCarData.centerOfMass;
		rigidBody.collider.material.bounciness = raceCarData.bounciness;

		readyToStaticFriction1 = raceCarData.staticFriction;
		readyToStaticFriction2 = raceCarData.staticFriction2;
		
		readyToDynamicFriction1 = raceCarData.gripP3;//decreased every frame for friction effect, preserve original
		readyToDynamicFriction2 = raceCarData.dynamicFriction2;
		rigidBody.collider.material.frictionCombine = raceCarData.frictionCombine;
		rigidBody.collider.material.bounceCombine = raceCarData.bounceCombine;
		
		minIterations = raceData.solverIterationCountMin;
		maxIterations = raceData.solverIterationCountMax;
		
		// A value of zero or less falls back to 4.
		if(minIterations <= 0)
			minIterations = 4;
		
		if(maxIterations <= 0)
			maxIterations = 4;	
		
		// The test bed skips the crew bonuses and the final HUD nitro update.
		if(GameSettings.instance.testBedLaunched)
			return;
		
		//In-game Driver and Mechanic
		
		short driverCrewIDX = (short)raceCarData.driverNo;
		short mechaCrewIDX = (short)raceCarData.mechanicNo;
		
		tellalix.protocol.player_crew_info playerCrewItem = null;
		Dictionary<short, tellalix.protocol.player_crew_info> dictPlayerCrewInfo = DataManager.instance.playerCrewInfo;
		
		// The driver's skill number picks a row in the level-stat table. Grip and acceleration add
		// value × 0.001, speeds value × 0.01. Example: grip 50 adds 0.05; speed3 150 adds 1.5,
		// also kept in driverSpeed3.
		if(dictPlayerCrewInfo.TryGetValue(driverCrewIDX, out playerCrewItem))
		{					
			int tmpDriverSkillNum = playerCrewItem.GetPropTable(PROP_CREW_SKILL_NUM);
			
            tellalix.protocol.game_crew_info gameCrewInfo = CrewDataManager.instance.gameCrewInfo[driverCrewIDX]; //get driver game_crew info
            tellalix.protocol.game_crew_level_stat_table_info statTableInfo = gameCrewInfo.GetLevelStatTableInfo();
            tellalix.protocol.game_crew_level_stat_info levelStatTableInfo = statTableInfo.GetLevelStatTable()[(short)tmpDriverSkillNum];
			
			#region apply driver skill value
            int propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_GRIP1); // apply driver grip values
            carGripP1 += propIdx * 0.001f;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_GRIP2);
            carGripP2 += propIdx * 0.001f;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_GRIP3);
            carGripP3 += propIdx * 0.001f;
			
            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_ACCEL1); // apply driver accel values
            carAccelerationP1 += propIdx * 0.001f;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_ACCEL2);
            carAccelerationP2 += propIdx * 0.001f;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_ACCEL3);
            carAccelerationP3 += propIdx * 0.001f;
			
            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_SPEED1);   // apply driver speed values
            carMaxSpeedP1 += propIdx * 0.01f;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_SPEED2);
            carMaxSpeedP2 += propIdx * 0.01f;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_SPEED3);
            driverSpeed3 = propIdx * 0.01f;
            carMaxSpeedP3 += driverSpeed3;
			#endregion
		}
		
		// Mechanic bonuses: tank fill adds value × 0.01 capped at 1 and the max follows; power and
		// nitro speed add value × 0.001; charge adds value × 0.0000001, e.g. 1000 gives +0.0001
		// per step.
		if(dictPlayerCrewInfo.TryGetValue(mechaCrewIDX, out playerCrewItem))
		{		
			int tmpMechanicSkillNum = playerCrewItem.GetPropTable(PROP_CREW_SKILL_NUM); //get playerCrewItem's skill num 
		
            tellalix.protocol.game_crew_info gameCrewInfo = CrewDataManager.instance.gameCrewInfo[mechaCrewIDX]; //get mechanic game_crew info
            tellalix.protocol.game_crew_level_stat_table_info statTableInfo = gameCrewInfo.GetLevelStatTableInfo();
            tellalix.protocol.game_crew_level_stat_info levelStatTableInfo = statTableInfo.GetLevelStatTable()[(short)tmpMechanicSkillNum];
			
			#region apply mechanic skill value
            int propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_NITRO_FULL);  // apply mechanic nitros values
            nitroVol._Value = Mathf.Min(nitroVol._PlainValue + (propIdx * 0.01f), 1.0f);
            nitroMaxVol = nitroVol._PlainValue;

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_NITRO_POWER); // apply mechanic nitros values
            nitrousPower += (propIdx * 0.001f);

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_NITRO_CHARGE); // apply mechanic nitros values
            nitroCharge += (propIdx * 0.0000001f);

            propIdx = levelStatTableInfo.GetPropTable(PROP_DEFAULT_NITRO_TIME); // apply mechanic nitros values
            nitroSpeed += (propIdx * 0.001f);

			#endregion
		}
		
		if(isLocalPlayer)
			gameUIHandler.SetNitro(nitroVol._PlainValue);
		
	}
	
	/// <summary>
	/// Needs raceCarData, so it does nothing before SetProperties. Asphalt restores the local
	/// player's top speed to base plus the driver bonus. Off-road in rain always cuts friction but
	/// cuts speed only in a penalty area; dry off-road changes nothing outside a penalty area.
	/// </summary>
	void AdjustTerrainPenalty(bool unPaved = false) {
		if(raceCarData == null)
			return;
		
		GetPartGrip();
		
		switch(currentTerrainType) {
			case TerrainType.Asphalt:
				if(baseGameLogic.isRain()) {
					float tempGrip = carGrip * raceCarData.penaltyRainOnGrip;
					
					rigidBody.collider.material.dynamicFriction = tempGrip;
					rigidBody.collider.material.dynamicFriction2 = raceCarData.dynamicFriction2;
				}
				else {
					rigidBody.collider.material.dynamicFriction = carGrip;
					rigidBody.collider.material.dynamicFriction2 = raceCarData.dynamicFriction2;
				}
				
				if(isLocalPlayer) {
					carMaxSpeedP3 = raceCarData.speedP3 + driverSpeed3;
					gameUIHandler.SetSpeed3(carMaxSpeedP3);
				}
				break;
			case TerrainType.Sand:
			case TerrainType.Snow:
			case TerrainType.Water:
				if(baseGameLogic.isRain()) {
					float tempGrip = carGrip * raceCarData.penaltyRainOffGrip;
					float tempDynamic = raceCarData.dynamicFriction2 * raceCarData.penaltyRainOffDynamicFriction;
					
					rigidBody.collider.material.dynamicFriction = tempGrip;
					rigidBody.collider.material.dynamicFriction2 = tempDynamic;
					
					if(inTerrainPenaltyArea) {
						PenaltySpeed3();
					}
				}
				else {
					if(inTerrainPenaltyArea) {
						float tempGrip = carGrip * raceCarData.penaltyGrip;
						
						rigidBody.collider.material.dynamicFriction = tempGrip;
						rigidBody.collider.material.dynamicFriction2 = raceCarData.dynamicFriction2* raceCarData.penaltyDynamicFriction;
						
						PenaltySpeed3();
					}
				}
				
				// The edge-road factors multiply whatever friction is on the material now.
				// Example: grip 1.0 × penaltyGrip 0.6 × edgeRoadGrip 0.5 gives 0.3.
				if(unPaved) {
					float tempGrip = raceCarData.edgeRoadGrip;
					float tempDynamic = raceCarData.edgeRoadDynamicFriction2;
					
					rigidBody.collider.material.dynamicFriction *= tempGrip;
					rigidBody.collider.material.dynamicFriction2 *= tempDynamic;
				}
				break;
		}
	}
	
	/// <summary>
	/// Local player only; AI top speed is never penalized. Example: speedP3 40, penalty 0.25,
	/// driver bonus 2 gives 40 × 0.75 + 2 = 32.
	/// </summary>
	void PenaltySpeed3() {
		if(isLocalPlayer) {
			carMaxSpeedP3 = raceCarData.speedP3 * (1.0f - raceCarData.penaltyOffroadSpeed3) + driverSpeed3;
			gameUIHandler.SetSpeed3(carMaxSpeedP3);
		}
	}

	/// <summary>
	/// Below speed 2 nothing emits. In rain, sand and asphalt use their own emitters instead of the
	/// shared dust emitter.
	/// </summary>
	void EmitDust() {
		if(carCurrentSpeed < 2.0f) {
			return;
		}
		
		if(dustEmitter == null) {
			return;
		}
		
		if(currentTerrainType == TerrainType.Sand) {
			if(baseGameLogic.isRain()) {
				RainSandDustEmit();
				return;
			}
		}
		
		if(currentTerrainType == TerrainType.Asphalt) {
			if(baseGameLogic.isRain()) {
				RainAsphaltDustEmit();
				return;
			}
		}
		
		dustEmitterTransform.position = dustEmitSource.position;
		
		if(slowHardware) {
			emitFrame = !emitFrame;
		}
		
		if(emitFrame) {
			dustEmitter.Emit(1);
		}
	}
	
	void RainAsphaltDustEmit() {
		Transform tempTr = rainAsphaltDustEmitter.transform;
		
		tempTr.position = dustEmitSource.position;
		
		rainAsphaltDustEmitter.Emit();
	}
	
	/// <summary>
	/// Each call moves both sand-rain systems to tyres 2 and 3, aligns them to the tyre parent's
	/// rotation turned 270° about y, and calls Play.
	/// </summary>
	void RainSandDustEmit() {
		Transform tempTr;
		
		tempTr = rainSandDustEmitterLeft.transform;
		Vector3 tempVec = carTyres[2].position;
		
		tempTr.position = tempVec;
		
		tempTr.rotation = carTyres[2].parent.rotation;
		tempTr.Rotate(Vector3.up, 270.0f);
		
		rainSandDustEmitterLeft.Play();
		
		tempTr = rainSandDustEmitterRight.transform;
		tempVec = carTyres[3].position;
		
		tempTr.position = tempVec;
		
		tempTr.rotation = carTyres[3].parent.rotation;
		tempTr.Rotate(Vector3.up, 270.0f);
		
		rainSandDustEmitterRight.Play();
	}
	
	void emitNitroBurst() {
		nitroBurstEmitterTransform.position = dustEmitSource.position;
		
		nitroBurstEmitter.Emit(1);
	}
	
	/// <summary>
	/// The shared skid emitter is moved under each of tyres 2 and 3, 0.3 below, and emits once at
	/// each spot.
	/// </summary>
	void MakeSkidmarks() {
		Vector3 temp = carTyres[2].position;
		temp.y -= 0.3f;
		
		skidMarkEmitterTransform.position = temp;
	
		if(skidMarkSafe) {
			skidMarkEmitter.Emit(1);
		}
		
		temp = carTyres[3].position;
		temp.y -= 0.3f;
		
		skidMarkEmitterTransform.position = temp;
		
		if(skidMarkSafe) {
			skidMarkEmitter.Emit(1);
		}
	}
	 
	/// <summary>
	/// Registered in SetProperties as nitroVol's crypt error handler; it ends the plugin session
	/// and quits the application.
	/// </summary>
	bool MemoryCorruptionDetected(string errorMessage) {
		CylarixHubPlugin.GooglePlayOnDestroy();
		CylarixHubPlugin.CylarixStopSession();
        Application.Quit();
		return true;
	}
	
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.CompareTag("Car")) {
			cntCrash++;
		}
	}
	
	void OnCollisionStay(Collision other) {
		if(other.gameObject.CompareTag("Car")) {
			
		}
	}
	
	void OnCollisionExit(Collision other) {
		if(other.gameObject.CompareTag("Car")) {
			cntCrash--;
		}
	}
	
	private int oldNextNavPoint = -1;
	
	/// <summary>
	/// Moves forward one waypoint per step when the car is at least as close (squared distance) to
	/// the next point as to the current one. oldNextNavPoint makes the lap count rise once per
	/// index; e.g. with 100 points, moving from 99 toward 100 counts a lap.
	/// </summary>
	void UpdateCurrentNavPoint()
    {
        if(totalNavPoints <= 0) return;
        int nextNavPoint = currentNavPoint + 1;

		if ( oldNextNavPoint != nextNavPoint )
		{
		    if(nextNavPoint % totalNavPoints == 0) lapCounterCurNavPointBased++;
			oldNextNavPoint = nextNavPoint;
		}

		float distFromCurrent   = (transform.position - aiBiasedPath[currentNavPoint % totalNavPoints]).sqrMagnitude;
        float distToNext        = (transform.position - aiBiasedPath[nextNavPoint % totalNavPoints]).sqrMagnitude;

        if(distToNext <= distFromCurrent)
        {
            currentNavPoint = nextNavPoint;
        }
    }
    
    public int GetLapBasedCurrentNavPoint()
    {
        return currentNavPoint;
    }
    /// <summary>
    /// The lap offset from FindNearestAIPath vanishes under the modulo, so this is simply the point
    /// after the nearest one.
    /// </summary>
    public Vector3 GetNextNavPos()
    {
        return aiBiasedPath[(FindNearestAIPath() + 1) % totalNavPoints];
    }
    
    /// <summary>
    /// Linear scan over the whole path; ties keep the lower index, and the result adds laps × path
    /// length.
    /// </summary>
    public int FindNearestAIPath()
    {
        float nearestDist = float.MaxValue;
        int nearestIndex = 0;
        for(int i = 0; i < totalNavPoints; i++)
        {
            var dist = Vector3.Distance(aiBiasedPath[i], transform.position);
            if(dist < nearestDist)
            {
                nearestDist = dist;
                nearestIndex = i;
            }
        }
        return nearestIndex + totalNavPoints * lapCounterCurNavPointBased;
    }
    
    /// <summary>
    /// Segments of 10 units or more get extra points every 5 units, the closing last-to-first
    /// segment included. Example: 23 units gives (int)4.6 − 1 = 3 points, at 5, 10 and 15.
    /// </summary>
    void MakeFakePoint()
    {
        List<Vector3> fixedPath = new List<Vector3>();
        
        for(int i = 0; i < aiBiasedPath.Length; i++)
        {
            var curPos          = aiBiasedPath[i];
            Vector3 nextPos;
            
            if(i == aiBiasedPath.Length - 1) nextPos = aiBiasedPath[0];
            else nextPos = aiBiasedPath[i + 1];
            
            var dist            = Vector3.Distance(curPos, nextPos);
            
            if(dist < 10.0f)
            {
                // 충분히 점사이 거리가 짧음. 그냥 기존 웨이포인터 사용
                fixedPath.Add(curPos);
            }
            else
            {
                // 5.0f 만큼 가상의 웨이포인트를 만들자
                fixedPath.Add(curPos);
                var locateMore = (int)(dist / 5.0f) - 1;
                for(int j = 1; j <= locateMore; j++)
                {
                    var tempPos = Vector3.MoveTowards(curPos, nextPos, 5.0f * j);
                    fixedPath.Add(tempPos);
                }
            }
            
        }
        
        aiBiasedPath = null;
        aiBiasedPath = fixedPath.ToArray();
    }
    
    
    /// <summary>
    /// Compares Car0's raw count P with this car's A, e.g. A = 50. P = 40 gives 0.5 (with the after
    /// flag); 43–49 gives 1; 50 gives 1.5, 51–54 gives 3 and 55 or more gives 10 (with the before
    /// flag). These scale grip, and 10 also fires nitro.
    /// </summary>
    private float NeedSlowDownForRival() // ai rubberbanding
    {
        int go_Car0Pos = go_Car0.GetComponent<CarBaseLogic>().GetLapBasedCurrentNavPoint();
        
        if(go_Car0Pos < 0 || isLocalPlayer) return 1.0f;
        
        if(go_Car0Pos < GetLapBasedCurrentNavPoint() - 7) {
			if ( m_needAfterAdv)
				return 0.5f;
			else 
            	return 1.0f; 
		}
        else if(go_Car0Pos < GetLapBasedCurrentNavPoint() && go_Car0Pos >= GetLapBasedCurrentNavPoint() - 7 )
			return 1.0f;
        else if(go_Car0Pos >= GetLapBasedCurrentNavPoint() && go_Car0Pos < GetLapBasedCurrentNavPoint() + 1)  {
			if ( m_needBeforeAdv)
				return 1.5f;
			else 
            	return 1.0f;
		}
        else if(go_Car0Pos >= GetLapBasedCurrentNavPoint() + 5) {
			if ( m_needBeforeAdv)
				return 10.0f;
			else
			    return 1.0f;
		}
        else {
            if ( m_needBeforeAdv)
				return 3.0f;
			else
            	return 1.0f;
		}   
    }
    
    /// <summary>
    /// An AI car more than one full lap of points ahead of Car0 finishes early. Example: 200
    /// points, A = 450, P = 240 &lt; 250, so it finishes.
    /// </summary>
    private void NeedEarlyFinish()
    {
        if(isLocalPlayer) return;
        int go_Car0Pos = go_Car0.GetComponent<CarBaseLogic>().GetLapBasedCurrentNavPoint();
        
        if(go_Car0Pos >= 0 && go_Car0Pos < GetLapBasedCurrentNavPoint() - totalNavPoints)
        {
            baseGameLogic.QuickRaceEarlyFinished(carId);
        }
        
    }
    
    private bool CheckCurrentHight() // false when the path ahead rises steeply
    {
		// Example: current y 10 and y five points ahead 12.5 gives 10 < 10.5, so false.
		if(aiBiasedPath[currentNavPoint % totalNavPoints].y < aiBiasedPath[(currentNavPoint + 5) % totalNavPoints].y - 2.0f)
            return false;
		else
			return true;
    }
}
