using System;
using System.IO;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the example host does: the server stand-in on a free loopback port, the setting pointed at
/// it, a fresh engine and data folder, and the first scene object, GameManager.
/// </summary>
public static class GameHost
{
    static GameServer server;

    public static GameServer Server
    {
        get
        {
            if (server == null) { server = new GameServer(); server.Start(0); }
            return server;
        }
    }

    public static void Reset(string serverUrl = null)
    {
        EngineLoop.Reset();
        lock (Server.Requests) { Server.Requests.Clear(); Server.Results.Clear(); }
        Server.Compress = false;
        IABManager.answerPaid = false;
        // A fresh program holds no pause of an earlier test's race.
        BaseGameLogic.pauseReady = false;
        GlobalEventController.isGamePaused = false;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl ?? Server.BaseUrl);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    public static GameManager Start()
    {
        return new GameObject("GameManager").AddComponent<GameManager>();
    }

    /// <summary>Boots to the lobby and fails if it does not get there.</summary>
    public static void Boot()
    {
        Reset();
        Start();
        Assert.True(RunUntil(() => LoadMenuManager.instance.currentMenu != null), "the boot did not reach the lobby");
    }

    /// <summary>Runs frames, giving the loopback requests time to answer, until the condition holds.</summary>
    public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (done()) return true;
            EngineLoop.Step();
            if (i % 10 == 0) Thread.Sleep(1);
        }
        return done();
    }

    public static void Frames(int n)
    {
        RunUntil(() => false, n);
    }

    /// <summary>The race scene's track, laid out as the scene would hold it each time the race scene loads.</summary>
    public static void LayOutTrack()
    {
        GameObject layout = new GameObject("TrackLayout");
        UnityEngine.Object.DontDestroyOnLoad(layout);
        layout.AddComponent<TrackLayout>();
    }

    /// <summary>Car number car crosses the track's lap triggers in order, each named LapCounter and its nav point (0 = the line).</summary>
    public static void Cross(int car, params int[] navs)
    {
        foreach (int nav in navs)
            GameObject.Find("Car" + car + "/LogicCollider").SendMessage("OnTriggerEnter", GameObject.Find("Track/LapCounter" + nav).GetComponent<BoxCollider>());
    }
}

/// <summary>The track's ground under the cars (the stand-in's ground ray hits nothing); counts the physics steps.</summary>
public class TrackGround : MonoBehaviour
{
    public int fixedSteps;

    void LateUpdate()
    {
        foreach (CarBaseLogic car in FindObjectsOfType<CarBaseLogic>())
            car.carGrounded = true;
    }

    void FixedUpdate()
    {
        fixedSteps++;
    }
}

/// <summary>What the race scene's art holds: its track.</summary>
public class TrackLayout : MonoBehaviour
{
    /// <summary>
    /// The fast path round a ring of radius 50 and the slow one the other way, the second
    /// grid slot beside the first, the scene's corners and the minimap's corners.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName != "Race") return;
        for (int i = 0; i < 8; i++)
        {
            float a = i * Mathf.PI * 2 / 8;
            GameObject.Find("AIManager/FastWaypoints/WP" + i).transform.position = new Vector3(Mathf.Cos(a) * 50, 0, Mathf.Sin(a) * 50);
            GameObject.Find("AIManager/SlowWaypoints/WP" + i).transform.position = new Vector3(Mathf.Cos(-a) * 50, 0, Mathf.Sin(-a) * 50);
        }
        GameObject.Find("Track/Spawner/RaceSpawn2").transform.position = new Vector3(0, 0, 4);
        GameObject.Find("SceneTopLeft").transform.position = new Vector3(-60, 0, -60);
        GameObject.Find("SceneBottomRight").transform.position = new Vector3(60, 0, 60);
        GameObject.Find("Hud/HUD_UI/ui_object_MiniMap/UI_hud_MiniMap_ExtentsTopLeft").transform.localPosition = new Vector3(-100, 100, 0);
        GameObject.Find("Hud/HUD_UI/ui_object_MiniMap/UI_hud_MiniMap_ExtentsBottomRight").transform.localPosition = new Vector3(100, -100, 0);
        GameObject.Find("Track").AddComponent<TrackGround>();
    }
}
