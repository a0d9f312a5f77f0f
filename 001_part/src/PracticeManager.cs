/*
 * Singleton component holding the settings for a practice or Bluetooth race as plain ints: track,
 * laps, weather, road, obstacle and direction. Defaults are set in Awake, and NetworkGameManager
 * overwrites them when the peer sends map settings. Helpers build a key string from the settings,
 * list tracks from DataManager.instance.trackTableDic by road type, and say whether a track allows
 * reverse direction.
 */
using UnityEngine;
using System.Collections.Generic;

using tellalix.protocol;

public class PracticeManager : MonoBehaviour
{
    private static PracticeManager m_instance;

    [HideInInspector]
    public bool isBlueToothGame = false;

    [HideInInspector]
    public int trackNo;

    [HideInInspector]
    public int lapCnt;

    [HideInInspector]
    public  int weather;

    [HideInInspector]
    public int road;

    [HideInInspector]
    public int obstacle;

    [HideInInspector]
    public int direction;

    void Start()
    {
        // Only the first component registers and persists across scenes; a duplicate stays alive
        // but is never returned by instance.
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

    void Update()
    {

    }

    public static PracticeManager instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Awake runs before Start, so every component, registered or not, starts with these defaults:
    /// three laps, sunny weather, on-road, obstacles off and normal direction.
    /// </summary>
    void Awake()
    {
        trackNo = 901;
        lapCnt = 3;
        weather = (int)current_weather_type.WEATHER_TYPE_SUNNY;
        road = (int)friction_road_value_info.RAODINFO_ONROAD;
        obstacle = (int)current_obstacle_type.OBSTACLE_OFF;
        direction = (int)track_direction_info.DIRECTION_NORMAL;
    }

    /// <summary>
    /// Concatenates the three numbers with no separator; for example, trackNo 901, weather 2 and
    /// direction 1 give "90121".
    /// </summary>
    public string GetTrackKeyString()
    {
        string keyString = trackNo.ToString() + weather.ToString() + direction.ToString();
        return keyString;
    }

    /// <summary>
    /// Returns the keys of every track whose TRACK_ROAD_TYPE equals roadType, in the dictionary's
    /// enumeration order, or an empty list when none match.
    /// </summary>
    public List<int> GetTrackNoListByRoadType(int roadType)
    {
        Dictionary<short, game_track_info> trackTableDic = DataManager.instance.trackTableDic;

        List<int> list = new List<int>();

        foreach (KeyValuePair<short, game_track_info> keyVal in trackTableDic)
        {
            if (keyVal.Value.GetPropTable((short)game_track_info_PropKey.TRACK_ROAD_TYPE) == roadType)
			{
				list.Add((int)keyVal.Key);
			}
        }

        return list;
    }

    /// <summary>
    /// Returns false for the seven listed tracks and true for any other number, including numbers
    /// absent from the track table.
    /// </summary>
    public bool IsReveseEnable(int trackNo)
    {
        switch (trackNo)
        {
            case (int)current_trackNo_Value.TRACK_NO_SKY:
            case (int)current_trackNo_Value.TRACK_NO_INFINITE: 
            case (int)current_trackNo_Value.TRACK_NO_PARAISO01:
            case (int)current_trackNo_Value.TRACK_NO_KANAI_ROWON:
            case (int)current_trackNo_Value.TRACK_NO_AKINA:
            case (int)current_trackNo_Value.TRACK_NO_IROHA_CIRCUIT:
            case (int)current_trackNo_Value.TRACK_NO_RUNNING_MAN:
                return false;
            default:
                return true;
        }
    }
}
