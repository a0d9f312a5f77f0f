/*
 * Starts races from the garage screen and hands control over to the race. The two start methods
 * read the chosen car from the rent list or the player's car dictionary and send a race-start
 * request through NetSender. On a result of 1 they store the server's race key, money and car
 * data, then launch a per-mode Init coroutine. Each Init coroutine waits for the end of the frame,
 * raises its GameManager mode flag and runs StartGasConsumeEffect. It then calls ReadyToRace to
 * tear down this garage object and its assets, and finally calls the matching RaceManager
 * initializer. Decompress and the league reload callbacks stand apart from that flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using UnityEngine;

public partial class GarageUIManager : MonoBehaviour
{
    /// <summary>
    /// Members take default values in order, so STATE_NONE is 0 and STATE_GARAGE_EVOLVE is 8;
    /// reordering them changes the integer behind each state.
    /// </summary>
    private enum GarageState
    {
        STATE_NONE,
        STATE_GARAGE_MAIN,
        STATE_GARAGE_RACE,
        STATE_GARAGE_TUNING,
        STATE_GARAGE_TUNING_DETAIL,
        STATE_GARAGE_CARD_LIST,
        STATE_GARAGE_COMPOUND,
        STATE_GARAGE_COMPOUND_DETAIL,
        STATE_GARAGE_EVOLVE
    }

    /// <summary>
    /// Values are set explicitly, with CAR_TYPE_NONE at -1, so an integer 0 to 4 casts straight to
    /// a car type and -1 marks the absence of one.
    /// </summary>
    private enum CarTypeEnum
    {
        CAR_TYPE_NONE = -1,
        CAR_TYPE_ONROAD = 0,
        CAR_TYPE_ONRAIN = 1,
        CAR_TYPE_OFFROAD = 2,
        CAR_TYPE_OFFRAIN = 3,
        CAR_TYPE_DUAL = 4
    }

    /// <summary>
    /// Builds and sends the stage race-start request for the selected car, and on success starts
    /// InitMissionRace. The request carries the current money info and the items in mRaceItemList.
    /// In rent mode it also carries the rented player's number.
    /// </summary>
    private void StartMissionRace()
    {
        // Key 211 of the race info is sent back to the server under the same key in the request.
        var num = mRaceInfo.GetPropTable(211);
        // Read from the current stage table under key 605, but sent under key 601.
        var propTable = StageManager.instance.player_stage_current_table.GetPropTable(605);
        var num2 = 0;
        var propTable2 = 0;
        // In rent mode only the car's key 324 value is read; it is also stored in the static
        // GarageDataManager.rentCarLevel, and propTable2 stays 0.
        if (mIsRentMode)
        {
            var rentCarInfo = garageDataManager.GetRentCarInfo(mSelectRentUserNo);
            num2 = rentCarInfo.GetPropTable(324);
            GarageDataManager.rentCarLevel = num2;
        }
        else
        {
            // Owned cars are looked up by mSelectCarNo in the shared player car dictionary, and
            // both the key 324 and key 724 values come from that entry.
            tellalix.protocol.player_car_info player_car_info = null;
            if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            {
                player_car_info = DataManager.instance.playerCarDictionary[mSelectCarNo];
            }
            num2 = player_car_info.GetPropTable(324);
            propTable2 = player_car_info.GetPropTable(724);
        }
        var netSender = new NetSender<tellalix.protocol.gc_ls_player_stage_race_start_req, tellalix.protocol.gc_ls_player_stage_race_start_ans>();
        netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        var player_request_info = netSender.GetReq().GetRequestInfo();
        // Key 724 is written only for owned cars, so a rent request carries nothing under it
        // rather than a 0.
        if (!mIsRentMode)
        {
            player_request_info.SetPropTable(724, propTable2);
        }
        player_request_info.SetPropTable(601, propTable);
        player_request_info.SetPropTable(307, StageManager.instance.raceNo);
        player_request_info.SetPropTable(211, num);
        player_request_info.SetPropTable(303, mSelectCarNo);
        player_request_info.SetPropTable(324, num2);
        // The auto-drive flag is sent as 1 or 0.
        player_request_info.SetPropTable(628, GameManager.isAutoDrive ? 1 : 0);
        netSender.GetReq().SetRequestInfo(player_request_info);
        netSender.GetReq().SetGameItems(mRaceItemList.ToArray());
        if (mIsRentMode)
        {
            netSender.GetReq().SetRentPlayerNo(mSelectRentUserNo);
        }
        // Key 5 is written through a fresh GetRequestInfo call after SetRequestInfo, so it is set
        // on the request info the request holds when it is sent.
        netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
        // The callback branches on the result code. A result of 1 starts the race, 23101 refreshes
        // money and opens a popup, and any other code goes to ShowErrorResult. Only the success
        // branch leaves the garage.
        netSender.Send(delegate(tellalix.protocol.gc_ls_player_stage_race_start_ans answer)
                    {
                        var gc_ls_player_stage_race_start_ans = answer;
                        var num3 = gc_ls_player_stage_race_start_ans.GetResult();
                        if (num3 == 1)
                        {
                            var player_stage_table_info = StageManager.instance.player_stage_table;
                            // The stage's key 504 value is saved as oldStageRank when the answer
                            // arrives, before the race runs, so the value from before the race is
                            // kept.
                            StageManager.instance.oldStageRank = player_stage_table_info.GetStageTable()[(short)StageManager.instance.stageNo].GetPropTable(504);
                            var propTable3 = gc_ls_player_stage_race_start_ans.GetAnswerInfo().GetPropTable(15235);
                            // A key 15235 value above 0 is passed to the achievement service; at 0
                            // or below nothing is sent.
                            if (propTable3 > 0)
                            {
                                GoogleAchieveManager.SendAchievement(propTable3);
                            }
                            // The server key for this race is kept in the static
                            // RaceManager.raceServerKey.
                            RaceManager.raceServerKey = gc_ls_player_stage_race_start_ans.GetAnswerInfo().GetPropTable(732);
                            DataManager.instance.UpdatePlayerMoneyInfo(gc_ls_player_stage_race_start_ans.GetMoneyInfo().GetPropTable());
                            ShowPlayerCoin();
                            DataManager.instance.UpdatePlayerCarInfoDic(gc_ls_player_stage_race_start_ans.GetCarTableInfo().GetCarTable());
                            // Keys 709, 710 and 711 of the answer become the teamSkillLv,
                            // teamSkillDur and teamSkillVol arguments of the Init coroutine.
                            var propTable4 = gc_ls_player_stage_race_start_ans.GetAnswerInfo().GetPropTable(709);
                            var propTable5 = gc_ls_player_stage_race_start_ans.GetAnswerInfo().GetPropTable(710);
                            var propTable6 = gc_ls_player_stage_race_start_ans.GetAnswerInfo().GetPropTable(711);
                            // The answer's item array is copied element by element into a new
                            // short array of the same length before it is handed to the coroutine.
                            var array = new short[gc_ls_player_stage_race_start_ans.GetGameItems().Length];
                            Array.Copy(gc_ls_player_stage_race_start_ans.GetGameItems(), array, gc_ls_player_stage_race_start_ans.GetGameItems().Length);
                            var levelStatInfo = new tellalix.protocol.game_car_level_stat_info(gc_ls_player_stage_race_start_ans.GetCarLevelStatInfo());
                            StartCoroutine(InitMissionRace(propTable4, propTable5, propTable6, array, levelStatInfo));
                        }
                        else if (num3 == 23101)
                        {
                            // Money info is still refreshed on this result code before the popup
                            // built from the AUTO_DRIVE localization keys opens.
                            DataManager.instance.UpdatePlayerMoneyInfo(gc_ls_player_stage_race_start_ans.GetMoneyInfo().GetPropTable());
                            popupUIManager.OpenSinglePopup(Localization.Localize("AUTO_DRIVE"), Localization.Localize("AUTO_DRIVE_NO_BETTERY"), Localization.Localize("OK"), 67);
                        }
                        else
                        {
                            ShowErrorResult(num3);
                        }
                    });
    }

    /// <summary>
    /// Follows the same flow as StartMissionRace for special missions. The request adds the
    /// selected mission number under key 305 and the difficulty under key 201, and leaves out the
    /// stage table and auto-drive values. Success starts InitSpecialMissionRace.
    /// </summary>
    private void StartSpecialMissionRace()
    {
        var num = mSpecialMissionRaceInfo.GetPropTable(211);
        var selectedSpecialMissionNo = StageManager.instance.selectedSpecialMissionNo;
        // difficultNo is a local captured by the callback, so the analytics switch uses the
        // difficulty chosen when the request was sent, even if StageManager's value changes before
        // the answer.
        var difficultNo = StageManager.instance.selectedSpecialMissionDifficultyNo;
        var num2 = 0;
        var propTable = 0;
        if (mIsRentMode)
        {
            var rentCarInfo = garageDataManager.GetRentCarInfo(mSelectRentUserNo);
            num2 = rentCarInfo.GetPropTable(324);
            GarageDataManager.rentCarLevel = num2;
        }
        else
        {
            tellalix.protocol.player_car_info player_car_info = null;
            if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            {
                player_car_info = DataManager.instance.playerCarDictionary[mSelectCarNo];
            }
            num2 = player_car_info.GetPropTable(324);
            propTable = player_car_info.GetPropTable(724);
        }
        var netSender = new NetSender<tellalix.protocol.gc_ls_player_mission_race_start_req, tellalix.protocol.gc_ls_player_mission_race_start_ans>();
        netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        var player_request_info = netSender.GetReq().GetRequestInfo();
        if (!mIsRentMode)
        {
            player_request_info.SetPropTable(724, propTable);
        }
        player_request_info.SetPropTable(305, selectedSpecialMissionNo);
        player_request_info.SetPropTable(307, StageManager.instance.raceNo);
        player_request_info.SetPropTable(211, num);
        player_request_info.SetPropTable(201, difficultNo);
        player_request_info.SetPropTable(303, mSelectCarNo);
        player_request_info.SetPropTable(324, num2);
        netSender.GetReq().SetRequestInfo(player_request_info);
        netSender.GetReq().SetGameItems(mRaceItemList.ToArray());
        if (mIsRentMode)
        {
            netSender.GetReq().SetRentPlayerNo(mSelectRentUserNo);
        }
        netSender.GetReq().GetRequestInfo().SetPropTable(5, 1);
        netSender.Send(delegate(tellalix.protocol.gc_ls_player_mission_race_start_ans answer)
                    {
                        var gc_ls_player_mission_race_start_ans = answer;
                        var num3 = gc_ls_player_mission_race_start_ans.GetResult();
                        if (num3 == 1)
                        {
                            var propTable3 = gc_ls_player_mission_race_start_ans.GetAnswerInfo().GetPropTable(15235);
                            if (propTable3 > 0)
                            {
                                GoogleAchieveManager.SendAchievement(propTable3);
                            }
                            // Difficulties 1 to 6 each send their own analytics event; any other
                            // value sends none.
                            switch (difficultNo)
                            {
                                case 1:
                                    PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_D1_START);
                                    break;
                                case 2:
                                    PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_D2_START);
                                    break;
                                case 3:
                                    PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_D3_START);
                                    break;
                                case 4:
                                    PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_D4_START);
                                    break;
                                case 5:
                                    PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_D5_START);
                                    break;
                                case 6:
                                    PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_D6_START);
                                    break;
                                default:
                                    break;
                            }

                            RaceManager.raceServerKey = gc_ls_player_mission_race_start_ans.GetAnswerInfo().GetPropTable(732);
                            DataManager.instance.UpdatePlayerCarInfoDic(gc_ls_player_mission_race_start_ans.GetCarTableInfo().GetCarTable());
                            DataManager.instance.UpdatePlayerMoneyInfo(gc_ls_player_mission_race_start_ans.GetMoneyInfo().GetPropTable());
                            ShowPlayerCoin();
                            var propTable4 = gc_ls_player_mission_race_start_ans.GetAnswerInfo().GetPropTable(709);
                            var propTable5 = gc_ls_player_mission_race_start_ans.GetAnswerInfo().GetPropTable(710);
                            var propTable6 = gc_ls_player_mission_race_start_ans.GetAnswerInfo().GetPropTable(711);
                            var array = new short[gc_ls_player_mission_race_start_ans.GetGameItems().Length];
                            Array.Copy(gc_ls_player_mission_race_start_ans.GetGameItems(), array, gc_ls_player_mission_race_start_ans.GetGameItems().Length);
                            var levelStatInfo = new tellalix.protocol.game_car_level_stat_info(gc_ls_player_mission_race_start_ans.GetCarLevelStatInfo());
                            StartCoroutine(InitSpecialMissionRace(propTable4, propTable5, propTable6, array, levelStatInfo));
                        }
                        else if (num3 == 23201)
                        {
                            // On 23201 a single-button popup is built from two localized strings;
                            // its last argument is 32 here and 67 in the stage path.
                            var text = Localization.Localize("SUI_POPUP_INVALID_MISSION_NO");
                            var text2 = Localization.Localize("SUI_TITLE");
                            popupUIManager.OpenSinglePopup(text2, text, Localization.Localize("OK"), 32);
                        }
                        else
                        {
                            ShowErrorResult(num3);
                        }
                    });
    }

    /// <summary>
    /// Expects a 4-byte length header, read by BinaryReader as a little-endian Int32, followed by a
    /// BZip2 stream that starts right after it in the same MemoryStream. It reads at most that many
    /// bytes, in chunks of up to 4096; for a header of 10000 the reads ask for 4096, 4096 and 1808.
    /// A negative length or any exception returns null, and a header of 0 skips the loop.
    /// </summary>
    public static byte[] Decompress(byte[] bSource)
    {
        try
        {
            var input = new MemoryStream(bSource);
            var binaryReader = new BinaryReader(input);
            var num = binaryReader.ReadInt32();
            if (num < 0)
            {
                return null;
            }
            var bZip2InputStream = new BZip2InputStream(input);
            var output = new MemoryStream();
            var buffer = new byte[4096];
            var remaining = num;
            while (remaining > 0)
            {
                // Math.Min caps each request at the bytes still owed, so nothing past the header's
                // length is copied.
                var read = bZip2InputStream.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                // A read of 0 or less means the BZip2 data ran out before the header length was
                // reached; the loop stops and the shorter output is returned.
                if (read <= 0)
                {
                    break;
                }
                output.Write(buffer, 0, read);
                remaining -= read;
            }
            bZip2InputStream.Close();
            return output.ToArray();
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// On result 1 goes from the race back to the main screen. Any other result starts
    /// ReloadLeagueData again with this method as its callback, so it keeps retrying until a 1
    /// arrives, with no limit on attempts.
    /// </summary>
    public void OnReloadLeagueData(int result)
    {
        if (result == 1)
        {
            TransitionManager.instance.TransitionRaceToMain();
        }
        else
        {
            StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
        }
    }

    /// <summary>
    /// Only retries: a result other than 1 restarts ReloadLeagueData with this method as its
    /// callback, and a result of 1 does nothing further.
    /// </summary>
    public void OnReloadCupDataForRemainChance(int result)
    {
        if (result != 1)
        {
            StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadCupDataForRemainChance));
        }
    }

    /// <summary>
    /// Works like the other Init coroutines, but after the gas effect it waits in
    /// WaitingForOtherPlayer before tearing down the garage and initializing the Bluetooth race.
    /// </summary>
    private IEnumerator InitBlueToothRace(int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayBlueToothRace = true;
        // The gas effect coroutine is started by its name as a string, so renaming
        // StartGasConsumeEffect breaks this lookup at run time without a compile error.
        yield return StartCoroutine("StartGasConsumeEffect");
        yield return StartCoroutine(WaitingForOtherPlayer());
        ReadyToRace();
        RaceManager.instance.InitializeBlueTooth(mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Shows the waiting label and polls NetworkGameManager.readyToLoadTrack every 0.1 seconds. It
    /// has no timeout, so it ends only when that flag turns true.
    /// </summary>
    private IEnumerator WaitingForOtherPlayer()
    {
        m_lbBlueToothWait.gameObject.SetActive(true);
        while (!NetworkGameManager.instance.readyToLoadTrack)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Practice mode passes the ghost play table to RaceManager ahead of the car number.
    /// </summary>
    private IEnumerator InitPracticeRace(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayPracticeRace = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializePractice(ghostPlayTable, mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Cup and expert cup both raise GameManager.isPlayChallenge. They differ in where the class
    /// number comes from (CupManager or ExpertCupManager) and in the protocol types of the position
    /// and rank tables.
    /// </summary>
    private IEnumerator InitCupRace(Dictionary<short, tellalix.protocol.player_cup_position_car_info> positionTableDic, tellalix.protocol.player_cup_class_rank_table_info rankTable, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayChallenge = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeCup(mSelectCarNo, CupManager.instance.SelectClassNo, positionTableDic, rankTable, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    private IEnumerator InitExpertCupRace(Dictionary<short, tellalix.protocol.player_expert_cup_position_car_info> positionTableDic, tellalix.protocol.player_expert_cup_class_rank_table_info rankTable, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayChallenge = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeExpertCup(mSelectCarNo, ExpertCupManager.instance.SelectClassNo, positionTableDic, rankTable, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Sends the league-enter event after the frame wait and passes LeagueManager's selected track
    /// number to RaceManager.
    /// </summary>
    private IEnumerator InitLeagueRace(Dictionary<short, tellalix.protocol.player_league_position_car_info> positionTableDic, tellalix.protocol.player_league_race_rank_table_info rankTable, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_LEAGUE_ENTER);
        GameManager.isPlayLeague = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeLeague(mSelectCarNo, LeagueManager.instance.selectTrackNo, positionTableDic, rankTable, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Clan attack and defence differ only in the GameManager flag they raise and the RaceManager
    /// initializer they call.
    /// </summary>
    private IEnumerator InitClanMatchAttackRace(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMatchAttack = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeClanMatchAttack(mSelectCarNo, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    private IEnumerator InitClanMatchDefenceRace(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMatchDefence = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeClanMatchDefence(mSelectCarNo, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Unlike most of the Init coroutines, this one sends its analytics event before the first
    /// frame wait.
    /// </summary>
    private IEnumerator InitClanMatchRecordRace(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CLAN_RECORD);
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMatchRecord = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeClanRecord(ghostPlayTable, mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    private IEnumerator InitClanMissionRace(int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CLAN_MISSION_START);
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMission = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeClanMission(mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Sets needMissionAnimation along with the mission flag. The stage-one event is sent only when
    /// StageManager.stageNo is 1, after the gas effect finishes.
    /// </summary>
    private IEnumerator InitMissionRace(int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayMission = true;
        GameManager.needMissionAnimation = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        if (StageManager.instance.stageNo == 1)
        {
            PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.MISSION_NO1_START);
        }
        ReadyToRace();
        RaceManager.instance.InitializeMission(mSelectCarNo, StageManager.instance.raceNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    private IEnumerator InitSpecialMissionRace(int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlaySpecialMission = true;
        GameManager.needMissionAnimation = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeSpecialMission(mSelectCarNo, StageManager.instance.raceNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Tears down the garage before the race: it unhooks delegates, removes the scroll list,
    /// cancels pending asset loads, destroys this game object and unloads the garage atlas texture.
    /// The Init coroutines call it just before the RaceManager initializer.
    /// </summary>
    public void ReadyToRace()
    {
        RemoveAllDelegate();
        if (garageScrollList != null)
        {
            garageScrollList.RemoveScrollList();
            // With the field set to null, SpendGasComplete skips its unsubscribe if the gas bar
            // finishes afterwards.
            garageScrollList = null;
        }
        ClearAssetList();
        if (this != null)
        {
            NGUITools.Destroy(gameObject);
        }
        // The texture is unloaded and the material's reference is cleared, so the material no
        // longer points at the unloaded texture.
        Resources.UnloadAsset(atlasGarageV2.spriteMaterial.mainTexture);
        atlasGarageV2.spriteMaterial.mainTexture = null;
    }

    /// <summary>
    /// Turns off key input through mIsEnableKey, destroys the item selection widgets, hides the buy
    /// panel and may start the gas bar. It then holds for 0.5 seconds, so callers that yield on it
    /// wait that long before ReadyToRace.
    /// </summary>
    private IEnumerator StartGasConsumeEffect()
    {
        mIsEnableKey = false;
        if (mItemSelectTableList != null)
        {
            foreach (var item in mItemSelectTableList)
            {
                if (item != null)
                {
                    NGUITools.Destroy(item);
                }
            }
            mItemSelectTableList.Clear();
        }
        // Both lists end as null, not just empty, whether or not they held items.
        mItemSelectTableList = null;
        if (mItemTableList != null)
        {
            foreach (var item2 in mItemTableList)
            {
                if (item2 != null)
                {
                    NGUITools.Destroy(item2);
                }
            }
            mItemTableList.Clear();
        }
        mItemTableList = null;
        NGUITools.SetActive(panelBuyItem.gameObject, false);
        // The gas bar runs for owned cars, and also in Bluetooth and practice modes even when rent
        // mode is set; in those modes the car is still looked up as a player car by mSelectCarNo.
        if (!mIsRentMode || GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
        {
            var playerCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
            // The car's key 722 and key 724 values are passed to SpendGasBar together with
            // mCurRemainGas.
            var propTable = playerCarInfo.GetPropTable(722);
            var propTable2 = playerCarInfo.GetPropTable(724);
            // SpendGasComplete is subscribed before the bar starts, so the completion event can
            // reach it; it removes itself when called.
            garageScrollList.spendGasSuccess += SpendGasComplete;
            garageScrollList.SpendGasBar(propTable, propTable2, mCurRemainGas, mSelectCarNo);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Unsubscribes itself from spendGasSuccess, so each subscription made in StartGasConsumeEffect
    /// is handled once.
    /// </summary>
    public void SpendGasComplete()
    {
        if (garageScrollList != null)
        {
            garageScrollList.spendGasSuccess -= SpendGasComplete;
        }
    }

    /// <summary>
    /// Always sets isForceRace. Pending asset bundle requests are reset and the load list is
    /// cleared only when at least one request is pending.
    /// </summary>
    private void ClearAssetList()
    {
        isForceRace = true;
        if (AssetBundleManager.instance.numOfPendingRequest > 0)
        {
            AssetBundleManager.instance.resetPendingReq();
            AssetBundleManager.instance.loadAssetList.Clear();
        }
    }
}
