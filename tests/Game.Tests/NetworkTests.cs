/*
 * These tests send a clan request through ClanManager after a full boot and follow it over the
 * loopback server. They check the plain answer, a compressed answer, and an unreachable port that
 * must end in the error popup rather than in the callback.
 */
using System.Net;
using System.Net.Sockets;
using tellalix.protocol;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void AClanRequestReachesTheServerAndItsAnswerReachesTheCallback()
    {
        GameHost.Boot();
        int result = 0;

        ClanManager.instance.RequestPlayerClan(r => result = r);

        // RunUntil keeps stepping frames until the callback has set a result, so the answer can
        // arrive on a later frame.
        Assert.True(GameHost.RunUntil(() => result != 0));
        Assert.Equal(1, result);
        Assert.Equal("STAND-IN CLAN", ClanManager.instance.mClanName);
        lock (GameHost.Server.Requests)
            Assert.Contains(GameHost.Server.Requests, r => r is gc_ls_player_clan_req);
    }

    [Fact]
    public void ACompressedAnswerIsUnpackedBeforeTheCallback()
    {
        GameHost.Boot();
        // Compression is switched on only after Boot, so the boot traffic is plain and the clan
        // answer is packed.
        GameHost.Server.Compress = true;
        int result = 0;

        ClanManager.instance.RequestPlayerClan(r => result = r);

        Assert.True(GameHost.RunUntil(() => result != 0));
        Assert.Equal(1, result);
        Assert.Equal("STAND-IN CLAN", ClanManager.instance.mClanName);
    }

    [Fact]
    public void ARequestToAnAddressWhereNothingListensReachesTheErrorHandler()
    {
        GameHost.Boot();
        // Port 0 makes the system pick a free port. Stopping the listener then leaves nothing
        // listening there for lobbyPort.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        AuthConnector.instance.lobbyPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        bool answered = false;
        UILabel popup = RequestErrorHandler.instance.transform.Find("ErrorPopup/Label").GetComponent<UILabel>();
        // The label is cleared first so that the wait ends only on text set by this request's
        // failure.
        popup.text = "";

        ClanManager.instance.RequestPlayerClan(r => answered = true);

        Assert.True(GameHost.RunUntil(() => popup.text != ""));
        Assert.Equal("ERROR_NETWORK_UNSTABLE", popup.text);
        Assert.False(answered);
    }
}
