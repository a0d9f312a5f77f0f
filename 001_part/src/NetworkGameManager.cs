/*
 * Coordinates two-device Bluetooth races over Unity's legacy networking. A singleton component
 * receives [RPC] calls from the peer for the handshake, track settings, race start, countdown,
 * timing, pause and forced stop. OnBlueToothConnected exchanges nicknames and versions and counts
 * matching peers. OnStartRaceClicked and OnCountDownStart collect per-peer reports and raise
 * readyToLoadTrack and readyToCount once the reports reach otherPlayerCounter, for other code to
 * poll. SetRaceStartTime and OnRaceFinished record times per NetworkViewID. RemoveLastRaceDatas
 * clears per-race state between races, while RemoveLocalNetwork also stops the Bluetooth plugin,
 * disconnects and resets the peer count.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// Pairs an IP string with a NetworkViewID.
/// </summary>
public class NetConnectionInfo
{
    public string ip;
    public NetworkViewID nvid;
    public NetConnectionInfo(string _ip, NetworkViewID _nvid)
    {
        ip = _ip;
        nvid = _nvid;
    }
};

public class NetworkGameManager : MonoBehaviour
{
    /// <summary>
    /// Compared with the peer's version in OnBlueToothConnected; any difference ends the handshake
    /// through OnVersionMisMatch.
    /// </summary>
    public const int versionOfBlueToothGame = 0;
    public NetworkView _networkView;
    public NetworkViewID myCarNVID;
    private static NetworkGameManager m_instance;
    /// <summary>
    /// Counts peers that passed the version check. It rises once per matching handshake, is reset
    /// only by RemoveLocalNetwork, and both ready flags compare against it.
    /// </summary>
    public int otherPlayerCounter;
    public bool readyToCount;
    /// <summary>
    /// Counts the OnCountDownStart calls received this race; readyToCount turns true when it equals
    /// otherPlayerCounter.
    /// </summary>
    int readyToCount_cnt;
    public bool readyToLoadTrack;
    public string hostName;
    public string guestName;
    public List<RaceCarData> otherCarDatas;
    /// <summary>
    /// Keyed by the peer's NetworkViewID. Dictionary.Add throws on a repeated key, so each peer can
    /// report only once per race until RemoveLastRaceDatas runs.
    /// </summary>
    public Dictionary<NetworkViewID, float> otherRaceStartTimes;
    public Dictionary<NetworkViewID, float> otherRaceRecords;
    public bool clientGoToCarSelect;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static NetworkGameManager instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// The first instance registers itself and creates the collections. Any later instance destroys
    /// its whole GameObject, so the registered object keeps the session state.
    /// </summary>
    void Init()
    {
        if (m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(m_instance);

            otherCarDatas = new List<RaceCarData>();
            otherRaceStartTimes = new Dictionary<NetworkViewID, float>();
            otherRaceRecords = new Dictionary<NetworkViewID, float>();
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

    public void SetLocalNetwork(string type, object target)
    {
        // Allocates a fresh view ID for the local car.
        myCarNVID = (NetworkViewID)Network.AllocateViewID();

    }

    /// <summary>
    /// Stops Bluetooth discovery and the plugin and disconnects, then resets every per-session
    /// field, including otherPlayerCounter, so a new connection starts from zero peers.
    /// </summary>
    public void RemoveLocalNetwork()
    {
        LostPolygon.AndroidBluetoothMultiplayer.AndroidBluetoothMultiplayer.StopDiscovery();
        LostPolygon.AndroidBluetoothMultiplayer.AndroidBluetoothMultiplayer.Stop();
        Network.Disconnect();

        otherCarDatas = null;
        otherRaceStartTimes = null;
        otherRaceRecords = null;

        otherCarDatas = new List<RaceCarData>();
        otherRaceStartTimes = new Dictionary<NetworkViewID, float>();
        otherRaceRecords = new Dictionary<NetworkViewID, float>();

        otherPlayerCounter = 0;
        readyToCount = false;
        readyToCount_cnt = 0;
        readyToLoadTrack = false;
        clientGoToCarSelect = false;
    }

    /// <summary>
    /// Resets only per-race state. otherPlayerCounter, the names and clientGoToCarSelect survive,
    /// so the same peers can race again.
    /// </summary>
    public void RemoveLastRaceDatas()
    {
        otherCarDatas.Clear();
        otherRaceStartTimes.Clear();
        otherRaceRecords.Clear();

        otherCarDatas = null;
        otherRaceStartTimes = null;
        otherRaceRecords = null;

        otherCarDatas = new List<RaceCarData>();
        otherRaceStartTimes = new Dictionary<NetworkViewID, float>();
        otherRaceRecords = new Dictionary<NetworkViewID, float>();

        readyToCount = false;
        readyToCount_cnt = 0;
        readyToLoadTrack = false;
    }


    /// <summary>
    /// The guest calls this on the host with its name and version. The host records both names,
    /// updates the UI and calls it back on Others with its own name and version. The guest only
    /// records names and does not reply, so the exchange ends after one round trip. On a mismatch
    /// the host still replies, which makes the guest see a mismatch too and disconnect.
    /// </summary>
    [RPC]
    public void OnBlueToothConnected(string other_name, int other_version)
    {
        // Needs a live BlueTooth(Clone) object carrying UIBlueToothMain; otherwise this line
        // throws.
        UIBlueToothMain ui = GameObject.Find("BlueTooth(Clone)").GetComponent<UIBlueToothMain>();

        if (other_version != versionOfBlueToothGame)
        {

            if (Network.isServer)
            {
                ui.OnVersionMisMatch();
                _networkView.RPC("OnBlueToothConnected", RPCMode.Others, DataManager.instance.playerNickName, versionOfBlueToothGame);
            }
            else
            {
                ui.OnVersionMisMatch();
                LostPolygon.AndroidBluetoothMultiplayer.AndroidBluetoothMultiplayer.Stop();
                LostPolygon.AndroidBluetoothMultiplayer.AndroidBluetoothMultiplayer.StopDiscovery();
                Network.Disconnect();
            }
        }
        else
        {
            otherPlayerCounter++;

            // Listening stops as soon as the first matching peer is counted; a later handshake
            // that raises the count to 2 does not call it again.
            if (NetworkGameManager.instance.otherPlayerCounter == 1)
            {
                LostPolygon.AndroidBluetoothMultiplayer.AndroidBluetoothMultiplayer.StopListening();
            }

            if (Network.isServer)
            {
                hostName = DataManager.instance.playerNickName;
                guestName = other_name;
                ui.OnGuestEnter(other_name);
                _networkView.RPC("OnBlueToothConnected", RPCMode.Others, DataManager.instance.playerNickName, versionOfBlueToothGame);
            }
            else
            {
                hostName = other_name;
                guestName = DataManager.instance.playerNickName;
                ui.SetHostName(other_name);
            }
        }

    }

    /// <summary>
    /// While the Bluetooth UI is present, only the guest applies the host's settings to it. Once
    /// that UI is gone, both roles write them straight into PracticeManager.instance.
    /// </summary>
    [RPC]
    public void OnBlueToothMapSetting(int trackNo, int lapCnt, int weather, int road, int obstacle, int direction)
    {
        GameObject go = GameObject.Find("BlueTooth(Clone)");
        if (go != null)
        {
            UIBlueToothMain ui = go.GetComponent<UIBlueToothMain>();

            if (Network.isServer)
            {
            }
            else
            {
                ui.SetGuestMapData(trackNo, lapCnt, weather, road, obstacle, direction);
            }
        }
        else
        {
            PracticeManager.instance.trackNo = trackNo;
            PracticeManager.instance.lapCnt = lapCnt;
            PracticeManager.instance.weather = weather;
            PracticeManager.instance.road = road;
            PracticeManager.instance.obstacle = obstacle;
            PracticeManager.instance.direction = direction;
        }
    }

    /// <summary>
    /// The guest mirrors the host's Next click on the UI; without the UI, the request is kept in
    /// clientGoToCarSelect for other code to poll.
    /// </summary>
    [RPC]
    public void OnBlueToothNextButton()
    {
        GameObject go = GameObject.Find("BlueTooth(Clone)");
        if (go != null)
        {
            UIBlueToothMain ui = go.GetComponent<UIBlueToothMain>();

            if (Network.isServer)
            {
            }
            else
            {
                ui.OnNextButtonClicked();
            }
        }
        else
        {
            clientGoToCarSelect = true;
        }
    }

    /// <summary>
    /// Builds a RaceCarData for the sender from the local car and level-stat tables, so this device
    /// must hold the sender's car number and level or the dictionary lookups throw
    /// KeyNotFoundException. readyToLoadTrack turns true once the entries reach otherPlayerCounter;
    /// with one peer, the first call sets it.
    /// </summary>
    [RPC]
    public void OnStartRaceClicked(NetworkViewID other_nvid, int other_carNo, int other_dirverNo, int other_carLv,  int other_mechanicNo, string other_nickName)
    {
        Dictionary<short, game_car_info> carTable = DataManager.instance.carTableDic;
        game_car_info carInfo = carTable[(short)other_carNo];
        Dictionary<short, game_car_level_stat_info> temp = carInfo.GetLevelStatTableInfo().GetLevelStatTable();
        game_car_level_stat_info statInfo = temp[(short)other_carLv];

        RaceCarData other_raceData = new RaceCarData(other_carNo, carInfo, statInfo, other_dirverNo, other_mechanicNo, string.Empty, 1, 1,100);
        other_raceData.nvid = other_nvid;
        other_raceData.userName = other_nickName;

        otherCarDatas.Add(other_raceData);

        if (otherCarDatas.Count >= otherPlayerCounter)
        {
            readyToLoadTrack=true;
        }
    }

    [RPC]
    public void OnCountDownStart()
    {
        // Uses ==, so the flag is set exactly when the last peer reports. With otherPlayerCounter
        // 1 the first call sets it, and later calls leave it true.
        readyToCount_cnt++;

        if (readyToCount_cnt == otherPlayerCounter)
        {
            readyToCount = true;
        }
    }

    [RPC]
    public void SetRaceStartTime(NetworkViewID other_nvid, float other_time)
    {
        otherRaceStartTimes.Add(other_nvid, other_time);
    }

    /// <summary>
    /// Records the peer's finish time and stops the local car as soon as any peer finishes; needs a
    /// GameLogic object with BaseGameLogic.
    /// </summary>
    [RPC]
    public void OnRaceFinished(NetworkViewID other_nvid, float other_raceTime)
    {
        otherRaceRecords.Add(other_nvid, other_raceTime);

        BaseGameLogic gl = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
        gl.StopMyCar();
    }

    /// <summary>
    /// Mirrors a pause toggle from the peer; with no GameUIHandler present, the call is ignored.
    /// </summary>
    [RPC]
    public void OnPause(bool turnOn)
    {
        GameUIHandler ui = FindObjectOfType<GameUIHandler>();

        if (ui == null)
        {
            return;
        }

        if (turnOn)
        {
            ui.OnPause();
        }
        else
        {
            ui.OnPauseClose();
        }
    }

    /// <summary>
    /// Ends the race on the UI and then clears the race data. When no GameUIHandler exists it
    /// returns early and the race data is left untouched.
    /// </summary>
    [RPC]
    public void OnForceStopInGame()
    {
        GameUIHandler ui = FindObjectOfType<GameUIHandler>();

        if (ui == null)
        {
            return;
        }
        else
        {
            ui.OnRaceEnd();
        }
        instance.RemoveLastRaceDatas();
    }
}
