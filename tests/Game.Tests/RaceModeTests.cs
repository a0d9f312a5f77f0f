/*
 * Runs each race mode end to end on a booted game host and checks what the player sees and what
 * the stub server receives. A test opens the race garage through OpenRaceGarage or GarageFromLobby
 * and presses start. It then either calls the HUD's finish methods directly (Finish) or waits for
 * GO and crosses the lap triggers (Drive), and waits for the mode's result screen with WaitFor.
 * Sent and Count read the requests the stub server has recorded, under a lock on
 * GameHost.Server.Requests. Entries in GameHost.Server.Results set the answer code for a named
 * reply, so refusals and retries can be played. The game's singletons and GameManager statics
 * carry the mode and selections, so each test starts with GameHost.Boot, either directly or
 * through OpenRaceGarage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tellalix.protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The race modes from the lobby or the garage to their result screens. The garage is opened as the missing mode
/// screens would open it (GameManager's mode and the managers' selections set), its start pressed, the track laid
/// out as in RaceTests, and the player driven over the line by lap triggers (GameHost.Cross), or,
/// in the first tests, by the calls BaseGameLogic makes at the line.
/// </summary>
public class RaceModeTests
{
    [Fact]
    public void QuickRaceFromTheLobbyEndsOnTheWinScreenWithTheServersStreak()
    {
        GameHost.Boot();
        UIMainQuickRace quick = LoadMenuManager.instance.currentMenu.GetComponent<UIMain>().m_goQuickStart.GetComponent<UIMainQuickRace>();
        // Two frames pass after the lobby is built, so the quick race panel has updated before its
        // start button is pressed.
        GameHost.Frames(2);

        quick.OnStartQuickRace();
        // The race scene counts as loaded once a GameUIHandler exists.
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameUIHandler>() != null));
        Assert.Equal(RaceMode.QuickRace, RaceManager.instance.raceData.raceMode);
        // Slot 0 of raceCarData is the player and slot 1 the rival, so the rival's name must
        // already be in place before the finish.
        Assert.Equal("Rival", RaceManager.instance.raceData.raceCarData[1].userName);

        // Place 0 means first, so the player wins; Finish makes the calls BaseGameLogic makes at
        // the line instead of driving laps.
        QuickRaceResultHandler result = FinishAndWaitFor<QuickRaceResultHandler>(0);
        // Sent returns the latest request of its type, so this checks the finish this race
        // produced.
        Assert.Equal(1, Sent<gc_ls_player_race_casual_finish_req>().GetRequestInfo().GetPropTable(867));
        Assert.True(result.m_goHeaderSuccess.activeSelf);
        Assert.False(result.m_goHeaderFail.activeSelf);
        Assert.Equal("Rival", result.m_lbRivalName.text);
        // The streak of 1 comes back in the finish answer and is kept by QuickRaceManager.
        Assert.Equal(1, QuickRaceManager.instance.WinCount);
    }

    [Fact]
    public void QuickRaceRewardCycleGivesEachThirdOfNineWinsItsReward()
    {
        GameHost.Boot();
        QuickRaceManager quick = QuickRaceManager.instance;
        // Rewards fall on the third, sixth and ninth win of a nine-win cycle, and the counts 1, 2
        // and 3 are kept apart from the types so each can be checked through GetLastRewardType.
        quick.RewardType_3 = 314; quick.RewardType_6 = 730; quick.RewardType_9 = 315;
        quick.RewardCnt_3 = 1; quick.RewardCnt_6 = 2; quick.RewardCnt_9 = 3;
        // The out count is reused by every GetLastRewardType call and only read after the calls
        // that check it.
        int cnt;

        // With no wins the next reward is the three-win one, there is no last reward (type 0), and
        // no reward effect is played.
        quick.WinCount = 0;
        Assert.Equal(314, quick.GetCurrentRewardType());
        Assert.Equal(0, quick.GetLastRewardType(out cnt));
        Assert.False(quick.IsNeedRewardEffect());
        // At 3 wins the three-win reward has just been earned: it becomes the last reward with
        // count 1, the six-win reward becomes current, and the effect is due.
        quick.WinCount = 3;
        Assert.Equal(730, quick.GetCurrentRewardType());
        Assert.Equal(314, quick.GetLastRewardType(out cnt));
        Assert.Equal(1, cnt);
        Assert.True(quick.IsNeedRewardEffect());
        // At 7 wins no third has just been reached, so no effect is due.
        quick.WinCount = 7;
        Assert.Equal(315, quick.GetLastRewardType(out cnt));
        Assert.Equal(3, cnt);
        Assert.False(quick.IsNeedRewardEffect());
        // At 9 wins the current reward wraps back to the first of the cycle (314) and the effect
        // is due again.
        quick.WinCount = 9;
        Assert.Equal(314, quick.GetCurrentRewardType());
        Assert.True(quick.IsNeedRewardEffect());
    }

    [Fact]
    public void MissionFromTheGarageShowsTheRankListThenTheResultAndASpecialMissionAfterItItsOwn()
    {
        // Mission mode with no extra selection; GarageFromLobby sets race and stage 1 before the
        // garage opens.
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_MISSION);
        StageManager.instance.raceNo = 1;
        StageManager.instance.stageNo = 1;

        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameUIHandler>() != null));
        // The stage start request must carry the race chosen above.
        Assert.Equal(1, Sent<gc_ls_player_stage_race_start_req>().GetRequestInfo().GetPropTable(307));
        // A mission race has the player and two other cars.
        Assert.Equal(3, RaceManager.instance.raceData.numOfPlayer);

        GameUIHandler hud = Finish(0);
        // A mission first shows its rank list on the HUD; the result screen only comes after its
        // Next button.
        Assert.True(GameHost.RunUntil(() => hud.goMissionRank.activeSelf));
        hud.OnMissionRankNextButtonClicked();
        MissionResultHandler result = WaitFor<MissionResultHandler>();
        // The stage finish is sent when Next is pressed on the rank list, so it is checked only
        // once the result screen is up.
        Assert.Equal(1, Sent<gc_ls_player_stage_race_finish_v2_req>().GetRequestInfo().GetPropTable(363));
        Assert.Equal("RUI_MISSION_SUCCESS", result.GetComponentsInChildren<UILabel>().First(l => l.name == "labelResult").text);

        // The next race of the run is a special mission: its own finish and result.
        result.OnOKButtonClicked();
        // OK on the result leads back to the lobby, and the next garage can only open once UIMain
        // is the current menu again.
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));
        // The special mission number has to be chosen before the garage opens, as the mode screen
        // would.
        StageManager.instance.selectedSpecialMissionNo = 1;
        // No new Boot here: the second garage opens from the lobby the first race returned to, so
        // state left by the mission run carries over.
        GarageFromLobby(GameManager.RaceMode.RACE_SPECIAL_MISSION).StartRace();
        Drive(10);
        // The new race scene has its own HUD, so the one from the first race is not reused.
        hud = UnityEngine.Object.FindObjectOfType<GameUIHandler>();
        Assert.True(GameHost.RunUntil(() => hud.goMissionRank.activeSelf));
        hud.OnMissionRankNextButtonClicked();
        result = WaitFor<MissionResultHandler>();
        // Still exactly one stage finish: the special mission must not send the stage finish of
        // the mission before it.
        Assert.Single(GameHost.Server.Requests.OfType<gc_ls_player_stage_race_finish_v2_req>());
        Assert.Equal("RUI_MISSION_SUCCESS", result.GetComponentsInChildren<UILabel>().First(l => l.name == "labelResult").text);
    }

    [Fact]
    public void AMissionEndedFromThePauseMenuLeavesTheNextQuickRaceItsOwnResult()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_MISSION).StartRace();
        // pauseReady is waited for because the pause menu only works once the race has begun.
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        GameUIHandler hud = UnityEngine.Object.FindObjectOfType<GameUIHandler>();
        hud.OnPause();
        // Ending from the pause menu leaves the mission without a finish request.
        hud.OnRaceEnd();
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));
        // Thirty frames let the lobby settle before the quick race panel is used.
        GameHost.Frames(30);

        LoadMenuManager.instance.currentMenu.GetComponent<UIMain>().m_goQuickStart.GetComponent<UIMainQuickRace>().OnStartQuickRace();
        Drive(10);
        WaitFor<QuickRaceResultHandler>();
        Assert.NotNull(Sent<gc_ls_player_race_casual_finish_req>());
        // No stage finish is sent at all, neither by the abandoned mission nor by the quick race
        // that follows it.
        Assert.Null(Sent<gc_ls_player_stage_race_finish_v2_req>());
    }

    [Fact]
    public void PracticeKeepsTheBestTimeThroughRankDataAndOffersRetryOnlyWhenNotBeaten()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_PRACTICE).StartRace();
        // Thirty frames of driving make the first, faster run; a first run always sets the record.
        PracticeResultHandler first = DriveToTheLine<PracticeResultHandler>(30);
        // Best reads the time kept in RankData under the key of the current track, weather and
        // direction.
        int best = Best(PracticeManager.instance.GetTrackKeyString());
        // The record is kept in milliseconds and truncated, for example a race time of 81.2345
        // seconds is kept as 81234.
        Assert.Equal((int)(RaceManager.instance.raceData.raceTime[0]._PlainValue * 1000), best);
        Assert.True(first.m_goHeaderSuccess.activeSelf);
        // A new record hides Retry.
        Assert.False(first.m_spRetryButton.gameObject.activeSelf);
        first.OnOkButtonClicked();
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));

        // A slower run against the kept ghost: not beaten, the record stays and Retry is offered.
        GarageFromLobby(GameManager.RaceMode.RACE_PRACTICE).StartRace();
        // The second start first loads the kept ghost, seen once its record time equals the best
        // saved above.
        Assert.True(GameHost.RunUntil(() => RaceManager.instance.raceData.ghostPlayTable.GetPropTable(PlayerGhostPlayInfoProp.RECORD_TIME) == best));
        Assert.Equal(RaceManager.instance.raceData.carNo, RaceManager.instance.raceData.ghostCarNo);
        // Practice races two cars: the player and the ghost.
        Assert.Equal(2, RaceManager.instance.raceData.raceCarData.Length);
        // Ninety frames instead of thirty make this run slower than the record.
        PracticeResultHandler second = DriveToTheLine<PracticeResultHandler>(90);
        Assert.True(second.m_goHeaderFail.activeSelf);
        Assert.True(second.m_spRetryButton.gameObject.activeSelf);
        // The time label shows the kept best, not the slower time just driven.
        Assert.Equal(Common.Util.RaceTimeToString(best), second.m_lbLastRaceTime.text);
        Assert.Equal(best, Best(PracticeManager.instance.GetTrackKeyString()));
        second.OnRetryButtonClicked();
        // Retry sets GameManager.isRaceRetry and unloads the race scene.
        Assert.True(GameHost.RunUntil(() => GameManager.isRaceRetry && UnityEngine.Object.FindObjectOfType<BaseGameLogic>() == null));
    }

    [Fact]
    public void BestTimesAreKeptPerTrackWeatherAndDirectionAndOutliveTheLobbysUnload()
    {
        GameHost.Boot();
        PracticeManager practice = PracticeManager.instance;
        // Track 901, sunny and normal direction are the base the other two keys vary from.
        practice.trackNo = 901; practice.weather = (int)current_weather_type.WEATHER_TYPE_SUNNY; practice.direction = (int)track_direction_info.DIRECTION_NORMAL;
        string sunny = practice.GetTrackKeyString();
        // Only the weather differs from the sunny key.
        practice.weather = 2;
        string rain = practice.GetTrackKeyString();
        // Only the direction differs from the sunny key; the direction is put back after.
        practice.weather = (int)current_weather_type.WEATHER_TYPE_SUNNY; practice.direction = 2;
        string reverse = practice.GetTrackKeyString();
        practice.direction = (int)track_direction_info.DIRECTION_NORMAL;
        // Three different keys show that weather and direction are each part of the key.
        Assert.Equal(3, new[] { sunny, rain, reverse }.Distinct().Count());

        RankData.instance.LoadPracticeData();
        // The "t" suffix keeps these saves apart from keys a race might write; 81234 is the time
        // Best reads back.
        RankData.instance.SavePracticeData(sunny + "t", new byte[] { 1, 2, 3 }, 81234, 1011, 1, 0);
        RankData.instance.UnloadPracticeData();
        // Unloading and loading again shows the save outlives the unload rather than staying only
        // in memory.
        RankData.instance.LoadPracticeData();
        Assert.Equal(81234, Best(sunny + "t"));
        Assert.Equal(new byte[] { 1, 2, 3 }, RankData.instance.LoadGhostData(sunny + "t"));
        // A key never saved reads back as a time of 0.
        Assert.Equal(0, Best(rain + "t"));
    }

    [Fact]
    public void LeagueRaceShowsTheResultThenTheRaceBoardThenThePointsBoard()
    {
        // The league track is chosen before the garage opens, as the league screen would.
        OpenRaceGarage(GameManager.RaceMode.RACE_LEAGUE, () => LeagueManager.instance.selectTrackNo = 1).StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        RaceData race = RaceManager.instance.raceData;
        // The player is slot 0 and the two league rivals follow in the order the start answer
        // gives them.
        Assert.Equal(new[] { "Player", "Ace", "Blue" }, race.raceCarData.Select(c => c.userName).ToArray());
        Assert.Equal(1, Sent<gc_ls_player_league_race_start_req>().GetRequestInfo().GetPropTable(PlayerLeagueProp.trackno));

        LeagueResultHandler result = DriveToTheLine<LeagueResultHandler>(10);
        // The finish request must carry 5102 under prop 732; the cup, expert cup and clan mission
        // finishes below each check their own value under the same prop.
        Assert.Equal(5102, Sent<gc_ls_player_league_race_finish_v2_req>().GetRequestInfo().GetPropTable(732));
        result.OnNextButtonClicked();
        LeagueRaceRankChange board = WaitFor<LeagueRaceRankChange>();
        // Next on the result hides the result before the race board shows.
        Assert.False(result.gameObject.activeSelf);
        Assert.Contains(board.GetComponentsInChildren<UILabel>(), l => l.name == "Label_name" && l.text == "Player");
        board.OnNextButtonClicked();
        // Condition 4 (the seed's answer) goes on to the league's points board.
        LeagueRankChange points = WaitFor<LeagueRankChange>();
        Assert.Contains(points.GetComponentsInChildren<UILabel>(), l => l.name == "Label_name" && l.text == "Ace");
        // The first row of the points board shows 12 points.
        Assert.Equal("12", points.transform.Find("rank1/Label_point").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ALeagueThatEndedDuringTheRaceReloadsTheLeagueAndSaysSo()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_LEAGUE, () => LeagueManager.instance.selectTrackNo = 1);
        // The league finish answer is set to the already-ended code before the start, so the race
        // runs normally and only its finish is refused.
        GameHost.Server.Results["gc_ls_player_league_race_finish_v2_ans"] = (int)sc_error_code.PLAYER_RACE_CASUAL_FINISH_E_ALREADY_END_RACE;
        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        // The summary requests are counted before the finish, so the reload it causes shows as
        // exactly one more.
        int summaries = Count<gc_ls_player_league_race_rank_summary_req>();
        Drive(10);
        Assert.True(GameHost.RunUntil(() => PopupShows("LUI_LEAGUE_END")));
        Assert.Equal(summaries + 1, Count<gc_ls_player_league_race_rank_summary_req>());
        // After the popup the game no longer counts as being in a league race.
        Assert.False(GameManager.isPlayLeague);
        // No league result screen is shown once the league has ended.
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<LeagueResultHandler>(), r => r.gameObject.activeInHierarchy);
    }

    [Fact]
    public void CupRaceSendsTheCupFinishAndShowsTheCupResult()
    {
        // Class 1 with three chances left is chosen before the garage opens, as the cup screen
        // would.
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_CHALLENGE, () => { CupManager.instance.SelectClassNo = 1; CupManager.instance.RemainChance[1] = 3; });
        // A refused start says so, and its OK gives the garage back for another start.
        GameHost.Server.Results["gc_ls_player_cup_race_start_ans"] = 29999;
        garage.StartRace();
        // An unknown code shows the generic ERROR_CODE popup.
        Assert.True(GameHost.RunUntil(() => PopupShows("ERROR_CODE")));
        // The override is removed before OK, so the next start succeeds.
        GameHost.Server.Results.Remove("gc_ls_player_cup_race_start_ans");
        // The popup's single button is pressed by sending its handler message to the popup panel.
        UnityEngine.GameObject.Find("Panel-Popup").SendMessage("OnSinglePopupButton");
        garage.StartRace();
        CupResultHandler result = DriveToTheLine<CupResultHandler>(10);
        // Track 903 comes from the cup start answer.
        Assert.Equal(903, RaceManager.instance.raceData.trackNo);
        Assert.Equal(5105, Sent<gc_ls_player_cup_race_finish_v3_req>().GetRequestInfo().GetPropTable(732));
        Assert.Equal("1", result.m_lbRank.text);
        // The time label shows 84000 milliseconds formatted with the same RaceTimeToString the
        // screen uses.
        Assert.Equal(Common.Util.RaceTimeToString(84000), result.m_lbLastRaceTime.text);
    }

    [Fact]
    public void ExpertCupRaceSendsTheExpertFinishAndShowsTheCupResult()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_EXPERT_CHALLENGE, () => { ExpertCupManager.instance.SelectClassNo = 1; ExpertCupManager.instance.RemainChance[1] = 3; }).StartRace();
        CupResultHandler result = DriveToTheLine<CupResultHandler>(10);
        Assert.Equal(904, RaceManager.instance.raceData.trackNo);
        Assert.Equal(5106, Sent<gc_ls_player_expert_cup_race_finish_req>().GetRequestInfo().GetPropTable(732));
        // An expert cup sends only its own finish, never the regular cup finish.
        Assert.Null(Sent<gc_ls_player_cup_race_finish_v3_req>());
        Assert.Equal("1", result.m_lbRank.text);
    }

    [Fact]
    public void ACupThatEndedDuringTheRaceLeavesTheClassAndSaysSo()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_CHALLENGE, () => { CupManager.instance.SelectClassNo = 1; CupManager.instance.RemainChance[1] = 3; });
        // An unknown code offers a retry; each retry sends the result once.
        GameHost.Server.Results["gc_ls_player_cup_race_finish_v3_ans"] = 29999;
        garage.StartRace();
        Drive(10);
        // First pass: the first refusal shows the popup and its OK sends the finish again. Second
        // pass: the answer is switched to 23204 before OK, so the third send is refused with that
        // code.
        for (int sent = 1; sent <= 2; sent++)
        {
            Assert.True(GameHost.RunUntil(() => PopupShows("ERROR_CODE")));
            Assert.Equal(sent, Count<gc_ls_player_cup_race_finish_v3_req>());
            if (sent == 2) GameHost.Server.Results["gc_ls_player_cup_race_finish_v3_ans"] = 23204;
            UnityEngine.GameObject.Find("Panel-Popup").SendMessage("OnSinglePopupButton");
        }
        // The 23204 answer shows the invalid cup popup instead of offering another retry.
        Assert.True(GameHost.RunUntil(() => PopupShows("CUI_POPUP_INVALID_CUP_NO")));
        // Three sends in all: the first finish and one per retry.
        Assert.Equal(3, Count<gc_ls_player_cup_race_finish_v3_req>());
        // Leaving the class resets SelectClassNo to -1 and leaves challenge play.
        Assert.Equal(-1, CupManager.instance.SelectClassNo);
        Assert.False(GameManager.isPlayChallenge);
    }

    [Fact]
    public void SpecialMissionShowsTheRankListThenTheMissionResult()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_SPECIAL_MISSION, () => StageManager.instance.selectedSpecialMissionNo = 1);
        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        // The track and server key come from the special mission start answer.
        Assert.Equal(902, RaceManager.instance.raceData.trackNo);
        Assert.Equal(5104, RaceManager.raceServerKey);
        GameUIHandler hud = UnityEngine.Object.FindObjectOfType<GameUIHandler>();
        Drive(10);
        Assert.True(GameHost.RunUntil(() => hud.goMissionRank.activeSelf));
        hud.OnMissionRankNextButtonClicked();
        MissionResultHandler result = WaitFor<MissionResultHandler>();
        // The mission finish, not the stage finish, carries the mission result.
        Assert.Equal(1, Sent<gc_ls_player_mission_race_finish_req>().GetRequestInfo().GetPropTable(363));
        Assert.Equal("RUI_MISSION_SUCCESS", result.GetComponentsInChildren<UILabel>().First(l => l.name == "labelResult").text);
    }

    [Fact]
    public void AnExpiredSpecialMissionSendsThePlayerBackToTheSpecialMissionMenu()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_SPECIAL_MISSION, () => StageManager.instance.selectedSpecialMissionNo = 1);
        // The finish answer is set to the expired code before the start, so only the finish is
        // refused.
        GameHost.Server.Results["gc_ls_player_mission_race_finish_ans"] = (int)sc_error_code.PLAYER_MISSION_RACE_FINISH_E_MISSION_EXPIRED;
        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        GameUIHandler hud = UnityEngine.Object.FindObjectOfType<GameUIHandler>();
        Drive(10);
        Assert.True(GameHost.RunUntil(() => hud.goMissionRank.activeSelf));
        hud.OnMissionRankNextButtonClicked();
        Assert.True(GameHost.RunUntil(() => PopupShows("SUI_POPUP_INVALID_MISSION_NO")));
        // The expired mission sets the flag that returns the player to the special mission menu
        // and leaves special mission play.
        Assert.True(GameManager.goToSpecialMissionMain);
        Assert.False(GameManager.isPlaySpecialMission);
    }

    [Fact]
    public void ClanMissionRaceShowsTheClanMissionResultAgainstTheConditionTime()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_CLAN_MISSION, () =>
        {
            ClanMissionManager clan = ClanMissionManager.instance;
            // The mission and its race info are set up as the clan mission screen would hold them;
            // the 90000 under prop 361 is the condition time checked on the result.
            clan.mSelectMissionNo = 1;
            clan.mRaceInfo = new game_clan_mission_race_info();
            clan.mRaceInfo.SetPropTable(308, 901);
            clan.mRaceInfo.SetPropTable(357, 3);
            clan.mRaceInfo.SetPropTable(361, 90000);
        }).StartRace();
        ClanMissionResultHandler result = DriveToTheLine<ClanMissionResultHandler>(10);
        Assert.Equal(1, Sent<gc_ls_player_clan_mission_race_start_req>().GetRequestInfo().GetPropTable(PlayerCountryInfoProp.MISSION_NO));
        Assert.Equal(5107, Sent<gc_ls_player_clan_mission_race_finish_req>().GetRequestInfo().GetPropTable(732));
        Assert.True(result.m_goHeaderSuccess.activeSelf);
        // A successful clan mission shows 300 coins gained.
        Assert.Equal("300", result.m_lbGainCoinValue.text);
        // The condition time from the race info, 90000 milliseconds, is shown formatted.
        Assert.Equal(Common.Util.RaceTimeToString(90000), result.m_lbConditionRaceTime.text);
    }

    [Theory]
    [InlineData(GameManager.RaceMode.RACE_CLAN_MATCH_ATTACK, RaceMode.ClanAttack, typeof(gc_ls_player_clan_match_attack_race_finish_req), typeof(ClanAttackResultHandler))]
    [InlineData(GameManager.RaceMode.RACE_CLAN_MATCH_DEFENCE, RaceMode.ClanDefence, typeof(gc_ls_player_clan_match_defence_race_finish_req), typeof(ClanDefenceResultHandler))]
    [InlineData(GameManager.RaceMode.RACE_CLAN_MATCH_RECORD, RaceMode.ClanRecord, typeof(gc_ls_player_clan_match_record_race_finish_req), typeof(ClanRecordResultHandler))]
    public void ClanMatchRaceSendsItsFinishAndShowsItsResult(GameManager.RaceMode mode, RaceMode raceMode, Type finish, Type screen)
    {
        // The clan screen's match record answer holds the race the match is run on.
        GarageUIManager garage = OpenRaceGarage(mode, () => { bool got = false; ClanManager.instance.RequestPlayerClanMatchRecord(r => got = true); Assert.True(GameHost.RunUntil(() => got)); });
        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        Assert.Equal(raceMode, RaceManager.instance.raceData.raceMode);
        // Track 101 is the track from the match record answer.
        Assert.Equal(101, RaceManager.instance.raceData.trackNo);
        Drive(10);
        // The non-generic FindObjectsOfType takes the screen type of the row and needs a cast to
        // read activeInHierarchy.
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectsOfType(screen).Cast<MonoBehaviour>().Any(s => s.gameObject.activeInHierarchy)));
        // Each clan match kind sends exactly one finish, of its own type.
        lock (GameHost.Server.Requests)
            Assert.Single(GameHost.Server.Requests, r => finish.IsInstanceOfType(r));
    }

    [Fact]
    public void BlueToothRaceCountsDownWhenTheGuestIsReadyAndWaitsForItsFinish()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_BLUETOOTH);
        // The host's side, as the Bluetooth lobby leaves it: the local network up, one guest, this car's view id.
        Network.InitializeServer(1, 0, false);
        NetworkGameManager host = NetworkGameManager.instance;
        host._networkView = host.gameObject.AddComponent<NetworkView>();
        host.otherPlayerCounter = 1;
        host.SetLocalNetwork("host", null);
        // The guest's device: its own manager (not this program's instance, so it does not start here) and view.
        GameObject device = new GameObject("GuestNetworkGameManager");
        UnityEngine.Object.DontDestroyOnLoad(device);
        NetworkGameManager guest = device.AddComponent<NetworkGameManager>();
        // The guest's manager is disabled so its own update methods do not run on this device; it
        // only sends and records RPCs.
        guest.enabled = false;
        guest._networkView = device.AddComponent<NetworkView>();
        guest.otherPlayerCounter = 1;
        // The guest keeps what it learns from the host in these collections, so they must exist
        // before the host's RPCs arrive.
        guest.otherCarDatas = new List<RaceCarData>();
        guest.otherRaceStartTimes = new Dictionary<NetworkViewID, float>();
        guest.otherRaceRecords = new Dictionary<NetworkViewID, float>();
        // The guest needs its own view id to name its car in the RPCs below.
        guest.myCarNVID = Network.AllocateViewID();
        garage.StartRace();
        GameHost.Frames(30);
        // The host waits for the guest: thirty frames after start there is still no race.
        Assert.Null(UnityEngine.Object.FindObjectOfType<BaseGameLogic>());
        // The host's start sent its car data, and the guest has recorded one car.
        Assert.Single(guest.otherCarDatas);

        guest._networkView.RPC("OnStartRaceClicked", RPCMode.Others, guest.myCarNVID, 2011, 0, 3, 0, "Guest");
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && guest.readyToCount));
        Assert.Equal(RaceMode.BlueTooth, RaceManager.instance.raceData.raceMode);
        Assert.Equal("Guest", RaceManager.instance.raceData.raceCarData[1].userName);
        // Three hundred frames pass and the race still cannot be paused, so the countdown waits
        // for the guest.
        GameHost.Frames(300);
        Assert.False(BaseGameLogic.pauseReady);

        guest._networkView.RPC("OnCountDownStart", RPCMode.Others);
        Assert.True(GameHost.RunUntil(() => BaseGameLogic.pauseReady));
        // Once the countdown runs, the host has sent its start time, which the guest stored under
        // the host's car id.
        Assert.True(guest.otherRaceStartTimes.ContainsKey(host.myCarNVID));
        guest._networkView.RPC("SetRaceStartTime", RPCMode.Others, guest.myCarNVID, 0f);
        Drive(10);
        // Extra frames after the player crosses show the host waits for the guest's finish rather
        // than showing a result.
        GameHost.Frames(120);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BlueToothResultHandler>(), r => r.gameObject.activeInHierarchy);

        // The guest's finish time is sent in milliseconds, as the rival time label shows.
        guest._networkView.RPC("OnRaceFinished", RPCMode.Others, guest.myCarNVID, 95000f);
        BlueToothResultHandler result = WaitFor<BlueToothResultHandler>();
        Assert.Equal("Guest", result.m_lbRivalName.text);
        Assert.Equal(Common.Util.RaceTimeToString(95000), result.m_lbRivalRaceTime.text);
        Assert.Equal(Common.Util.RaceTimeToString((int)(RaceManager.instance.raceData.raceTime[0]._PlainValue * 1000)), result.m_lbPlayerRaceTime.text);
    }

    [Fact]
    public void AClanMatchStartRefusedForAnotherStepSaysTheStepChanged()
    {
        GarageUIManager garage = OpenRaceGarage(GameManager.RaceMode.RACE_CLAN_MATCH_DEFENCE);
        // A refusal for another clan step shows the step-changed popup instead of starting the
        // race.
        GameHost.Server.Results["gc_ls_player_clan_match_defence_race_start_ans"] = (int)AAEnum.ResultCode.CLAN_NOT_COMMON_PHASE;
        garage.StartRace();
        Assert.True(GameHost.RunUntil(() => PopupShows("CLAN_CLANBATTLE_PHASECHANGE2")));
    }

    /// <summary>
    /// modeScreen runs after Boot, so the singletons it fills exist, and before the garage loads,
    /// so the garage reads the selections.
    /// </summary>
    static GarageUIManager OpenRaceGarage(GameManager.RaceMode mode, Action modeScreen = null)
    {
        GameHost.Boot();
        if (modeScreen != null) modeScreen();
        return GarageFromLobby(mode);
    }

    /// <summary>What the mode screen does from the lobby: sets the mode and opens the race garage; the track is laid out.</summary>
    static GarageUIManager GarageFromLobby(GameManager.RaceMode mode)
    {
        GameHost.LayOutTrack();
        // isGarageMode false opens the garage for a race of the given mode.
        GameManager.raceMode = mode;
        GameManager.isGarageMode = false;
        StageManager.instance.raceNo = 1;
        StageManager.instance.stageNo = 1;
        UIMain main = LoadMenuManager.instance.currentMenu.GetComponent<UIMain>();
        // LoadUI is a coroutine, so it runs on the lobby's UIMain and the garage appears some
        // frames later.
        main.StartCoroutine(LoadMenuManager.instance.LoadUI("UIDualGarage", "DualGarage", main.gameObject, null));
        GarageUIManager garage = null;
        // The assignment inside the predicate keeps the garage found on the frame the wait
        // succeeds.
        Assert.True(GameHost.RunUntil(() => (garage = UnityEngine.Object.FindObjectOfType<GarageUIManager>()) != null));
        // Sixty frames let the garage finish setting up before a test presses start.
        GameHost.Frames(60);
        return garage;
    }

    /// <summary>Waits for GO, drives the given frames and crosses the line on each lap's trigger.</summary>
    static void Drive(int frames)
    {
        // Driving only starts at GO, which is when pauseReady becomes true.
        Assert.True(GameHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<BaseGameLogic>() != null && BaseGameLogic.pauseReady));
        GameHost.Frames(frames);
        // One crossing per lap: with 3 laps the loop runs for laps 2, 3 and 4, three crossings,
        // the last being the finish.
        for (int lap = 2; lap <= RaceManager.instance.raceData.numOfLap._PlainValue + 1; lap++)
            GameHost.Cross(0, 1, 0);
    }

    static T DriveToTheLine<T>(int frames) where T : MonoBehaviour
    {
        Drive(frames);
        return WaitFor<T>();
    }

    static int Best(string key)
    {
        // Only the time is returned; the car, level and driver read with it are dropped.
        int time, carNo, carLv, driverNo;
        RankData.instance.LoadRaceData(key, out time, out carNo, out carLv, out driverNo);
        return time;
    }

    static bool PopupShows(string text)
    {
        // A popup counts as shown only when its active Label-Desc label holds the given text.
        return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.name == "Label-Desc" && l.text == text && l.gameObject.activeInHierarchy);
    }

    static int Count<T>()
    {
        lock (GameHost.Server.Requests)
            return GameHost.Server.Requests.OfType<T>().Count();
    }

    /// <summary>What BaseGameLogic does when the player crosses the line in the given place (0 = first).</summary>
    static GameUIHandler Finish(int place)
    {
        GameUIHandler hud = UnityEngine.Object.FindObjectOfType<GameUIHandler>();
        GameHost.Frames(30);
        RaceData race = RaceManager.instance.raceData;
        // Maps each car to its rank with the player at place and the cars ahead shifted down; for
        // example place 1 with three cars gives [1, 0, 2], and place 0 gives [0, 1, 2].
        int[] carToRank = Enumerable.Range(0, race.numOfPlayer).Select(i => i == 0 ? place : i <= place ? i - 1 : i).ToArray();
        race.finishedPosition[0] = place;
        // Eighty seconds is the player's race time.
        race.raceTime[0]._Value = 80f;
        // Setting the laps raced to the lap count marks the race as complete.
        race.racedLap._Value = race.numOfLap._PlainValue;
        // The HUD position is updated before RaceFinished, in the order BaseGameLogic calls them.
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
        // A result screen counts only when it has a parent and is active, which picks the copy
        // added under the result panel over any loose one.
        Assert.True(GameHost.RunUntil(() => (screen = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(s => s.transform.parent != null && s.gameObject.activeInHierarchy)) != null));
        // Two more frames let the screen fill its labels from the answer before the test reads
        // them.
        GameHost.Frames(2);
        return screen;
    }

    static T Sent<T>()
    {
        // Returns the latest request of the type, or null when none was sent, which the
        // Assert.Null checks rely on.
        lock (GameHost.Server.Requests)
            return GameHost.Server.Requests.OfType<T>().LastOrDefault();
    }
}
