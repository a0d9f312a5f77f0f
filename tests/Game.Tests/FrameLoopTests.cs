/*
 * These tests drive the program one EngineLoop.Step at a time and read its state between frames.
 * The first starts a race countdown and checks which digit object is active on each frame. The
 * second feeds touch paths through Input.SetTouches and checks the lineup's yaw after each swipe.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameLoopTests
{
    [Fact]
    public void RaceCountdownShowsThreeTwoOneGoAsFramesPass()
    {
        GameHost.Reset();
        var countdown = GameObject.Find("RaceCountdown").AddComponent<UIRaceCountdownHandler>();
        EngineLoop.Step();
        countdown.StartCountdown();

        var shown = new List<string>();
        // 180 frames give the countdown room to show every stage and then hide GO.
        for (int frame = 0; frame < 30 * 6; frame++)
        {
            EngineLoop.Step();
            string now = countdown.displayRaceCountdown3GO.activeSelf ? "3"
                : countdown.displayRaceCountdown2GO.activeSelf ? "2"
                : countdown.displayRaceCountdown1GO.activeSelf ? "1"
                : countdown.displayRaceCountdownGo.activeSelf ? "Go" : null;
            // A label is added only when it differs from the last one kept, so "3" shown over many
            // frames is recorded once, and frames with nothing active add nothing.
            if (now != null && (shown.Count == 0 || shown[shown.Count - 1] != now)) shown.Add(now);
        }

        Assert.Equal(new[] { "3", "2", "1", "Go" }, shown);
        Assert.False(countdown.displayRaceCountdownGo.activeSelf);
    }

    [Fact]
    public void LineupTurnsAQuarterOnAHorizontalSwipe()
    {
        GameHost.Boot();
        UIMain main = LoadMenuManager.instance.currentMenu.GetComponent<UIMain>();
        MiniGestureRecognizer gesture = main.m_rotateMgr;
        GameHost.Frames(2);
        float start = gesture.transform.localRotation.eulerAngles.y;

        Swipe(new Vector2(0, 10), new Vector2(0, 40));
        // The vertical swipe must leave the yaw unchanged to one decimal place.
        Assert.Equal(start, gesture.transform.localRotation.eulerAngles.y, 1);

        Swipe(new Vector2(-10, 0), new Vector2(-40, 0));
        GameHost.Frames(90);
        // The modulo keeps the bounds in the 0 to 360 range that eulerAngles returns, so with
        // start 0 the yaw must end between 89 and 91.
        Assert.InRange(gesture.transform.localRotation.eulerAngles.y, (start + 89) % 360, (start + 91) % 360);

        // A slow swipe, under 15 pixels a frame, turns it once it has gone far enough.
        Swipe(new Vector2(-5, 0), new Vector2(-15, 0), new Vector2(-25, 0));
        GameHost.Frames(90);
        Assert.InRange(gesture.transform.localRotation.eulerAngles.y, (start + 179) % 360, (start + 181) % 360);
    }

    /// <summary>
    /// Each offset becomes one Moved frame, then a Stationary frame at the last point, then a frame
    /// with no touch. Only position changes between the steps, because deltaPosition is always (1,
    /// 0).
    /// </summary>
    static void Swipe(params Vector2[] path)
    {
        // Offsets are taken from the screen centre, which is (640, 360) with Screen's default 1280
        // by 720.
        Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
        foreach (Vector2 step in path)
        {
            Input.SetTouches(new Touch { position = at + step, deltaPosition = new Vector2(1, 0), phase = TouchPhase.Moved });
            EngineLoop.Step();
        }
        Input.SetTouches(new Touch { position = at + path[path.Length - 1], deltaPosition = Vector2.zero, phase = TouchPhase.Stationary });
        EngineLoop.Step();
        Input.SetTouches();
        EngineLoop.Step();
    }
}
