/*
 * Keeps the player's lineup as four car numbers, one per road type: on-road, off-road and their
 * rain variants. It lives in a singleton that persists across scenes. SetLineupInfo loads the four
 * numbers from a server lineup record. RequestSetLineup sends the current four back, first
 * replacing any car the garage does not hold with 0, and stores the server's lineup on success.
 * last_pick_type chooses which slot GetSelectedCarNo, SetSelectedCarNo and GetPickTypeString act
 * on, so it must be set before those calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tellalix.protocol;


public class LineupManager : MonoBehaviour
{
    /// <summary>
    /// Values start at 1, so an unset roadType (0) matches no member and the switches below fall to
    /// their default cases: GetSelectedCarNo returns 0, SetSelectedCarNo does nothing and
    /// GetPickTypeString returns "error".
    /// </summary>
    public enum roadType
    {
        ON = 1,
        OFF = 2,
        ONRAIN = 3,
        OFFRAIN = 4,
    }

    /// <summary>
    /// Set only by the first component's Start, so instance is null until that Start has run, even
    /// after Awake.
    /// </summary>
    private static LineupManager m_instance;

    [HideInInspector]
    public int onload_carNo;

    [HideInInspector]
    public int offload_carNo;

    [HideInInspector]
    public int onload_rain_carNo;

    [HideInInspector]
    public int offload_rain_carNo;

    [HideInInspector]
    public roadType last_pick_type;

    /// <summary>
    /// Null until SetLineupInfo runs or RequestSetLineup succeeds. It is not rebuilt from the four
    /// int fields, which can drift from it after local edits.
    /// </summary>
    private player_lineup_car_info m_lineupCarInfo;

    public List<int> selectCarSpecList = new List<int>();

    public player_lineup_car_info lineupCarInfo
    {
        get
        {
            return m_lineupCarInfo;
        }
    }

    void Start()
    {
        // A later duplicate component is neither registered nor destroyed. It keeps its own
        // fields, instance never returns it, and its last_pick_type stays 0.
        if (m_instance == null)
        {
            m_instance = this;
            last_pick_type = roadType.ON;
            // Keeps the registered manager alive across scene loads so the chosen lineup survives.
            DontDestroyOnLoad(m_instance);
        }
        else
        {
            return;
        }
    }

    void Update()
    {

    }

    public static LineupManager instance
    {
        get { return m_instance; }
    }

    void Awake()
    {

    }

    /// <summary>
    /// Copies the four slot car numbers from the server record into the int fields, then keeps a
    /// separately constructed player_lineup_car_info built from the same record.
    /// </summary>
    public void SetLineupInfo(player_lineup_car_info info)
    {
        onload_carNo = info.GetPropTable((short)player_lineup_car_info_PropKey.LINEUP_ONLOAD_CAR_NO);
        offload_carNo = info.GetPropTable((short)player_lineup_car_info_PropKey.LINEUP_OFFLOAD_CAR_NO);
        onload_rain_carNo = info.GetPropTable((short)player_lineup_car_info_PropKey.LINEUP_ONLOAD_RAIN_CAR_NO);
        offload_rain_carNo = info.GetPropTable((short)player_lineup_car_info_PropKey.LINEUP_OFFLOAD_RAIN_CAR_NO);

        m_lineupCarInfo = new player_lineup_car_info(info);
    }

    public void RequestSetLineup(Action<int> OnComplete)
    {
        NetSender<
            gc_ls_player_lineup_car_req,
            gc_ls_player_lineup_car_ans
        > sender = new NetSender<gc_ls_player_lineup_car_req, gc_ls_player_lineup_car_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info_PropKey.REQUEST_GEMVIRTUAL_USED, 1);

        bool lineupCarCheck = GarageDataManager.instance.IsExistCar((short)onload_carNo) &&
                              GarageDataManager.instance.IsExistCar((short)offload_carNo) &&
                              GarageDataManager.instance.IsExistCar((short)onload_rain_carNo) &&
                              GarageDataManager.instance.IsExistCar((short)offload_rain_carNo);

        // Each slot whose car number IsExistCar rejects is reset to 0 in the local field before
        // sending. For example, onload_carNo 12 with no such car in the garage is sent as 0 and
        // stays 0 even if the request then fails.
        if (GarageDataManager.instance.IsExistCar((short)onload_carNo) == false)
        {
            onload_carNo = 0;
        }
        if (GarageDataManager.instance.IsExistCar((short)offload_carNo) == false)
        {
            offload_carNo = 0;
        }
        if (GarageDataManager.instance.IsExistCar((short)onload_rain_carNo) == false)
        {
            onload_rain_carNo = 0;
        }
        if (GarageDataManager.instance.IsExistCar((short)offload_rain_carNo) == false)
        {
            offload_rain_carNo = 0;
        }

        // The four slots go out as separate request properties under the lineup property keys.
        sender.GetReq().GetRequestInfo().SetPropTable((short)player_lineup_car_info_PropKey.LINEUP_ONLOAD_CAR_NO, onload_carNo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)player_lineup_car_info_PropKey.LINEUP_OFFLOAD_CAR_NO, offload_carNo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)player_lineup_car_info_PropKey.LINEUP_ONLOAD_RAIN_CAR_NO, onload_rain_carNo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)player_lineup_car_info_PropKey.LINEUP_OFFLOAD_RAIN_CAR_NO, offload_rain_carNo);

        // On success only m_lineupCarInfo is replaced by the server's answer, and the int fields
        // keep the values sent. OnComplete receives the raw result code on success and failure
        // alike.
        sender.Send((answer) =>
        {
            gc_ls_player_lineup_car_ans ans = (gc_ls_player_lineup_car_ans)answer;

            int result = ans.GetResult();
            if (result == (int)gc_ls_player_lineup_car_ans_Result.PLAYER_LINEUP_CAR_SUCEESS)
            {
                m_lineupCarInfo = new player_lineup_car_info(ans.GetLineupCarInfo());
            }

            OnComplete(result);
        });
    }

    /// <summary>
    /// Reads the slot chosen by last_pick_type; for example, last_pick_type OFFRAIN returns
    /// offload_rain_carNo.
    /// </summary>
    public int GetSelectedCarNo()
    {
        switch (last_pick_type)
        {
            case roadType.ON:
                return onload_carNo;
            case roadType.OFF:
                return offload_carNo;
            case roadType.ONRAIN:
                return onload_rain_carNo;
            case roadType.OFFRAIN:
                return offload_rain_carNo;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Changes only the local slot for last_pick_type; the server sees the change only after
    /// RequestSetLineup.
    /// </summary>
    public void SetSelectedCarNo(int carNo)
    {
        switch (last_pick_type)
        {
            case roadType.ON:
                onload_carNo = carNo;
                break;
            case roadType.OFF:
                offload_carNo = carNo;
                break;
            case roadType.ONRAIN:
                onload_rain_carNo = carNo;
                break;
            case roadType.OFFRAIN:
                offload_rain_carNo = carNo;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the localized label for the current slot, looked up by the keys ONROAD, OFFROAD,
    /// ONROAD_RAIN and OFFROAD_RAIN.
    /// </summary>
    public string GetPickTypeString()
    {
        switch (last_pick_type)
        {
            case roadType.ON:
                return Localization.Localize("ONROAD");
            case roadType.OFF:
                return Localization.Localize("OFFROAD");
            case roadType.ONRAIN:
                return Localization.Localize("ONROAD_RAIN");
            case roadType.OFFRAIN:
                return Localization.Localize("OFFROAD_RAIN");
            default:
                return "error";
        }
    }

    /// <summary>
    /// True when carNo fills any of the four slots, regardless of last_pick_type. Because cleared
    /// slots hold 0, IsLineupCars(0) is true whenever any slot was reset by RequestSetLineup or set
    /// to 0.
    /// </summary>
    public bool IsLineupCars(int carNo)
    {
        bool result = (carNo == onload_carNo || carNo == offload_carNo ||
                        carNo == onload_rain_carNo || carNo == offload_rain_carNo);
        return result;
    }
}
