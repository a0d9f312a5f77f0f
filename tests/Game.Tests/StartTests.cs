/*
 * Boots the game in three ways: a normal start that reaches the main menu with the seed player, a
 * start against a closed port that ends in the network error popup, and a restart that reads back
 * saved settings.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootReachesTheLobbyWithTheSeedPlayer()
    {
        GameHost.Boot();

        Assert.Equal("Player", DataManager.instance.playerNickName);
        Assert.Equal(50000, DataManager.instance.playerCoin);
        Assert.NotNull(LoadMenuManager.instance.currentMenu.GetComponent<UIMain>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WithNoServerTheBootEndsInTheErrorPopup()
    {
        // Port 0 lets the OS pick a free port, and stopping the listener at once leaves nothing
        // listening there, so requests fail.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        GameHost.Reset("http://127.0.0.1:" + closedPort + "/");
        GameHost.Start();

        UILabel popup = null;
        // Each poll stores the label in popup for the asserts below.
        Assert.True(GameHost.RunUntil(() => (popup = RequestErrorHandler.instance.transform.Find("ErrorPopup/Label").GetComponent<UILabel>()).text != ""));
        Assert.Equal("ERROR_NETWORK_UNSTABLE", popup.text);
        Assert.True(popup.transform.parent.gameObject.activeSelf);
        Assert.Null(LoadMenuManager.instance.currentMenu);
    }

    [Fact]
    public void SettingsSavedAreReadBackAfterARestart()
    {
        GameHost.Boot();
        GameSettings.instance.user_settings_MusicVolume = 0.25f;
        GameSettings.instance.MPH = true;
        GameSettings.instance.SavePrefs();
        string data = Application.persistentDataPath;

        EngineLoop.Reset();
        // The restarted game must read from the folder the prefs were saved to.
        Application.persistentDataPath = data;
        GameHost.Start();
        GameHost.Frames(2);

        Assert.Equal(0.25f, GameSettings.instance.user_settings_MusicVolume);
        Assert.True(GameSettings.instance.MPH);
    }
}
