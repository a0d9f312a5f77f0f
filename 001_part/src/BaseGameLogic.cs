using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using VPCryptDataType;

/// <summary>
/// The race loop, on the race scene's "GameLogic" object. It spawns the cars of RaceManager.raceData,
/// brings up the HUD, runs the countdown and starts the race, then follows every car's progress (the
/// nav point and lap that each car's lap counter reports through CarBaseLogic.SetCarRaceProgress),
/// keeps the positions, counts the laps and ends the race when the player finishes. While the player
/// drives, its car is recorded each physics step as a ghost run (convertByteArray); a ghost run from the
/// race data is replayed on the ghost car and, in a quick race, driven by the rival's AI.
/// </summary>
public class BaseGameLogic : MonoBehaviour
{
	/// <summary>
	/// One recorded physics step of a car.
	/// </summary>
	public class State
	{
		public bool grounded;
		public Quaternion rot;
		public Vector3 pos;
		public bool nitro;
		public float speed;
	}

	/// <summary>
	/// Set once the race has started; the pause menu opens only then.
	/// </summary>
	public static bool pauseReady = false;
	/// <summary>
	/// The camera's yaw against the track, which the top view wheel steering takes out.
	/// </summary>
	public static float directionOfCamera = 0.0f;

	/// <summary>
	/// The seconds from the countdown's start to GO (the countdown shows a blank second, then 3, 2, 1).
	/// </summary>
	const float countdownTime = 4.0f;

	[HideInInspector]
	public Vector3 orgMainCameraLocalEulerAngle;
	[HideInInspector]
	public VPFloat raceStartTime = new VPFloat(0.0f);
	[HideInInspector]
	public bool raceFinished = false;
	[HideInInspector]
	public bool postRaceCountdownFinished = false;
	[HideInInspector]
	public TerrainType baseTerrainType = TerrainType.Asphalt;
	/// <summary>
	/// The ghost run of the race data: replayed on the ghost car, driven by the quick-race rival.
	/// </summary>
	[HideInInspector]
	public List<State> ghostState = new List<State>();

	RaceData raceData;
	GameUIHandler gameUIHandler;
	CarControllerUserInput userInput;
	Spawner spawner;
	/// <summary>
	/// The countdown's sound.
	/// </summary>
	public AudioSource startSound;

	int totalCars;
	CarBaseLogic[] cars = new CarBaseLogic[0];
	CarLapCounterHandler[] lapCounters = new CarLapCounterHandler[0];
	int[] carNav;
	int[] carLap;
	int finishedCount;
	int playerRacePosition = -1;

	List<State> recordState = new List<State>();
	int ghostReplayIndex;
	bool raceStarted;
	bool crewSkip;
	bool stopFixedUpdate;
	bool startSoundPaused;

	void Awake()
	{
		pauseReady = false;
		raceData = RaceManager.instance.raceData;

		Transform mainCamera = GameObject.Find("Main Camera").transform;
		orgMainCameraLocalEulerAngle = mainCamera.localEulerAngles;
		directionOfCamera = orgMainCameraLocalEulerAngle.y;

		baseTerrainType = GetTrackTerrainType();
		ghostState = ReadGhost(raceData.ghostPlayTable);

		if (startSound == null)
			startSound = gameObject.AddComponent<AudioSource>();

		// The track's objects: its waypoints and the start grid.
		GameObject.Find("AIManager").GetComponent<AIManager>();
		spawner = GameObject.Find("Track/Spawner").GetComponent<Spawner>();

		gameUIHandler = GameObject.Find("Hud/HUD_UI").GetComponent<GameUIHandler>();
		userInput = gameUIHandler.GetComponent<CarControllerUserInput>();
	}

	IEnumerator Start()
	{
		gameUIHandler.InitialiseUI();
		gameUIHandler.SetControlScheme();
		gameUIHandler.SetFlip(GameSettings.instance.flip);
		gameUIHandler.InitialiseLapCounter(raceData.numOfLap._PlainValue);
		gameUIHandler.InitialiseMiniMap(raceData.trackNo);

		yield return StartCoroutine(spawner.SpawnCars());
		yield return StartCoroutine(spawner.AtlasGameObjectTextures());

		totalCars = raceData.numOfPlayer;
		if (raceData.ghostCarNo > 0)
			totalCars--;
		cars = new CarBaseLogic[totalCars];
		lapCounters = new CarLapCounterHandler[totalCars];
		carNav = new int[totalCars];
		carLap = new int[totalCars];
		for (int i = 0; i < totalCars; i++) {
			cars[i] = raceData.raceCarData[i].carGO.GetComponent<CarBaseLogic>();
			lapCounters[i] = cars[i].transform.Find("LogicCollider").GetComponent<CarLapCounterHandler>();
			carLap[i] = 1;
			cars[i].initialiseCarData();
			gameUIHandler.LinkCarToMiniMap(i, cars[i].transform, i == 0);
		}
		if (raceData.ghostCarGo != null)
			gameUIHandler.LinkCarToMiniMap(totalCars, raceData.ghostCarGo.transform, false);

		gameUIHandler.SetPlayerCount(1, totalCars);
		UpdatePositions();
		gameUIHandler.SetNitro(cars[0].GetRemainingNitro());

		// The remain-time label carries the rank warning of the stage modes; the others do not show it.
		if (raceData.raceMode != RaceMode.Normal && raceData.raceMode != RaceMode.Boss && raceData.raceMode != RaceMode.Elimination) {
			gameUIHandler.HideRemainTime();
		}

		// The player sees the track (and, in a quick race, the rival) before the countdown.
		if (raceData.raceMode == RaceMode.QuickRace && raceData.numOfPlayer > 1)
			yield return StartCoroutine(gameUIHandler.ShowPVPInfo());
		else
			TransitionManager.instance.HideLoadingScreen();

		if (raceData.teamSkillLv > 0) {
			yield return gameUIHandler.StartCoroutine(gameUIHandler.PrepareManager());
			gameUIHandler.ActiveTeamSkill(true);
			float shown = Time.time;
			while (!crewSkip && Time.time - shown < 1.5f)
				yield return null;
		}

		// The wheel follows the camera from here (the player's input's own message, so Invoke).
		userInput.Invoke("SetCameraMove", 0.0f);

		// The first stage of the tutorial starts its countdown when the tutorial is closed.
		if (DataManager.instance.tutorial != (int)DataManager.TutorialProgress.Complete && GameManager.isPlayMission)
			gameUIHandler.OpenTutorial1();
		else
			StartRaceCountDown();
	}

	/// <summary>
	/// Shows the countdown and starts the race at GO. In a Bluetooth race the others hear that this side is ready, the
	/// countdown waits until every other side is, and the start time goes to them with this car's view id.
	/// </summary>
	public void StartRaceCountDown()
	{
		StartCoroutine(RaceCountDown());
	}

	IEnumerator RaceCountDown()
	{
		if (GameManager.isPlayBlueToothRace) {
			NetworkGameManager.instance._networkView.RPC("OnCountDownStart", RPCMode.Others);
			while (!NetworkGameManager.instance.readyToCount)
				yield return null;
		}
		gameUIHandler.StartRaceCountdown();
		ChangeStartSoundVolume();
		startSound.Play();

		yield return new WaitForSeconds(countdownTime);

		raceStartTime._Value = Time.time;
		if (GameManager.isPlayBlueToothRace)
			NetworkGameManager.instance._networkView.RPC("SetRaceStartTime", RPCMode.Others, NetworkGameManager.instance.myCarNVID, raceStartTime._PlainValue);
		raceStarted = true;
		pauseReady = true;

		for (int i = 0; i < totalCars; i++) {
			cars[i].gameObject.SendMessage("SetReady");
			CarControllerAI ai = cars[i].carControllerLogic as CarControllerAI;
			if (ai != null && i > 0)
				ai.FireStartAiNitro(cars[i].GetRemainingNitro() * 0.3f);
		}
		userInput.Invoke("SetReady", 0.0f);
	}

	void Update()
	{
		if (!raceStarted || raceFinished)
			return;

		UpdatePositions();
	}

	void FixedUpdate()
	{
		if (!raceStarted || stopFixedUpdate)
			return;

		if (!raceFinished) {
			CarBaseLogic car = cars[0];
			State state = new State();
			state.grounded = car.carGrounded;
			state.rot = car.transform.rotation;
			state.pos = car.transform.position;
			state.nitro = car.NitroFired;
			state.speed = car.carCurrentSpeed;
			recordState.Add(state);
		}

		// The ghost car replays its run, one recorded step per physics step.
		if (raceData.ghostCarGo != null && ghostReplayIndex < ghostState.Count) {
			State ghost = ghostState[ghostReplayIndex++];
			raceData.ghostCarGo.transform.position = ghost.pos;
			raceData.ghostCarGo.transform.rotation = ghost.rot;
		}
	}

	/// <summary>
	/// A car's lap counter passed a checkpoint: nav point nav on lap lap (1 = the first lap). The car is the one
	/// whose lap counter now stands there while the race still has it elsewhere.
	/// </summary>
	public void SetCarRaceProgress(int nav, int lap)
	{
		for (int carId = 0; carId < lapCounters.Length; carId++) {
			if (lapCounters[carId].IsAt(nav, lap) && (carNav[carId] != nav || carLap[carId] != lap)) {
				SetCarRaceProgress(carId, nav, lap);
				return;
			}
		}
	}

	/// <summary>
	/// A lap above the race's laps means the car crossed the finish line.
	/// </summary>
	void SetCarRaceProgress(int carId, int nav, int lap)
	{
		if (carId < 0 || carId >= totalCars || !raceStarted || raceData.finishedPosition[carId] > -1)
			return;

		int oldLap = carLap[carId];
		carNav[carId] = nav;
		carLap[carId] = lap;

		if (lap > raceData.numOfLap._PlainValue) {
			FinishCar(carId);
		}
		else if (lap > oldLap) {
			if (carId == 0) {
				gameUIHandler.LapComplete(lap);
			}
			else if (lap == raceData.numOfLap._PlainValue) {
				CarControllerAI ai = cars[carId].carControllerLogic as CarControllerAI;
				if (ai != null)
					ai.ConsumeAllNitro();
			}
		}

		if (!raceFinished)
			UpdatePositions();
	}

	/// <summary>
	/// True while the car is on the race's last lap.
	/// </summary>
	public bool IsFinalLap(int carId)
	{
		if (carId < 0 || carId >= totalCars)
			return false;
		return carLap[carId] == raceData.numOfLap._PlainValue;
	}

	/// <summary>
	/// A quick-race rival a lap ahead of the player wins at once; the player's race ends.
	/// </summary>
	public void QuickRaceEarlyFinished(int carId)
	{
		if (raceFinished || carId <= 0 || carId >= totalCars)
			return;
		FinishCar(carId);
		FinishPlayer();
	}

	/// <summary>
	/// A mini pickup was collected: it adds to the player's nitro.
	/// </summary>
	public void PickupMiniCollect()
	{
		if (raceFinished || totalCars == 0)
			return;
		cars[0].ChargeNitro();
	}

	public bool isRain()
	{
		return raceData.weather != (int)tellalix.protocol.current_weather_type.WEATHER_TYPE_SUNNY;
	}

	/// <summary>
	/// The game is paused: a countdown sound that plays stops until ChangeStartSoundVolume.
	/// </summary>
	public void pauseStartSound()
	{
		if (startSound.isPlaying) {
			startSound.Pause();
			startSoundPaused = true;
		}
	}

	/// <summary>
	/// The countdown sound takes the sound volume setting, and plays on if the pause stopped it.
	/// </summary>
	public void ChangeStartSoundVolume()
	{
		startSound.volume = GameSettings.instance.GetSoundPlayVol();
		if (startSoundPaused) {
			startSoundPaused = false;
			startSound.Play();
		}
	}

	/// <summary>
	/// The result is being sent: the cars and the ghost stop.
	/// </summary>
	public void StopFixedUpdate()
	{
		stopFixedUpdate = true;
		for (int i = 0; i < totalCars; i++)
			if (cars[i] != null)
				cars[i].StopFixedUpdate();
	}

	/// <summary>
	/// The team skill banner was tapped: the race goes on without waiting for it.
	/// </summary>
	public void OnCrewSkip()
	{
		crewSkip = true;
	}

	/// <summary>
	/// The Bluetooth rival finished: the player's race ends too.
	/// </summary>
	public void StopMyCar()
	{
		FinishPlayer();
	}

	/// <summary>
	/// The player's recorded run: a 4-byte little-endian length, then the BZip2 data of the states.
	/// </summary>
	public byte[] convertByteArray()
	{
		MemoryStream raw = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(raw);
		writer.Write(recordState.Count);
		foreach (State s in recordState) {
			writer.Write(s.grounded);
			writer.Write(s.rot.x); writer.Write(s.rot.y); writer.Write(s.rot.z); writer.Write(s.rot.w);
			writer.Write(s.pos.x); writer.Write(s.pos.y); writer.Write(s.pos.z);
			writer.Write(s.nitro);
			writer.Write(s.speed);
		}
		writer.Flush();
		byte[] data = raw.ToArray();

		MemoryStream output = new MemoryStream();
		output.Write(BitConverter.GetBytes(data.Length), 0, 4);
		using (BZip2OutputStream bzip = new BZip2OutputStream(output)) {
			bzip.IsStreamOwner = false;
			bzip.Write(data, 0, data.Length);
		}
		return output.ToArray();
	}

	/// <summary>
	/// The states of a ghost run (the table's ghost info, already decompressed); none when it has none.
	/// </summary>
	static List<State> ReadGhost(tellalix.protocol.player_ghost_play_table_info table)
	{
		List<State> states = new List<State>();
		byte[] data = table != null ? table.GetGhostInfo() : null;
		if (data == null || data.Length < 4)
			return states;
		BinaryReader reader = new BinaryReader(new MemoryStream(data));
		try {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				State s = new State();
				s.grounded = reader.ReadBoolean();
				s.rot = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
				s.pos = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
				s.nitro = reader.ReadBoolean();
				s.speed = reader.ReadSingle();
				states.Add(s);
			}
		}
		catch (EndOfStreamException) {
			Debug.LogWarning("ghost run cut short at " + states.Count + " states");
		}
		return states;
	}

	TerrainType GetTrackTerrainType()
	{
		tellalix.protocol.game_track_info track;
		if (DataManager.instance.trackTableDic.TryGetValue((short)raceData.trackNo, out track)
			&& track.GetPropTable(tellalix.prop.road) != (int)tellalix.protocol.friction_road_value_info.RAODINFO_ONROAD)
			return TerrainType.Sand;
		return TerrainType.Asphalt;
	}

	/// <summary>
	/// Finished cars by finishing place, then the others by lap and nav point.
	/// </summary>
	int[] RankCars()
	{
		int[] order = new int[totalCars];
		for (int i = 0; i < totalCars; i++)
			order[i] = i;
		Array.Sort(order, (a, b) => {
			int fa = raceData.finishedPosition[a], fb = raceData.finishedPosition[b];
			if (fa > -1 || fb > -1) {
				if (fa > -1 && fb > -1) return fa.CompareTo(fb);
				return fa > -1 ? -1 : 1;
			}
			if (carLap[a] != carLap[b]) return carLap[b].CompareTo(carLap[a]);
			if (carNav[a] != carNav[b]) return carNav[b].CompareTo(carNav[a]);
			return raceData.startPosition[a].CompareTo(raceData.startPosition[b]);
		});
		int[] carToRank = new int[raceData.numOfPlayer];
		for (int rank = 0; rank < totalCars; rank++)
			carToRank[order[rank]] = rank;
		for (int i = totalCars; i < raceData.numOfPlayer; i++)
			carToRank[i] = i;
		return carToRank;
	}

	void UpdatePositions()
	{
		if (totalCars == 0)
			return;
		int[] carToRank = RankCars();
		for (int i = 0; i < totalCars; i++)
			cars[i].racePosition = carToRank[i];
		if (carToRank[0] != playerRacePosition) {
			playerRacePosition = carToRank[0];
			gameUIHandler.UpdateRacePosition(playerRacePosition);
		}
	}

	void FinishCar(int carId)
	{
		if (raceData.finishedPosition[carId] > -1)
			return;
		raceData.finishedPosition[carId] = finishedCount++;
		raceData.raceTime[carId]._Value = Time.time - raceStartTime._PlainValue;
		if (carId == 0)
			FinishPlayer();
	}

	/// <summary>
	/// The player's race is over (finish line, a rival's early win, or the Bluetooth rival's finish): the time, the laps
	/// and the order go to the race data and the HUD shows the finish.
	/// </summary>
	void FinishPlayer()
	{
		if (raceFinished)
			return;
		if (raceData.finishedPosition[0] < 0)
			raceData.finishedPosition[0] = finishedCount++;
		if (raceData.raceTime[0]._PlainValue <= 0.0f)
			raceData.raceTime[0]._Value = Time.time - raceStartTime._PlainValue;
		raceData.racedLap._Value = Mathf.Min(carLap[0] - 1, raceData.numOfLap._PlainValue);

		int[] carToRank = RankCars();
		playerRacePosition = carToRank[0];
		gameUIHandler.UpdateRacePosition(playerRacePosition);

		raceFinished = true;
		pauseReady = false;
		cars[0].RaceFinish();
		gameUIHandler.RaceFinished(carToRank);
	}
}
