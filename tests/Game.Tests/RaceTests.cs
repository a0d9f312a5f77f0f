using System.Linq;
using System.Reflection;
using tellalix.protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// A quick race from the lobby's button through the race loop: countdown, driving, HUD, pause, laps, finish and the
/// way back. The track is laid out as its scene would hold it. What the stand-in engine cannot carry is done as the
/// track would do it: TrackGround keeps the cars on the ground, and the tests send a car's lap counter the
/// track's lap triggers (GameHost.Cross). The cars are put back on their spawn point 6 s after GO (no ground ray hits), so each test
/// drives within that time.
/// </summary>
public class RaceTests
{
    [Fact]
    public void AQuickRaceFromTheLobbyBuildsTheGridCountsDownAndStarts()
    {
        LobbyWithATrack().OnStartQuickRace();
        UIRaceCountdownHandler countdown = null;
        Assert.True(GameHost.RunUntil(() => (countdown = Object.FindObjectOfType<UIRaceCountdownHandler>()) != null && countdown.displayRaceCountdown3GO.activeSelf));
        GameUIHandler hud = Object.FindObjectOfType<GameUIHandler>();
        Assert.Equal(1011, Sent<gc_ls_player_race_casual_start_req>().GetRequestInfo().GetPropTable((short)player_request_info_PropKey.REQUEST_PLAYER_CAR_KEY));
        Assert.Equal(5101, RaceManager.raceServerKey);
        Assert.Equal("Player", hud.m_lbPVPLocalPlayer.text);
        Assert.Equal("Rival", hud.m_lbPVPRivalPlayer.text);
        Assert.False(GameObject.Find("Loading").activeSelf);

        // Each car takes its tuning from its level's stats: the player's from the answer, the rival's from the car table.
        game_car_level_stat_info rivalStats;
        DataManager.instance.carTableDic[2011].GetLevelStatTableInfo().GetLevelStatTable(3, out rivalStats);
        RaceCarData[] grid = RaceManager.instance.raceData.raceCarData;
        Assert.Equal(9.55f, grid[0].speedP1, 3);
        Assert.Equal(rivalStats.GetPropTable(tellalix.prop.speed1) * 0.01f, grid[1].speedP1, 3);
        Assert.False(Car(0).ready);
        Assert.False(BaseGameLogic.pauseReady);

        Assert.True(GameHost.RunUntil(() => countdown.displayRaceCountdownGo.activeSelf, 200));
        Assert.True(Car(0).ready && Car(1).ready && BaseGameLogic.pauseReady);
        // Track 901 is an on-road track: the top speed keeps the table's, with no off-road cut.
        Assert.True(Car(0).carMaxSpeedP3 >= grid[0].speedP3, "top speed " + Car(0).carMaxSpeedP3 + " under the table's " + grid[0].speedP3);
        Vector3 start = Car(0).transform.position;
        GameHost.Frames(10);
        // The rival's handicap wears off over its first second, not in its first control step.
        Assert.True(Car(1).GetComponent<CarControllerAI>().speedModifier < 0);
        GameHost.Frames(20);
        Assert.True(Car(0).transform.position.x > start.x + 1);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ThePlayerSteersByWheelArrowAndSliderBrakesAndFiresNitroWhileTheRivalFollowsTheWaypoints()
    {
        GameUIHandler hud = StartQuickRace();
        CarControllerUserInput input = hud.GetComponent<CarControllerUserInput>();
        CarBaseLogic player = Car(0);
        CarControllerAI rival = Car(1).GetComponent<CarControllerAI>();
        int rivalStartNav = rival.currentNavPoint;
        Vector3 rivalStart = Car(1).transform.position;

        // Wheel (the saved setting): a finger in the lower-left corner steers, lifting it centres the wheel.
        Assert.Equal(GameSettings.ControlMode.WHEEL, GameSettings.instance.controlMode);
        float yaw = player.transform.eulerAngles.y;
        Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(GameSettings.instance.screenWidth * 0.1f, GameSettings.instance.screenHeight * 0.4f) });
        GameHost.Frames(5);
        Assert.NotEqual(0f, input.outputSteering);
        Assert.NotEqual(yaw, player.transform.eulerAngles.y, 1);
        Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Ended });
        GameHost.Frames(1);
        Input.SetTouches();
        Assert.Equal(0f, input.outputSteering);

        // Arrows, as the in-race options switch to them: each frame held turns further left.
        hud.OnControlNext();
        Assert.Equal(GameSettings.ControlMode.ARROW, GameSettings.instance.controlMode);
        input.LeftArrowPress();
        GameHost.Frames(1);
        float oneFrame = input.outputSteering;
        GameHost.Frames(1);
        Assert.True(oneFrame < 0 && input.outputSteering < oneFrame);
        input.LeftArrowRelease();
        Assert.Equal(0f, input.outputSteering);

        // Slider: right of centre steers right, as far left of centre as far left; letting go recentres it.
        GameSettings.instance.controlMode = GameSettings.ControlMode.SLIDER;
        hud.SetControlScheme();
        HudSlider slider = hud.GetComponentsInChildren<HudSlider>(true).Single();
        Assert.True(slider.gameObject.activeSelf);
        slider.value = 0.75f;
        float right = input.outputSteering;
        Assert.True(right > 0);
        slider.value = 0.25f;
        Assert.Equal(-right, input.outputSteering, 3);
        slider.onDragFinished();
        Assert.Equal(0f, input.outputSteering);
        Assert.Equal(0.5f, slider.value);

        // The brake slows the car; nitro fires and is spent while held.
        GameHost.Frames(40);
        float speed = player.carCurrentSpeed;
        input.OnBreakPress();
        GameHost.Frames(10);
        Assert.True(player.carCurrentSpeed < speed - 0.5f, "braking from " + speed + " left " + player.carCurrentSpeed);
        input.OnBreakRelease();
        float nitro = player.GetRemainingNitro();
        input.OnNitroPress();
        GameHost.Frames(10);
        Assert.True(player.NitroFired);
        Assert.True(player.GetRemainingNitro() < nitro);
        input.OnNitroRelease();

        Assert.True(rival.currentNavPoint > rivalStartNav, "the rival stayed at nav point " + rival.currentNavPoint);
        Assert.True(Vector3.Distance(Car(1).transform.position, rivalStart) > 5);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheHudShowsSpeedPositionLapNitroAndTimeAndTheMinimapFollowsTheCars()
    {
        GameUIHandler hud = StartQuickRace();
        GameHost.Frames(45);

        int shownKmh = int.Parse(hud.CurrentSpeed.GetComponent<UILabel>().text.Replace(" km/h", ""));
        Assert.Equal(Mathf.FloorToInt(Car(0).carCurrentSpeed * 100) / 12, shownKmh);
        Assert.True(shownKmh > 0);
        Assert.Equal((RaceManager.instance.raceData.startPosition[0] + 1).ToString(), hud.CurrentPos.text);
        Assert.Equal("/2", hud.TotalPos.text);
        Assert.Equal("1/3", hud.ui_object_LapCounter.GetComponent<UILabel>().text);
        Assert.Equal((int)(Car(0).GetRemainingNitro() * 100) + "%", hud.nitroPercent.text);
        Assert.Equal("00:01", hud.labelRaceTime.text.Substring(0, 5));

        // Each marker sits where its car is between the scene's corners (the map's x runs against the world's); the
        // markers move in Update, the cars after it.
        UIMiniMapHandler map = Object.FindObjectOfType<UIMiniMapHandler>();
        for (int i = 0; i < 2; i++)
        {
            Vector3 car = Car(i).transform.position;
            Assert.InRange(map.markerTrans[i].localPosition.x - (map.mapWidth / 2 - (car.x + 60) / 120 * map.mapWidth), -1f, 1f);
            Assert.InRange(map.markerTrans[i].localPosition.y - (-map.mapHeight / 2 + (car.z + 60) / 120 * map.mapHeight), -1f, 1f);
        }
        float marker = map.markerTrans[0].localPosition.x;
        GameHost.Frames(10);
        Assert.True(map.markerTrans[0].localPosition.x < marker);
    }

    [Fact]
    public void PauseStopsTheRaceOptionsApplyResumeGoesOnAndEndingReturnsToTheLobby()
    {
        GameUIHandler hud = StartQuickRace();
        GameHost.Frames(20);

        hud.OnPause();
        Assert.True(hud.goPause.activeSelf);
        Vector3 paused = Car(0).transform.position;
        string clock = hud.labelRaceTime.text;
        GameHost.Frames(20);
        Assert.Equal(paused, Car(0).transform.position);
        Assert.Equal(clock, hud.labelRaceTime.text);

        hud.OnOptionOpen(null);
        Assert.True(hud.goOption.activeSelf);
        Assert.False(hud.goPause.activeSelf);
        hud.toggleMPH.value = true;
        hud.OnOptionClose();
        Assert.True(GameSettings.instance.MPH);
        Assert.True(hud.goPause.activeSelf);

        hud.OnPauseClose();
        Assert.False(hud.goPause.activeSelf);
        GameHost.Frames(10);
        Assert.NotEqual(paused, Car(0).transform.position);
        Assert.EndsWith(" MPH", hud.CurrentSpeed.GetComponent<UILabel>().text);

        hud.OnPause();
        hud.OnRaceEnd();
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));
        Assert.Null(Object.FindObjectOfType<BaseGameLogic>());
        Assert.Null(Object.FindObjectOfType<CarBaseLogic>());
        Assert.False(GlobalEventController.isGamePaused);
        Assert.Null(Sent<gc_ls_player_race_casual_finish_req>());
    }

    [Fact]
    public void RetryFromThePauseMenuStartsTheQuickRaceAgainFromTheLobby()
    {
        GameUIHandler hud = StartQuickRace();
        hud.OnPause();
        hud.OnRaceRetry(hud.goPause.transform.Find("Retry/Sprite").gameObject);
        UIRaceCountdownHandler countdown = null;
        Assert.True(GameHost.RunUntil(() => (countdown = Object.FindObjectOfType<UIRaceCountdownHandler>()) != null && countdown.displayRaceCountdown3GO.activeSelf));
        lock (GameHost.Server.Requests)
        {
            var requests = GameHost.Server.Requests;
            Assert.Equal(2, requests.OfType<gc_ls_player_race_casual_start_req>().Count());
            Assert.True(requests.IndexOf(requests.OfType<gc_ls_player_event_polling_v2_req>().ElementAt(1)) < requests.IndexOf(requests.OfType<gc_ls_player_race_casual_start_req>().ElementAt(1)));
        }
        Assert.False(GameManager.isRaceRetry);
        Assert.True(GameHost.RunUntil(() => BaseGameLogic.pauseReady));
    }

    [Fact]
    public void TheFinishOrdersTheCarsSendsTheQuickRaceResultAndGoesBackToTheLobby()
    {
        GameUIHandler hud = StartQuickRace();
        GameHost.Frames(30);
        GameHost.Cross(1, 1, 0, 1, 0, 1, 0);
        GameHost.Frames(30);
        GameHost.Cross(0, 1, 0, 1, 0, 1, 0);

        RaceData race = RaceManager.instance.raceData;
        Assert.Equal(new[] { 1, 0 }, race.finishedPosition);
        Assert.Equal(3, race.racedLap._PlainValue);
        Assert.InRange(race.raceTime[0]._PlainValue, 2f, 2.2f);
        Assert.True(race.raceTime[1]._PlainValue < race.raceTime[0]._PlainValue);
        Assert.Equal("2", hud.CurrentPos.text);

        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_race_casual_finish_req>() != null));
        player_request_info sent = Sent<gc_ls_player_race_casual_finish_req>().GetRequestInfo();
        Assert.Equal(0, sent.GetPropTable(867));
        Assert.Equal((int)(race.raceTime[0]._PlainValue * 1000), sent.GetPropTable(361));
        Assert.Equal(5101, sent.GetPropTable(732));

        QuickRaceResultHandler result = null;
        Assert.True(GameHost.RunUntil(() => (result = Object.FindObjectsOfType<QuickRaceResultHandler>().FirstOrDefault(r => r.gameObject.activeInHierarchy)) != null));
        GameHost.Frames(2);
        result.OnOkButtonClicked();
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));
        Assert.Null(Object.FindObjectOfType<BaseGameLogic>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SpeedIsShownInKmhOrMphAsTheOptionSets()
    {
        GameUIHandler hud = StartQuickRace();
        UILabel label = hud.CurrentSpeed.GetComponent<UILabel>();

        GameSettings.instance.MPH = false;
        hud.SetSpeed(30f);
        Assert.Equal("250 km/h", label.text);
        hud.SetSpeed(0.119f);
        Assert.Equal("0 km/h", label.text);
        GameSettings.instance.MPH = true;
        hud.SetSpeed(30f);
        Assert.Equal("155 MPH", label.text);
    }

    [Fact]
    public void PositionsComeFromTheLapThenTheNavPointAndFinishedCarsLead()
    {
        GameUIHandler hud = StartQuickRace();
        RaceData race = RaceManager.instance.raceData;
        // On the grid, with no progress yet, the start position decides.
        Assert.Equal((race.startPosition[0] + 1).ToString(), hud.CurrentPos.text);

        GameHost.Cross(1, 3);
        GameHost.Cross(0, 2);
        Assert.Equal("2", hud.CurrentPos.text);
        GameHost.Cross(0, 5);
        Assert.Equal("1", hud.CurrentPos.text);
        Assert.Equal(1, Car(1).racePosition);
        // A new lap beats any nav point of the lap before.
        GameHost.Cross(1, 0);
        Assert.Equal("2", hud.CurrentPos.text);
        Assert.Equal(0, Car(1).racePosition);
        // A car that finished stays ahead of one that is further round but still racing.
        GameHost.Cross(1, 1, 0, 1, 0);
        GameHost.Cross(0, 0, 1, 0, 9);
        Assert.Equal("2", hud.CurrentPos.text);
        Assert.Equal(-1, race.finishedPosition[0]);
    }

    [Fact]
    public void NitroIsSpentWhileHeldRechargesToItsTankAndTheQuickRaceRivalNeverSpendsIt()
    {
        GameUIHandler hud = StartQuickRace();
        CarControllerUserInput input = hud.GetComponent<CarControllerUserInput>();
        CarBaseLogic player = Car(0);
        TrackGround ground = Object.FindObjectOfType<TrackGround>();
        float full = player.GetRemainingNitro();
        float rivalNitro = Car(1).GetRemainingNitro();
        Assert.Equal(player.nitroMaxVol, full);
        Assert.Equal((int)(full * 100) + "%", hud.nitroPercent.text);

        input.OnNitroPress();
        int steps = ground.fixedSteps;
        GameHost.Frames(15);
        steps = ground.fixedSteps - steps;
        Assert.Equal(full - steps * player.nitroConsumption, player.GetRemainingNitro(), 4);
        Assert.Equal((int)(player.GetRemainingNitro() * 100) + "%", hud.nitroPercent.text);

        input.OnNitroRelease();
        float spent = player.GetRemainingNitro();
        GameHost.Frames(5);
        Assert.True(player.GetRemainingNitro() > spent);
        GameHost.Frames(60);
        Assert.Equal(full, player.GetRemainingNitro());

        // Fired from the start, the rival's boost costs it nothing in a quick race.
        Assert.True(Car(1).NitroFired);
        Assert.Equal(rivalNitro, Car(1).GetRemainingNitro());
    }

    [Fact]
    public void TheLapCounterGrowsAndOnlyTheLapAfterTheLastFinishesTheRace()
    {
        GameUIHandler hud = StartQuickRace();
        BaseGameLogic logic = Object.FindObjectOfType<BaseGameLogic>();
        UILabel laps = hud.ui_object_LapCounter.GetComponent<UILabel>();

        GameHost.Cross(0, 7);
        Assert.Equal("1/3", laps.text);
        GameHost.Cross(0, 0);
        Assert.Equal("2/3", laps.text);
        Assert.False(logic.IsFinalLap(0));
        GameHost.Cross(0, 1, 0);
        Assert.Equal("3/3", laps.text);
        Assert.True(logic.IsFinalLap(0));
        Assert.False(logic.raceFinished);

        GameHost.Cross(0, 1, 0);
        Assert.True(logic.raceFinished);
        Assert.Equal(3, RaceManager.instance.raceData.racedLap._PlainValue);
        Assert.Equal(0, RaceManager.instance.raceData.finishedPosition[0]);
        // Progress after the finish changes nothing.
        GameHost.Cross(0, 1, 0);
        Assert.Equal("3/3", laps.text);
    }

    /// <summary>Boots, lays out the track and presses the lobby's quick-race button; returns the HUD at GO.</summary>
    static GameUIHandler StartQuickRace()
    {
        LobbyWithATrack().OnStartQuickRace();
        Assert.True(GameHost.RunUntil(() => Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        return Object.FindObjectOfType<GameUIHandler>();
    }

    /// <summary>Boots to the lobby (its first polling answered) with the track laid out; returns the quick-race panel.</summary>
    static UIMainQuickRace LobbyWithATrack()
    {
        GameHost.Boot();
        GameHost.LayOutTrack();
        UIMainQuickRace quick = LoadMenuManager.instance.currentMenu.GetComponent<UIMain>().m_goQuickStart.GetComponent<UIMainQuickRace>();
        GameHost.Frames(30);
        return quick;
    }

    static CarBaseLogic Car(int i)
    {
        return GameObject.Find("Car" + i).GetComponent<CarBaseLogic>();
    }

    static T Sent<T>() where T : class
    {
        lock (GameHost.Server.Requests)
            return GameHost.Server.Requests.OfType<T>().LastOrDefault();
    }
}
