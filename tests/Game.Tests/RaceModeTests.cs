using System;
using System.Linq;
using tellalix.protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The race modes from the lobby or the garage to their result screens. The race loop cannot yet bring a car over
/// the line under the stand-in engine, so each race is finished through the calls BaseGameLogic makes at the line
/// (the player's place to GameUIHandler.UpdateRacePosition, then GameUIHandler.RaceFinished).
/// </summary>
public class RaceModeTests
{
    [Fact]
    public void QuickRaceFromTheLobbyEndsOnTheWinScreenWithTheServersStreak()
    {
        GameHost.Boot();
        UIMainQuickRace quick = LoadMenuManager.instance.currentMenu.GetComponent<UIMain>().m_goQuickStart.GetComponent<UIMainQuickRace>();
        GameHost.Frames(2);

        quick.OnStartQuickRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameUIHandler>() != null));
        Assert.Equal(RaceMode.QuickRace, RaceManager.instance.raceData.raceMode);
        Assert.Equal("Rival", RaceManager.instance.raceData.raceCarData[1].userName);

        QuickRaceResultHandler result = FinishAndWaitFor<QuickRaceResultHandler>(0);
        Assert.Equal(1, Sent<gc_ls_player_race_casual_finish_req>().GetRequestInfo().GetPropTable(867));
        Assert.True(result.m_goHeaderSuccess.activeSelf);
        Assert.False(result.m_goHeaderFail.activeSelf);
        Assert.Equal("Rival", result.m_lbRivalName.text);
        Assert.Equal(1, QuickRaceManager.instance.WinCount);
    }

    [Fact]
    public void QuickRaceRewardCycleGivesEachThirdOfNineWinsItsReward()
    {
        GameHost.Boot();
        QuickRaceManager quick = QuickRaceManager.instance;
        quick.RewardType_3 = 314; quick.RewardType_6 = 730; quick.RewardType_9 = 315;
        quick.RewardCnt_3 = 1; quick.RewardCnt_6 = 2; quick.RewardCnt_9 = 3;
        int cnt;

        quick.WinCount = 0;
        Assert.Equal(314, quick.GetCurrentRewardType());
        Assert.Equal(0, quick.GetLastRewardType(out cnt));
        Assert.False(quick.IsNeedRewardEffect());
        quick.WinCount = 3;
        Assert.Equal(730, quick.GetCurrentRewardType());
        Assert.Equal(314, quick.GetLastRewardType(out cnt));
        Assert.Equal(1, cnt);
        Assert.True(quick.IsNeedRewardEffect());
        quick.WinCount = 7;
        Assert.Equal(315, quick.GetLastRewardType(out cnt));
        Assert.Equal(3, cnt);
        Assert.False(quick.IsNeedRewardEffect());
        quick.WinCount = 9;
        Assert.Equal(314, quick.GetCurrentRewardType());
        Assert.True(quick.IsNeedRewardEffect());
    }

    [Fact]
    public void MissionFromTheGarageShowsTheRankListThenTheResult()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_MISSION);
        StageManager.instance.raceNo = 1;
        StageManager.instance.stageNo = 1;

        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameUIHandler>() != null));
        Assert.Equal(1, Sent<gc_ls_player_stage_race_start_req>().GetRequestInfo().GetPropTable(307));
        Assert.Equal(3, RaceManager.instance.raceData.numOfPlayer);

        GameUIHandler hud = Finish(0);
        Assert.True(GameHost.RunUntil(() => hud.goMissionRank.activeSelf));
        hud.OnMissionRankNextButtonClicked();
        MissionResultHandler result = WaitFor<MissionResultHandler>();
        Assert.Equal(1, Sent<gc_ls_player_stage_race_finish_v2_req>().GetRequestInfo().GetPropTable(363));
        Assert.Equal("RUI_MISSION_SUCCESS", result.GetComponentsInChildren<UILabel>().First(l => l.name == "labelResult").text);
    }

    static GarageUIManager OpenRaceGarage(GameManager.RaceMode mode)
    {
        GameHost.Boot();
        GameManager.raceMode = mode;
        GameManager.isGarageMode = false;
        StageManager.instance.raceNo = 1;
        StageManager.instance.stageNo = 1;
        UIMain main = LoadMenuManager.instance.currentMenu.GetComponent<UIMain>();
        main.StartCoroutine(LoadMenuManager.instance.LoadUI("UIDualGarage", "DualGarage", main.gameObject, null));
        GarageUIManager garage = null;
        Assert.True(GameHost.RunUntil(() => (garage = UnityEngine.Object.FindObjectOfType<GarageUIManager>()) != null));
        GameHost.Frames(60);
        return garage;
    }

    /// <summary>What BaseGameLogic does when the player crosses the line in the given place (0 = first).</summary>
    static GameUIHandler Finish(int place)
    {
        GameUIHandler hud = UnityEngine.Object.FindObjectOfType<GameUIHandler>();
        GameHost.Frames(30);
        RaceData race = RaceManager.instance.raceData;
        int[] carToRank = Enumerable.Range(0, race.numOfPlayer).Select(i => i == 0 ? place : i <= place ? i - 1 : i).ToArray();
        race.finishedPosition[0] = place;
        race.raceTime[0]._Value = 80f;
        race.racedLap._Value = race.numOfLap._PlainValue;
        hud.UpdateRacePosition(place);
        hud.RaceFinished(carToRank);
        return hud;
    }

    static T FinishAndWaitFor<T>(int place) where T : MonoBehaviour
    {
        Finish(place);
        return WaitFor<T>();
    }

    /// <summary>The result screen the answer filled: the copy added under the result panel.</summary>
    static T WaitFor<T>() where T : MonoBehaviour
    {
        T screen = null;
        Assert.True(GameHost.RunUntil(() => (screen = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(s => s.transform.parent != null && s.gameObject.activeInHierarchy)) != null));
        GameHost.Frames(2);
        return screen;
    }

    static T Sent<T>()
    {
        lock (GameHost.Server.Requests)
            return GameHost.Server.Requests.OfType<T>().Last();
    }
}
