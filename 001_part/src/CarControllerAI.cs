/*
 * Drives a car without player input. A coroutine runs roughly every 0.02 s, picks waypoints along
 * a per-car path and writes steering, throttle and brake values into the outputs inherited from
 * CarControllerLogic. Start builds the path from the fast or slow waypoint set, or, for car 1 in a
 * quick race, from a recorded ghost run that also gives per-point nitro and speed targets. Each
 * tick advances the current waypoint, detects being stuck, and tries nearby waypoints, a detour or
 * a reset. It then steers one waypoint ahead. Speed and steering modifiers set from outside fade
 * to zero, and the respawn hooks restore a saved waypoint.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//CarControllerAI will control all aspects of driving, no more USER control.
public class CarControllerAI : CarControllerLogic 
{	
	/// <summary>
	/// Positions the AI steers through, indexed 0..totalNavPoints-1. Start fills it from the
	/// AIManager waypoints or, for the ghost-driven car, replaces it with the sampled ghost points.
	/// </summary>
	Vector3[] aiBiasedPath;
	/// <summary>
	/// Index into aiBiasedPath of the waypoint the car is at or heading past. UpdateCurrentNavPoint
	/// moves it forward, and stuck recovery and respawn can move it back.
	/// </summary>
	public int currentNavPoint = 1;
	public int targetNavPoint = 1;	
	/// <summary>
	/// Path length used for every wrap-around; Start resets it to the ghost point count when the
	/// ghost path is used.
	/// </summary>
	int totalNavPoints;

    /// <summary>
    /// Parallel lists built by GhostStateToAIPoint: entry i of each belongs to the same sampled
    /// ghost frame, so nitro and speed can be looked up by the same currentNavPoint index as the
    /// path.
    /// </summary>
    List<Vector3> aiPoints;
    List<bool> aiPoints_nitro;
    List<float> aiPoints_speed;

	/// <summary>
	/// Wait between control ticks in seconds; the stuck thresholds below are expressed as multiples
	/// of it (x50 = 1 s, x10 = 0.2 s).
	/// </summary>
	float updateControlInterval = 0.02f;
	
	/// <summary>
	/// Seconds spent nearly stopped; it rises while slow and drains while moving, and waypoint
	/// advancing is held off until it is back to exactly 0.
	/// </summary>
	public float stuckCounter = 0;
    public float currentSpeed = 0;
	
	public int respawnNavPoint = 0;
	
	public float debug_distToCurrentSqr = 0;
    public float debug_distToNextSqr = 0;

    /// <summary>
    /// Chooses the direction of the next stuck-recovery step: true steps currentNavPoint back,
    /// false steps it forward. It toggles each tick the stuck counter sits at zero while moving.
    /// </summary>
    bool swaper = true;
    /// <summary>
    /// Quick-race detour target as a lap-based nav index; -1 means no detour, and while it is &gt;=
    /// 0 steering aims at carBaseLogic.GetNextNavPos() instead of the path.
    /// </summary>
    public int subNavPoint = -1;

    #region UI connection
    [HideInInspector]
    int uiConnection_NitroDown = 0;
    [HideInInspector]
    int uiConnection_LeftDown = 0;
    [HideInInspector]
    int uiConnection_RightDown = 0;
    [HideInInspector]
    float[] uiConnection_WheelAngle = new float[10] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
    #endregion


    /// <summary>
    /// Added to a throttle of 1 each tick, so -0.2 drives at 0.8; DecayModifier pulls it back
    /// toward 0 at speedModifierTime per second.
    /// </summary>
    [HideInInspector]
    public float speedModifier = 0f;		//positive is faster
    float maxSpeedModifier;
	float speedModifierTime = 0.5f;
	float steeringLock;
    [HideInInspector]
    float steeringStep;
    float controlWheelAngle;
    
   
	public Vector3 carDesiredDir;

	/// <summary>
	/// Added to the steering angle in degrees before the angle is scaled to -1..1.
	/// </summary>
	public float steeringAngleModifier = 0f, maxSteeringAngleModifier = 0f;	//useful for temporarily attaching forces that change this vehicle's direction
	float steeringModifierTime = 0.5f;
	float prevSteering = 0;
	
    float kSmoothingConstant = 0.7f;
	float _difficulty = 0.5f;
    BaseGameLogic baseGameLogic;
    bool endNitroFired = false;
    GameUIHandler guh;

    public int findWayCounter = 0;
    void Start()
    {

        carDesiredDir = new Vector3(0, 0, 1);
        baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
        guh = GameObject.Find("Hud/HUD_UI").GetComponent<GameUIHandler>();
        // Random value in the range 40 to 70.
        steeringLock = Random.value * 30 + 40;
        steeringStep = 1f;

        //0 is the player, we don't want them to be handicaped!
        if (carBaseLogic.carId == 0)
        {
            _difficulty = 1.0f;
        }

        if (carBaseLogic.carId > 0)
        {
            // Opponents start handicapped by their id. With the default difficulty 0.5 and carId
            // 2: -0.1 - 0.05 - 0.05 = -0.2, so throttle begins at 0.8 and recovers at 0.15 per
            // second, reaching full throttle after about 1.3 s.
            speedModifier = Mathf.Min(0, -0.05f * carBaseLogic.carId - (1 - _difficulty) * 0.05f * carBaseLogic.carId - (1 - _difficulty) * 0.1f);
        }
        // Rate at which a speed modifier wears off: 0.5 difficulty gives 0.15 per second.
        speedModifierTime = 0.05f + _difficulty * 0.2f;

        // Path choice: a normal track uses the fast waypoints and a reverse track uses the slow
        // ones. With wrongWay == 1, car 0 and the other cars swap sets, so car 0 gets fast on a
        // normal track and slow on a reverse one while the rest get the opposite.
        totalNavPoints = AIManager.totalNavPoints;
        aiBiasedPath = new Vector3[totalNavPoints];


        int myID = gameObject.GetComponent<CarBaseLogic>().GetCarID();

        for (int i = 0; i < totalNavPoints; ++i)
        {

            if (RaceManager.instance.raceData.isReverseTrack)
            {
                if (RaceManager.instance.raceData.wrongWay == 1)
                {                  
                    if (myID == 0)
                    {                        
                        aiBiasedPath[i] = AIManager.slowWaypoints[i].position;
                    }
                    else
                    {                        
                        aiBiasedPath[i] = AIManager.fastWaypoints[i].position;
                    }
                }
                else
                {
                    aiBiasedPath[i] = AIManager.slowWaypoints[i].position;
                }
            }
            else
            {
                if (RaceManager.instance.raceData.wrongWay == 1)
                {
                    if (myID == 0)
                    {                       
                        aiBiasedPath[i] = AIManager.fastWaypoints[i].position;
                    }
                    else
                    {                        
                        aiBiasedPath[i] = AIManager.slowWaypoints[i].position;
                    }
                }
                else
                {
                    aiBiasedPath[i] = AIManager.fastWaypoints[i].position;
                }
                           
            }                      
        }

        // In a quick race car 1 follows the recorded ghost when one exists. If GhostStateToAIPoint
        // yields no points, the waypoint path built above is kept.
        if (RaceManager.instance.raceData.raceMode == RaceMode.QuickRace)
        {            
            if (myID == 1)
            {
                GhostStateToAIPoint();

                if (aiPoints.Count > 0)
                {
                    aiBiasedPath = null;
                    aiBiasedPath = new Vector3[aiPoints.Count];
                    totalNavPoints = aiPoints.Count;
                    for (int i = 0; i < aiPoints.Count; ++i)
                    {

                        aiBiasedPath[i] = new Vector3(aiPoints[i].x, aiPoints[i].y, aiPoints[i].z);
                    }
                }
            }
           
        }

        // The helper components get a reference to this controller before driving starts.
        // StopAllCoroutines ensures only one UpdateControl loop runs if Start's work is repeated.
        gameObject.GetComponent<WallChecker>().Init(this);
        GetComponentInChildren<CarAICollisionHandler>().Init(this);
        StopAllCoroutines();
        StartCoroutine(UpdateControl());
    }

    /// <summary>
    /// Turns the recorded ghost frames into path points. With no ghost it marks the car as a real
    /// AI and leaves all three lists empty, which switches off the ghost-based nitro and braking.
    /// </summary>
    private void GhostStateToAIPoint()
    {
        aiPoints = new List<Vector3>();
        aiPoints_speed = new List<float>();
        aiPoints_nitro = new List<bool>();
        if (baseGameLogic.ghostState == null || baseGameLogic.ghostState.Count == 0)
        {
            carBaseLogic.isRealAI = true;
            return;
        }

        carBaseLogic.isRealAI = false;
        for (int i = 0; i < baseGameLogic.ghostState.Count; i++)
        {
            // Samples one frame in fifteen, starting at frame 1 (1, 16, 31, ...), and skips frames
            // where the ghost was airborne, so each kept point is on the ground.
            if (i % 15 == 1)
            {
                BaseGameLogic.State ghost = baseGameLogic.ghostState[i];

                if (ghost.grounded == false)
                {
                    continue;
                }


                Vector3 axis; float angle;

                // The stored rotation's raw y component has 90 added before the axis is extracted.
                // The point is then offset one unit along that axis from the recorded position.
                Quaternion r = new Quaternion(ghost.rot.x, ghost.rot.y + 90f, ghost.rot.z, ghost.rot.w);
                r.ToAngleAxis(out angle, out axis);
                aiPoints.Add(ghost.pos + axis * 1f);
                aiPoints_nitro.Add(ghost.nitro);
                aiPoints_speed.Add((float)ghost.speed);

            }
            
        }
    }
	
	void OnDrawGizmos()
	{
	
	}

	/// <summary>
	/// Linear scan for the path point closest to the car. Ties keep the lower index, and an empty
	/// path returns 0.
	/// </summary>
	public int FindNearestPath()
	{
		float leastDist = float.MaxValue;
		int leastIndex = 0;
		for(int i = 0;i < totalNavPoints;++i)
		{
			float dist = Vector3.Distance(aiBiasedPath[i], transform.position);
			if(dist < leastDist)
			{
				leastDist = dist;
				leastIndex = i;
			}
		}
		
		return leastIndex;
	}
	
	void OnDestroy()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// The time argument is used by DecayModifier as a rate per second, so SetSpeedModifier(0.3f,
	/// 0.6f) fades to zero in 0.5 s.
	/// </summary>
	public void SetSpeedModifier(float mod, float time)
	{
		maxSpeedModifier = mod;
		speedModifier = mod;
		speedModifierTime =  time;
	}
	
	public void SetSteeringModifier(float mod, float time)
	{
		maxSteeringAngleModifier = mod;
		steeringAngleModifier = mod;
		steeringModifierTime = time;
	}
	
	/// <summary>
	/// needAiControl is decided once: without auto drive it is true only outside a Bluetooth race;
	/// with auto drive it is also true for car 0 in a Bluetooth race. When false, the coroutine
	/// ends at once and this car gets no outputs from it.
	/// </summary>
	IEnumerator UpdateControl()
	{		
        bool needAiControl = !GameManager.isPlayBlueToothRace;
        if (GameManager.isAutoDrive)
        {
            needAiControl = (carBaseLogic.carId == 0 && GameManager.isPlayBlueToothRace) || !GameManager.isPlayBlueToothRace;
        }
        while (needAiControl)
		{	
			while (carBaseLogic.ready == false)
			{
				yield return new WaitForSeconds(updateControlInterval);
			}
			
			// Order matters: the waypoints are updated first so that nitro, brake and steering all
			// read this tick's currentNavPoint and targetNavPoint. The modifiers decay before
			// steering and throttle consume them.
			currentSpeed = transform.rigidbody.velocity.magnitude;
			
			UpdateCurrentNavPoint(currentSpeed);
			UpdateTargetNavPoint(currentSpeed);
			UpdateNitro();
			UpdateBreak(currentSpeed);

            
			// Speed and steering modifiers decay toward zero, each at its own rate.
			speedModifier = DecayModifier(speedModifier, maxSpeedModifier, speedModifierTime);
			steeringAngleModifier = DecayModifier(steeringAngleModifier, maxSteeringAngleModifier, steeringModifierTime);

			UpdateSteering();
			UpdateAccelerator();
			
			yield return new WaitForSeconds(updateControlInterval);
		}
	}
	
	void UpdateSteering()
	{
        // During a quick-race detour the car steers toward the nav position given by carBaseLogic
        // instead of its own path.
        if (subNavPoint >= 0)            
            carDesiredDir = Vector3.Normalize(carBaseLogic.GetNextNavPos() - transform.position);
        else
		    carDesiredDir = Vector3.Normalize(aiBiasedPath[targetNavPoint] - transform.position);

		// Signed angle between the wanted direction and the car's right axis, plus any steering
		// modifier. It is then scaled by 1/60 and clamped, so 30 degrees gives 0.5 and anything
		// past 60 degrees gives full lock.
		controlWheelAngle = Utils.GetSignedXZAngle(carDesiredDir, transform.right);
		controlWheelAngle += steeringAngleModifier;

        float clampedWheelAngle = Mathf.Clamp(controlWheelAngle / 60.0f, -1.0f, 1.0f);
		prevSteering = outputSteering;
			
        // Steering blends toward the new value by a speed-dependent fraction between 0.25 and 0.7.
        // At half of carMaxSpeedP3 the step is 0.5: from 0.2 toward 0.8 the output becomes 0.5.
        steeringStep = Mathf.Clamp(currentSpeed / gameObject.GetComponent<CarBaseLogic>().carMaxSpeedP3, 0.25f, 0.7f);
        float outputST = Mathf.Lerp(outputSteering, clampedWheelAngle, steeringStep);

		outputSteering = outputST;
	}
	
	public void FireStartAiNitro(float modifier)
	{
        // The launch boost fires only when the start nitro rate is exactly 1.
        if (carBaseLogic.GetStartNitroRate() == 1)
            carBaseLogic.FireAiNitro(modifier);
	}
	
	public void AddNitroModifier(float modifier, float nitroChance)
	{
        // After the final-lap dump in ConsumeAllNitro, random nitro requests are ignored.
        // Otherwise nitro fires with probability nitroChance when possible and the car is moving
        // faster than 1. The race's allowAINitro setting vetoes it in all cases.
        if (endNitroFired) return;

		bool fire = false;
		if (carBaseLogic.nitroPossible && currentSpeed > 1.0f && Random.value < nitroChance)
		{
			fire = true;
		}
        if (!RaceManager.instance.raceData.allowAINitro) fire = false;

        if (fire)
        {
            carBaseLogic.FireAiNitro(modifier);
        }
	}

    public void ConsumeAllNitro() 
    {
        // Does nothing before the car is ready. On the final lap it fires the whole nitro volume
        // once and sets endNitroFired, which blocks AddNitroModifier.
        if (carBaseLogic != null && carBaseLogic.ready == false)
            return;

        if (baseGameLogic != null && baseGameLogic.IsFinalLap(carBaseLogic.carId))
        {
            carBaseLogic.FireAiNitro(carBaseLogic.nitroVol._PlainValue);
            endNitroFired = true;
        }
    }
	
	/// <summary>
	/// Moves the value toward zero by deltaTime * recipTime without crossing it; values within
	/// float.Epsilon of zero are returned unchanged. Example: -0.2 with deltaTime 0.02 and rate
	/// 0.15 becomes -0.197.
	/// </summary>
	float DecayModifier(float modifier, float maxModifier, float recipTime)
	{
		if (modifier < 0 - float.Epsilon)
		{
			modifier += Time.deltaTime * recipTime;
			if (modifier > 0)
				modifier = 0;
		}
		else if (modifier > 0 + float.Epsilon)
		{
			modifier -= Time.deltaTime * recipTime;
			if (modifier < 0)
				modifier = 0;
		}
		
		return modifier;
	}
	
	void UpdateAccelerator()
	{		
		outputAccelerator = 1 + speedModifier;
	}
	
	void UpdateNitro()
	{
        // Holds nitro down on ghost points where the recording had it on. For cars without ghost
        // data the list is null or empty, so the flag stays off.
        if (aiPoints_nitro != null && aiPoints_nitro.Count > 0 && aiPoints_nitro[currentNavPoint])
			UI_controls_Nitro_down = true;
		else
			UI_controls_Nitro_down = false;
	}
	
	void UpdateBreak(float currentSpeed)
	{		
		// Brakes when the car is faster than the ghost was at this point, but not below 5.
		// Example: ghost speed 12 and current speed 14 give full brake.
		if (aiPoints_speed != null && aiPoints_speed.Count > 0 && aiPoints_speed[currentNavPoint] < currentSpeed && currentSpeed >= 5.0f)
			outputBreak = 1;
		else
			outputBreak = 0;
	}
	
	void UpdateCurrentNavPoint(float currentSpeed)
	{
		//If my speed is low, let my stuck counter increment based on amount of time elapsed			
        if (currentSpeed <= 1.5f && speedModifier >= -0.1f)
		{
			stuckCounter += Time.deltaTime;
			
            // After 1 s (0.02 * 50) of being slow, shift currentNavPoint one step back or forward,
            // depending on swaper. Falling off either end of the path snaps to the nearest point.
            // The counter is then set to 0.2 s, so another shift follows after 0.8 s more.
            if (stuckCounter > updateControlInterval * 50)
			{
                findWayCounter++;
                if (swaper)
                {
                    currentNavPoint--;
                    if (currentNavPoint < 0)
                    {
                        currentNavPoint = FindNearestPath();
                    }
                }
                else 
                {
                    currentNavPoint++;
                    if (currentNavPoint >= totalNavPoints)
                    {
                        currentNavPoint = FindNearestPath();
                    }
                }
                stuckCounter = updateControlInterval * 10;

            } 
		}
		else
		{
            if (currentSpeed > 1.5f)
            {
                // Once the lap-based nav index passes the detour target, the detour ends. If one
                // was active, the path index is re-found from the car's position.
                if (RaceManager.instance.raceData.raceMode == RaceMode.QuickRace && subNavPoint < carBaseLogic.GetLapBasedCurrentNavPoint())
                {
                    if (subNavPoint > -1)
                    {
                        currentNavPoint = FindNearestPath();
                    }
                    subNavPoint = -1;
                }

                // While moving, the stuck time drains. Reaching zero clears the recovery count and
                // flips the direction of the next recovery step.
                stuckCounter -= Time.deltaTime;
                if (stuckCounter <= 0.0f)
                {
                    stuckCounter = 0.0f;
                    findWayCounter = 0;

                    if (swaper)
                    {
                        swaper = false;
                    }
                    else
                    {
                        swaper = true;
                    }
                }
            }
		}

        // The first recovery step in a quick race also starts a detour aimed 10 nav points ahead
        // of the car's lap position. In any mode, the fifth step resets the car and clears the
        // detour.
        if (RaceManager.instance.raceData.raceMode == RaceMode.QuickRace && findWayCounter == 1)
        {
            if (subNavPoint < 0)
                subNavPoint = carBaseLogic.GetLapBasedCurrentNavPoint() + 10;        
        }
        else if (findWayCounter == 5)
        {
            StartCoroutine(carBaseLogic.ResetCar());
            subNavPoint = -1;
            findWayCounter = 0;
        }

        // Advances when the next point is no farther than the current one, comparing squared
        // distances to avoid a square root. It does not advance while the stuck counter is
        // nonzero, so recovery shifts are not undone at once.
        int nextNavPoint = (currentNavPoint + 1) % totalNavPoints;
		
		float distToCurrent = (transform.position - aiBiasedPath[currentNavPoint % totalNavPoints]).sqrMagnitude;
		float distToNext = (transform.position - aiBiasedPath[nextNavPoint]).sqrMagnitude;
		
		debug_distToCurrentSqr = distToCurrent;
		debug_distToNextSqr = distToNext;
		
		if (distToNext <= distToCurrent && stuckCounter == 0)
		{
			currentNavPoint = nextNavPoint;
		}
    }
	
	/// <summary>
	/// The target is always one point past the current one, wrapping at the end: with 20 points,
	/// current 19 gives target 0.
	/// </summary>
	void UpdateTargetNavPoint(float currentSpeed)
	{
		targetNavPoint = currentNavPoint+1;
		if(targetNavPoint == currentNavPoint) targetNavPoint = currentNavPoint+1;
		if(targetNavPoint >= totalNavPoints)
		{
			targetNavPoint -= totalNavPoints;
		}
		
	}
	
	void UpdateScreenControlUI(float controlWheelAngle, float steeringTorque, float accel, bool fireNitro)
	{
		if (uiConnection_NitroDown > 0)
			uiConnection_NitroDown--;
		if (uiConnection_LeftDown > 0)
			uiConnection_LeftDown--;
		if (uiConnection_RightDown > 0)
			uiConnection_RightDown--;
		
		if (fireNitro)
			uiConnection_NitroDown = 40;
		

		float wheelAngle = controlWheelAngle;		
        for (int i = 9; i > 0; --i)
		{
			uiConnection_WheelAngle[i] = uiConnection_WheelAngle[i-1];			
			wheelAngle += uiConnection_WheelAngle[i];
		}
		
		uiConnection_WheelAngle[0] = controlWheelAngle;
		
		wheelAngle *= 0.1f;
	}
	
	void SetRubberBanding(float multiplier)
	{
	}

    #region --- Add for Respawn
    /// <summary>
    /// Saves the waypoint to come back to when this car respawns.
    /// </summary>
    public override void SetRespawnNavPoint()
    {
        respawnNavPoint = currentNavPoint;
    }

    /// <summary>
    /// In a quick race, respawning on the saved point steps one point ahead, so the car does not
    /// aim behind itself. Otherwise the saved point is restored only if the point two ahead of the
    /// current one lies more than 1.3 units away. Other modes always restore the saved point.
    /// </summary>
    public override void Respawned()
    {       
        if (RaceManager.instance.raceData.raceMode == RaceMode.QuickRace)
        {
            if (currentNavPoint == respawnNavPoint)
            {
                currentNavPoint = (currentNavPoint + 1) % totalNavPoints;
            }
            else if (Vector3.Distance(aiBiasedPath[(currentNavPoint + 2) % totalNavPoints], transform.position) > 1.3f)
            {
                currentNavPoint = respawnNavPoint;
            }
        }
        else
        {
            currentNavPoint = respawnNavPoint;
        }
    }
    #endregion
}
