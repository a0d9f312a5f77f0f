/*
 * Singleton component that picks quick-race reward tiers from WinCount and starts a quick race on
 * the server. InitQuickRaceManager copies three reward types and three counts from DataManager's
 * game config, and it must run before the reward getters return meaningful values. Tiers cycle
 * every nine wins in blocks of three: _3, then _6, then _9. RequestQuickRace sends the chosen car,
 * its level and the lineup road type. On success it sets GameManager flags, updates DataManager,
 * decompresses ghost data through Decompress and hands everything to
 * RaceManager.instance.InitializeQuickRace.
 */
using UnityEngine;
using System;
using System.IO;
using tellalix;
using tellalix.protocol;

using ICSharpCode.SharpZipLib.BZip2;

public class QuickRaceManager : MonoBehaviour
{
    private static QuickRaceManager m_instance;

    // Max Win Count After Get Reward
    public int WinCount;

    // Capacity And Type
    public int RewardType_3;
    public int RewardType_6;
    public int RewardType_9;

    // Detail Amount
    public int RewardCnt_3;
    public int RewardCnt_6;
    public int RewardCnt_9;

    public static QuickRaceManager instance
    {
        get
        {
            return m_instance;
        }
    }

    void Start()
    {
        if (m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(m_instance);
        }
        else
        {
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must run after DataManager.instance.gameConfigInfo is loaded. The _3, _6 and _9 fields take
    /// the GEMVIRTUAL, OIL and GOLD config values, and the Cnt fields take their MAX counterparts.
    /// </summary>
    public void InitQuickRaceManager()
    {
        RewardType_3 = DataManager.instance.gameConfigInfo.GetPropTable((short)game_config_info_PropKey.CONFIG_FAMEQUICKRACE_GEMVIRTUAL);
        RewardType_6 = DataManager.instance.gameConfigInfo.GetPropTable((short)game_config_info_PropKey.CONFIG_FAMEQUICKRACE_OIL);
        RewardType_9 = DataManager.instance.gameConfigInfo.GetPropTable((short)game_config_info_PropKey.CONFIG_FAMEQUICKRACE_GOLD);

        RewardCnt_3 = DataManager.instance.gameConfigInfo.GetPropTable((short)game_config_info_PropKey.CONFIG_FAMEQUICKRACE_MAXGEMVIRTUAL);
        RewardCnt_6 = DataManager.instance.gameConfigInfo.GetPropTable((short)game_config_info_PropKey.CONFIG_FAMEQUICKRACE_MAXOIL);
        RewardCnt_9 = DataManager.instance.gameConfigInfo.GetPropTable((short)game_config_info_PropKey.CONFIG_FAMEQUICKRACE_MAXGOLD);
    }

    /// <summary>
    /// Returns the tier for the next win. WinCount 0 to 2 gives _3, 3 to 5 gives _6, 6 to 8 gives
    /// _9, and 9 wraps back to _3. A negative WinCount gives a negative remainder in C# and falls
    /// through to 0.
    /// </summary>
    public int GetCurrentRewardType()
    {
        if (WinCount == 0)
        {
            return RewardType_3;
        }

        switch (WinCount % 9)
        {
            case 6:
            case 7:
            case 8:
                return RewardType_9;

            case 0:
            case 1:
            case 2:
                return RewardType_3;

            case 3:
            case 4:
            case 5:
                return RewardType_6;

            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns the tier of the win just earned by using WinCount - 1. WinCount 3 gives remainder 2,
    /// so RewardType_3 with RewardCnt_3; WinCount 7 gives 6, so RewardType_9. WinCount 0 yields 0
    /// with cnt 0.
    /// </summary>
    public int GetLastRewardType(out int cnt)
    {
        if (WinCount == 0)
        {
            cnt = 0;
            return 0;
        }

        switch ((WinCount - 1) % 9)
        {
            case 6:
            case 7:
            case 8:
                cnt = RewardCnt_9;
                return RewardType_9;

            case 0:
            case 1:
            case 2:
                cnt = RewardCnt_3;
                return RewardType_3;

            case 3:
            case 4:
            case 5:
                cnt = RewardCnt_6;
                return RewardType_6;

            default:
                cnt = 0;
                return 0;
        }
    }

    /// <summary>
    /// True when WinCount is a positive multiple of 3, the moment a block of three wins ends. For
    /// example, WinCount 6 is true, and GetLastRewardType then reports the _6 tier.
    /// </summary>
    public bool IsNeedRewardEffect()
    {
        if (WinCount == 0)
        {
            return false;
        }

        switch (WinCount % 9)
        {
            case 0:
            case 3:
            case 6:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Starts a quick race with the given car. The outcome arrives through OnComplete with the
    /// server result code, which is called on success and failure alike.
    /// </summary>
    public void RequestQuickRace(int mSelectCarNo , Action<int> OnComplete)
    {
        NetSender<
            gc_ls_player_race_casual_start_req,
			gc_ls_player_race_casual_start_ans
		> sender = new NetSender<gc_ls_player_race_casual_start_req, gc_ls_player_race_casual_start_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info request = sender.GetReq().GetRequestInfo();

        player_car_info carInfo = null;

        // The car must be in playerCarDictionary; otherwise carInfo stays null and the
        // GetPropTable call below throws before anything is sent.
        if(DataManager.instance.playerCarDictionary.ContainsKey((short)mSelectCarNo))
        {
           carInfo = DataManager.instance.playerCarDictionary[(short)mSelectCarNo];
        }

        int temp_CAR_LEVEL =carInfo.GetPropTable ((short)player_car_info_PropKey.PLAYER_CAR_LEVEL);
        int temp_wingNo = carInfo.GetPropTable((short)player_car_info_PropKey.PLAYER_CAR_WING);
        request.SetPropTable((short)player_request_info_PropKey.REQUEST_PLAYER_DRIVER_KEY, temp_wingNo);
        request.SetPropTable((short)player_request_info_PropKey.REQUEST_PLAYER_CAR_KEY, mSelectCarNo);

        request.SetPropTable((short)player_request_info_PropKey.REQUEST_PLAYER_CAR_LEVEL, temp_CAR_LEVEL);

        // Sends the current lineup road type as its enum value, 1 to 4.
        request.SetPropTable((short)player_request_info_PropKey.REQUEST_RUN_LINEUP_TYPE, (int)LineupManager.instance.last_pick_type);

        sender.GetReq().SetRequestInfo(request);
        sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info_PropKey.REQUEST_GEMVIRTUAL_USED, 1);

		// The start sound plays before the server answers, whatever the result.
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RACE_START);

        sender.Send((ans) =>
            {
                int result = ans.GetResult();

                if (result == (int)gc_ls_player_race_casual_start_ans_Result.PLAYER_RACE_CASUAL_START_SUCCESS)
                {
                    // These static flags mark the coming race as a player-driven quick race for
                    // other code to read.
                    GameManager.isPlayQuickRace = true;
                    GameManager.isAutoDrive = false;


                    RaceManager.raceServerKey = ans.GetAnswerInfo().GetPropTable((short)player_answer_info_PropKey.ANSWER_PLAYER_RACE_SERVERKEY);
                    DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
                    DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());

                    int teamSkillLv = ans.GetAnswerInfo().GetPropTable(prop.team_skill_lv);
                    int teamSkillDur = ans.GetAnswerInfo().GetPropTable(prop.team_skill_dur);
                    int teamSkillVol = ans.GetAnswerInfo().GetPropTable(prop.team_skill_vol);
                    int trackUniqNo = ans.GetAnswerInfo().GetPropTable(prop.track_uniq_no);
                    // Copies the item numbers into a new array, so later changes to the answer's
                    // array do not reach RaceManager.
                    short[] wing = new short[ans.GetGameItems().Length];
                    Array.Copy(ans.GetGameItems(), wing, ans.GetGameItems().Length);
                    player_ghost_play_table_info ghostInfo = new player_ghost_play_table_info(ans.GetGhostTableInfo());

                    // Only non-empty ghost data is decompressed; if Decompress fails, SetGhostInfo
                    // receives null.
                    if (ghostInfo.GetGhostInfo().Length > 0)
                    {
                        byte[] temp= Decompress(ghostInfo.GetGhostInfo());

                        ghostInfo.SetGhostInfo(temp);
                    }

                    game_car_level_stat_info carLevelStatInfo = new game_car_level_stat_info(ans.GetCarLevelStatInfo());
                    player_race_casual_other_info otherInfo = new player_race_casual_other_info(ans.GetOtherInfo());

                    // Runs only on success and passes RaceManager the car number, ghost data, team
                    // skill values, item array, level stats, other info and track number.
                    RaceManager.instance.InitializeQuickRace   ( 	mSelectCarNo, 
                                                                    ghostInfo, 
                                                                    teamSkillLv, 
                                                                    teamSkillDur, 
                                                                    teamSkillVol, 
                                                                    wing, 
                                                                    carLevelStatInfo, 
                                                                    otherInfo, 
                                                                    trackUniqNo
																);
				

				}
                OnComplete(result);
			}
		);
    }

    /// <summary>
    /// Expects a 4-byte Int32 uncompressed size, read by BinaryReader in little-endian order,
    /// followed by a BZip2 stream. A negative size or any exception returns null.
    /// </summary>
    public static byte[] Decompress(Byte[] bSource)
    {
        try
        {
            MemoryStream ms = new MemoryStream(bSource);
            BinaryReader br = new BinaryReader(ms);
            int fileSize = br.ReadInt32();
            if (fileSize < 0)
            {
                return null;
            }

            BZip2InputStream input = new BZip2InputStream(ms);

            MemoryStream output = new MemoryStream();
            byte[] buffer = new Byte[4096];
            // Reads chunks of at most 4096 bytes until the declared size is reached; for example,
            // size 10000 reads 4096, 4096 and then 1808. If the stream ends early, the partial
            // output is returned.
            int remaining = fileSize;
            while (remaining > 0)
            {
                int read = input.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                if (read <= 0)
                {
                    break;
                }
                output.Write(buffer, 0, read);
                remaining -= read;
            }

            input.Close();

            return output.ToArray();
        }
        catch (Exception)
        {
            return null;
        }
    }
}
