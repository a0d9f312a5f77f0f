/*
 * These tests check that protocol messages come back unchanged after being written and read. Bytes
 * serializes a message into memory and asserts that Size() matches the bytes written. Read builds
 * a fresh message of the same type and deserializes those bytes into it. Each test fills nested
 * infos, text tables, arrays or keyed tables and compares the values read back.
 */
using System.IO;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Xunit;

public class ProtocolTests
{
    /// <summary>
    /// Size() must equal the stream length, which catches any field that Size and Serialize count
    /// differently.
    /// </summary>
    static byte[] Bytes(IObjectBase message)
    {
        var stream = new MemoryStream();
        Assert.True(message.Serialize(stream));
        Assert.Equal(message.Size(), (int)stream.Length);
        return stream.ToArray();
    }

    /// <summary>
    /// The new() constraint lets Read create an empty message of the same type to deserialize into.
    /// </summary>
    static T Read<T>(byte[] bytes) where T : IObjectBase, new()
    {
        var message = new T();
        Assert.True(message.Deserialize(new MemoryStream(bytes)));
        return message;
    }

    [Fact]
    public void LoginAnswerWithNestedInfoAndTextsRoundTrips()
    {
        var answer = new gc_ls_player_login_ans();
        answer.SetResult(1);
        // A negative number, non-ASCII text and an empty string test sign handling, multibyte text
        // and zero-length text.
        answer.GetAnswerInfo().SetPropTable(tellalix.prop.nickname, 7);
        answer.GetAnswerInfo().SetPropTable(tellalix.prop.server_key, -3);
        answer.SetTextTable(tellalix.prop.nickname, "드라이버 one");
        answer.SetTextTable(tellalix.prop.server_key, "");

        var back = Read<gc_ls_player_login_ans>(Bytes(answer));

        Assert.Equal(1, back.GetResult());
        Assert.Equal(7, back.GetAnswerInfo().GetPropTable(tellalix.prop.nickname));
        Assert.Equal(-3, back.GetAnswerInfo().GetPropTable(tellalix.prop.server_key));
        Assert.Equal("드라이버 one", back.GetTextTable(tellalix.prop.nickname));
        Assert.Equal("", back.GetTextTable(tellalix.prop.server_key));
    }

    [Fact]
    public void ArraysAndNestedRequestInfoRoundTrip()
    {
        var request = new gc_ls_player_invite_list_req();
        // Keys here are plain numbers, so both nested infos are checked by the same raw keys after
        // the round trip.
        request.GetRequestInfo().SetPropTable(5, 1);
        request.GetMoneyInfo().SetPropTable(2, 1000);
        // long.MaxValue and -2 check that all 64 bits and the sign survive.
        request.AddPlayerNoList(long.MaxValue);
        request.AddPlayerNoList(-2);

        var back = Read<gc_ls_player_invite_list_req>(Bytes(request));

        Assert.Equal(new[] { long.MaxValue, -2L }, back.GetPlayerNoList());
        Assert.Equal(1, back.GetRequestInfo().GetPropTable(5));
        Assert.Equal(1000, back.GetMoneyInfo().GetPropTable(2));
    }

    [Fact]
    public void AnswersWithATableOfInfosAndANestedListRoundTrip()
    {
        var tune = new gc_ls_player_car_tune_ans();
        var car = new player_car_info();
        car.SetPropTable(tellalix.prop.car_lv, 6);
        // The car info is stored under key 2011 and must come back under that same key.
        tune.GetCarTableInfo().SetCarTable(2011, car);
        var members = new gc_ls_player_clan_member_list_ans();
        var member = new clan_member_info();
        member.SetPlayerNo(3);
        member.SetTextTable(tellalix.prop.nickname, "OFFICER");
        // A default member is placed at index 0, so the filled member must keep its values at
        // index 1 in a two-entry list.
        members.GetListInfo().SetClanMemberList(new[] { new clan_member_info(), member });

        var tuneBack = Read<gc_ls_player_car_tune_ans>(Bytes(tune));
        var membersBack = Read<gc_ls_player_clan_member_list_ans>(Bytes(members));

        Assert.Equal(6, tuneBack.GetCarTableInfo().GetCarTable()[2011].GetPropTable(tellalix.prop.car_lv));
        clan_member_info[] list = membersBack.GetListInfo().GetClanMemberList();
        Assert.Equal(2, list.Length);
        Assert.Equal(3, list[1].GetPlayerNo());
        Assert.Equal("OFFICER", list[1].GetTextTable(tellalix.prop.nickname));
    }

}
