/*
 * Drives the game's clan, mailbox and options screens end to end through GameHost, then checks
 * both what the screens show and which requests reached GameHost.Server. Each test opens its
 * screen from the lobby with the helpers at the bottom and sends the messages a button would. It
 * then waits with GameHost.RunUntil until a menu, popup or request count matches. Server.Results
 * lets a test swap in a result code for one named answer, to drive the error paths. Most
 * assertions read one of three places: Sent for the request log, Menu for the current menu and
 * Popup for the single popup's text.
 */
using System;
using System.Linq;
using tellalix;
using tellalix.protocol;
using UnityEngine;
using Xunit;

public class SocialTests
{
    // ---- the clan screens ----

    [Fact]
    public void ClanScreenShowsTheClanAndTheKeyChestRevealsThePrize()
    {
        GameObject clanner = OpenClan();
        Assert.Equal("STAND-IN CLAN", Label(clanner, "trPanel/MyClan/ClanName/Label"));
        Assert.Equal("RIVAL CLAN", Label(clanner, "trPanel/EnemyClan/ClanName/Label"));
        // The key count shown here (250) is the same value the gacha request must carry below.
        Assert.Equal("250", Label(clanner, "trPanelBox/Box/CurrentKey"));

        clanner.SendMessage("OnBadgeGacha");

        // The box's collider turning off is the sign that the prize reveal has started. Only after
        // that is the car card checked.
        Assert.True(GameHost.RunUntil(() => !clanner.transform.Find("trPanelBox/Box").GetComponent<BoxCollider>().enabled));
        Assert.True(clanner.transform.Find("trPanelBox/Prize/PrizeAnimation/CarCard/Car").gameObject.activeSelf);
        var req = Sent<gc_ls_player_badge_gacha_run_req>().Single();
        // The request carries the config's badge cost and the key count from the screen, so both
        // numbers come from data set up before the tap.
        Assert.Equal(10, req.GetRequestInfo().GetPropTable(prop.cost_clan_badge));
        Assert.Equal(250, req.GetRequestInfo().GetPropTable(321));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ClanScreensLeadToTheMembersAndBackToTheLobby()
    {
        GameObject clanner = OpenClan();

        clanner.SendMessage("OnClanMember");
        // Also requires that no UIClanner is left, so the old screen was destroyed and not just
        // replaced as the current menu.
        Assert.True(GameHost.RunUntil(() => Menu("ClanMember(Clone)") != null && Alive<UIClanner>() == 0));

        Menu("ClanMember(Clone)").SendMessage("OnBack");
        // The clan name is refilled only once the rebuilt Clanner screen has its data, so waiting
        // on the label proves the reload and not just the menu swap.
        Assert.True(GameHost.RunUntil(() => Menu("Clanner(Clone)") != null && Label(Menu("Clanner(Clone)"), "trPanel/MyClan/ClanName/Label") == "STAND-IN CLAN"));

        Menu("Clanner(Clone)").SendMessage("OnBack");
        Assert.True(GameHost.RunUntil(() => Menu("Main(Clone)") != null && Alive<UIClanner>() == 0));
        // Extra frames let any delayed work from the torn-down screens run, so a late exception
        // still shows up in EngineLoop.Exceptions.
        GameHost.Frames(120);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MemberListShowsTheMembersAndTheJoinRequestsInPagesOfSix()
    {
        GameObject members = OpenMembers();
        // Member count over the limit: 5 members out of a maximum of 30 in this data.
        Assert.Equal("5/30", Label(members, "goPanelTop/MemberCount/Sprite/Label"));

        members.SendMessage("OpenClanJoinList");
        Transform join = members.GetComponent<UIClanMember>().goClanJoin.transform;
        // The first page fills JoinItem_0 to JoinItem_5 with ASKER1 to ASKER6, so a filled sixth
        // row shows the page is complete.
        Assert.True(GameHost.RunUntil(() => join.Find("JoinItem_5/Left/Name").GetComponent<UILabel>().text == "ASKER6"));
        Assert.Equal("ASKER1", join.Find("JoinItem_0/Left/Name").GetComponent<UILabel>().text);

        // After one page step, row 0 shows ASKER7, the seventh request, which confirms the pages
        // are six long.
        TapUntil(members, "NextJoinPage", () => join.Find("JoinItem_0/Left/Name").GetComponent<UILabel>().text == "ASKER7");
    }

    [Fact]
    public void AJoinRequestIsAcceptedOrRefused()
    {
        GameObject members = OpenJoinList();
        Transform join = members.GetComponent<UIClanMember>().goClanJoin.transform;

        // Accepting row 0 sends player number 11 with 0 under key 15144. Refusing row 1 below
        // sends the same request type for player 12 with 1, so that one field tells the two
        // answers apart.
        TapUntil(join.Find("JoinItem_0").gameObject, "OnAccept", () => Popup() == "CLAN_JOINING_ACCEPT");
        var accept = Sent<gc_ls_player_join_clan_accept_req>().Single();
        Assert.Equal(11, accept.GetRequestPlayerNo());
        Assert.Equal(0, accept.GetRequestInfo().GetPropTable(15144));
        PressOk();

        // The wait is on the request count, because a refusal shows no popup that could be waited
        // on.
        TapUntil(join.Find("JoinItem_1").gameObject, "OnDeny", () => Sent<gc_ls_player_join_clan_accept_req>().Length == 2);
        Assert.Equal(12, Sent<gc_ls_player_join_clan_accept_req>()[1].GetRequestPlayerNo());
        Assert.Equal(1, Sent<gc_ls_player_join_clan_accept_req>()[1].GetRequestInfo().GetPropTable(15144));
    }

    [Fact]
    public void AFullClanRefusesAJoinRequestWithoutAsking()
    {
        GameObject members = OpenJoinList();
        // Lowering the limit to 5 matches the current member count (the 5 in "5/30"), so the clan
        // is already full when the accept is tapped.
        DataManager.instance.gameConfigInfo.SetPropTable(prop.clan_max_player_count, 5);

        TapUntil(members.GetComponent<UIClanMember>().goClanJoin.transform.Find("JoinItem_0").gameObject, "OnAccept", () => Popup() == "CLAN_JOINING_EXCESS");
        // Extra frames give a request that was sent late time to reach the log before the empty
        // check.
        GameHost.Frames(10);
        Assert.Empty(Sent<gc_ls_player_join_clan_accept_req>());
    }

    [Fact]
    public void ALeaderInvitesAPlayerByNickname()
    {
        GameObject members = OpenMembers();

        members.SendMessage("OnInvite");
        Assert.True(GameHost.RunUntil(() => Alive<UIClanInvitePopup>() == 1));
        GameObject popup = UnityEngine.Object.FindObjectOfType<UIClanInvitePopup>().gameObject;
        // The trailing space and lower case are there on purpose. The request below must carry
        // "FRIEND", trimmed and upper-cased, under text key 403.
        popup.GetComponent<UIClanInvitePopup>().inputNickName.value = "friend ";
        popup.SendMessage("OnInvite");

        Assert.True(GameHost.RunUntil(() => Popup() == "CLAN_INVITE_SUCCESS_DESC"));
        Assert.Equal("FRIEND", Sent<gc_ls_player_clan_invite_req>().Single().GetTextTable()[403]);
    }

    [Fact]
    public void AMemberIsPromotedOrKicked()
    {
        GameObject members = OpenMembers();
        Transform grid = members.GetComponent<UIClanMember>().goScroll.transform.Find("UIGrid");
        // In this data the grid row named "2" is the OFFICER member, player number 3. The row
        // named "4" is NEWBIE, player number 5.
        GameObject officerRow = grid.Find("2").gameObject;

        officerRow.transform.Find("Edit").gameObject.SendMessage("OnClick");
        Assert.True(GameHost.RunUntil(() => Alive<UIClanMemberManage>() == 1));
        GameObject manage = UnityEngine.Object.FindObjectOfType<UIClanMemberManage>().gameObject;
        // Two frames let the manage popup fill its name label before it is read.
        GameHost.Frames(2);
        Assert.Equal("OFFICER", manage.GetComponent<UIClanMemberManage>().labelName.text);
        manage.SendMessage("OnPromote");
        // A successful promote makes the screen ask for the member list again, so a second list
        // request marks the refresh.
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_clan_member_list_req>().Length == 2));
        var promote = Sent<gc_ls_player_edit_clan_member_req>().Single();
        Assert.Equal(3, promote.GetPlayerNo());
        Assert.Equal(1, promote.GetRequestInfo().GetPropTable(15110));

        GameHost.Frames(10);
        // The grid is rebuilt after the refresh. Waiting for five rows and row 4's Edit button
        // keeps the test from tapping a row that is about to be destroyed.
        Assert.True(GameHost.RunUntil(() => grid.childCount == 5 && grid.Find("4/Edit") != null));
        grid.Find("4/Edit").gameObject.SendMessage("OnClick");
        Assert.True(GameHost.RunUntil(() => Alive<UIClanMemberManage>() == 1));
        GameHost.Frames(2);
        Assert.Equal("NEWBIE", UnityEngine.Object.FindObjectOfType<UIClanMemberManage>().labelName.text);
        UnityEngine.Object.FindObjectOfType<UIClanMemberManage>().SendMessage("OnKick");
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_edit_clan_member_req>().Length == 2));
        var kick = Sent<gc_ls_player_edit_clan_member_req>()[1];
        Assert.Equal(5, kick.GetPlayerNo());
        Assert.Equal(1, kick.GetRequestInfo().GetPropTable(15115));
    }

    [Fact]
    public void ClanManagerRequestsKeepWhatTheServerAnswers()
    {
        GameHost.Boot();
        ClanManager clan = ClanManager.instance;
        int done = 0;
        // Every request below except the rank list and the join request reports through this
        // callback. It requires result 1 and counts one finished call, so done reaches 8 when all
        // eight first requests have answered.
        Action<int> count = r => { Assert.Equal(1, r); done++; };

        clan.RequestPlayerClan(count);
        clan.RequestPlayerRecommendClan(count, "RIVAL");
        clan.RequestPlayerMakeClan(count, "NEW CLAN", "Hi", 500, 1, 0, 5);
        // Asking for page 2 must come back as page 2 with more pages flagged, and the request
        // itself carries 2 under key 380.
        clan.RequestPlayerClanRankList((r, page, more) => { Assert.Equal(2, page); Assert.True(more); done++; }, null, 2);
        clan.RequestPlayerJoinClan((r, remain, requested) => { Assert.True(requested); done++; }, 502, 0);
        clan.RequestPlayerClanMatchRecord(count);
        clan.RequestClanAttackMatch(count);
        clan.RequestClanDefenceMatch(count);
        Assert.True(GameHost.RunUntil(() => done == 8));

        // The edit is sent only after the first eight have answered, so its request is the only
        // edit in the log.
        clan.RequestPlayerEditClan(count, "Welcome!", 1, 1, 5, false, false);
        Assert.True(GameHost.RunUntil(() => done == 9));

        Assert.Equal(2, Sent<gc_ls_player_clan_rank_list_req>().Single().GetRequestInfo().GetPropTable(380));
        Assert.Equal("RIVAL", Sent<gc_ls_player_recommend_clan_req>().Single().GetTextTable()[15107]);
        var make = Sent<gc_ls_player_make_clan_req>().Single();
        Assert.Equal(500, make.GetRequestInfo().GetPropTable(366));
        Assert.Equal(5, make.GetRequestInfo().GetPropTable(15106));
        Assert.Equal(502, Sent<gc_ls_player_join_clan_req>().Single().GetRequestInfo().GetPropTable(15100));
        var edit = Sent<gc_ls_player_edit_clan_req>().Single().GetRequestInfo();
        Assert.Equal(1, edit.GetPropTable(15103));
        // The two false arguments leave keys 15102 and 15106 out of the edit request, and
        // GetPropTable with an out parameter returns false for a missing key. Setting 1 still
        // writes 15103.
        Assert.False(edit.GetPropTable(15102, out int _));
        Assert.False(edit.GetPropTable(15106, out int _));
    }

    [Fact]
    public void ClanErrorCodesShowTheirMessageAndLeadOnward()
    {
        GameObject clanner = OpenClan();
        // This overrides only the badge gacha answer. The same tap now yields the phase-change
        // popup, and pressing OK loads a fresh Clanner instance, which is why it is compared
        // against the old object.
        GameHost.Server.Results["gc_ls_player_badge_gacha_run_ans"] = (int)AAEnum.ResultCode.CLAN_NOT_COMMON_PHASE;
        TapUntil(clanner, "OnBadgeGacha", () => Popup() == "CLAN_CLANBATTLE_PHASECHANGE2");
        PressOk();
        Assert.True(GameHost.RunUntil(() => Menu("Clanner(Clone)") != null && Menu("Clanner(Clone)") != clanner));

        // A ban code on the same answer shows the ban popup instead, and OK leads back to the
        // lobby instead of reloading the clan screen.
        GameHost.Server.Results["gc_ls_player_badge_gacha_run_ans"] = (int)AAEnum.ResultCode.PLAYER_BANNED;
        TapUntil(Menu("Clanner(Clone)"), "OnBadgeGacha", () => Popup() == "CLAN_BAN_POPUP_DESC");
        PressOk();
        Assert.True(GameHost.RunUntil(() => Menu("Main(Clone)") != null));

        GameObject members = OpenJoinList();
        GameHost.Server.Results["gc_ls_player_clan_invite_ans"] = (int)AAEnum.ResultCode.NO_PLAYER;
        // TapUntil keeps resending OnInvite because the screen can still ignore clicks just after
        // it opens.
        TapUntil(members, "OnInvite", () => Alive<UIClanInvitePopup>() == 1);
        GameHost.Frames(2);
        UIClanInvitePopup invite = UnityEngine.Object.FindObjectOfType<UIClanInvitePopup>();
        invite.inputNickName.value = "nobody";
        invite.SendMessage("OnInvite");
        Assert.True(GameHost.RunUntil(() => Popup() == "CLAN_INVITE_FAIL_DESC3"));
        PressOk();

        GameHost.Server.Results["gc_ls_player_join_clan_accept_ans"] = (int)AAEnum.ResultCode.CLAN_JOIN_DENY;
        Transform join = members.GetComponent<UIClanMember>().goClanJoin.transform;
        TapUntil(join.Find("JoinItem_0").gameObject, "OnAccept", () => Popup() == "CLAN_JOINING_DENY");
        // After a CLAN_JOIN_DENY answer the refused request leaves the list, so ASKER2 moves up
        // into row 0.
        Assert.True(GameHost.RunUntil(() => join.Find("JoinItem_0/Left/Name").GetComponent<UILabel>().text == "ASKER2"));
    }

    // ---- the mailbox ----

    [Fact]
    public void MailboxOpensWithItsMessages()
    {
        GameObject message = OpenMailbox();
        MessageUIManager ui = message.GetComponent<MessageUIManager>();

        // The count label and the number of rows differ in this data: the label reads 4 while the
        // grid holds 3 rows.
        Assert.Equal("4", ui.labelMsgCount.text);
        Assert.Equal(3, Rows(message).Length);
        // Opening the mailbox asks for its contents exactly once. The reload tests below count on
        // this when they expect a second request.
        Assert.Single(Sent<gc_ls_player_message_box_req>());
    }

    [Fact]
    public void ClaimingAMessageShowsTheRewardAndDropsIt()
    {
        GameObject message = OpenMailbox();

        Rows(message).First(r => r.msgNo == 1).gameObject.SendMessage("OnClick");
        Assert.True(GameHost.RunUntil(() => Popup().Contains("MSG_DESC_COIN")));
        // The read request names the message by its number, here 1, under the message-box key.
        Assert.Equal(1, Sent<gc_ls_player_message_box_read_req>().Single().GetRequestInfo().GetPropTable((short)player_request_info_PropKey.REQUEST_PLAYER_MESSAGEBOX_KEY));
        PressOk();

        // After OK the count drops from 4 to 3 and row 1 is gone, so a claimed message leaves the
        // mailbox.
        Assert.True(GameHost.RunUntil(() => message.GetComponent<MessageUIManager>().labelMsgCount.text == "3"));
        Assert.DoesNotContain(Rows(message), r => r.msgNo == 1);
    }

    [Fact]
    public void AnExchangeClaimPlaysTheCarRevealAndTheMailboxAnswersAfterIt()
    {
        GameObject message = OpenMailbox();
        MessageUIManager ui = message.GetComponent<MessageUIManager>();
        ui.OpenExchangeMessage();
        // mIsEnableKey is the mailbox's input gate. The test waits for it and for rows before
        // tapping the switched list.
        Assert.True(GameHost.RunUntil(() => ui.mIsEnableKey && Rows(message).Length > 0));

        Rows(message)[0].gameObject.SendMessage("OnClick");
        PressOkWhenShown();
        CarAnimationManager reveal = null;
        Assert.True(GameHost.RunUntil(() => (reveal = UnityEngine.Object.FindObjectOfType<CarAnimationManager>()) != null));
        // The gate stays closed while the car reveal is on screen. Closing the reveal below must
        // open it again, or the mailbox would stop answering.
        Assert.False(ui.mIsEnableKey);

        // Five frames let the reveal settle before CloseUI is called.
        GameHost.Frames(5);
        reveal.CloseUI();
        Assert.True(GameHost.RunUntil(() => ui.mIsEnableKey));
    }

    [Fact]
    public void ATextMessageCanBeClaimedAndTheMailboxStillAnswers()
    {
        GameObject message = OpenMailbox();

        Rows(message).First(r => r.msgNo == 2).gameObject.SendMessage("OnClick");
        // The wait is on the request count, because the popup for a text message may take frames
        // to appear.
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_message_box_read_req>().Length == 1));
        PressOkWhenShown();
        Assert.True(GameHost.RunUntil(() => message.GetComponent<MessageUIManager>().labelMsgCount.text == "3"));

        Rows(message).First(r => r.msgNo == 1).gameObject.SendMessage("OnClick");
        // A second read request after claiming the text message shows the mailbox still takes
        // clicks.
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_message_box_read_req>().Length == 2));
    }

    [Fact]
    public void ClaimingAllShowsTheResultAndReloadsTheMailbox()
    {
        GameObject message = OpenMailbox();

        message.SendMessage("MessageReadAll");
        Assert.True(GameHost.RunUntil(() => Popup() == "MSG_ALL_RECEIVE"));
        Assert.Single(Sent<gc_ls_player_message_box_all_read_req>());
        PressOk();

        // The reload after claiming all shows up as a second message-box request, the first being
        // the one from opening.
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_message_box_req>().Length == 2));
    }

    [Fact]
    public void AClanInvitationMailIsRefusedOrShowsTheClan()
    {
        GameObject message = OpenMailbox();
        PopupUIManager popups = GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>();

        Rows(message).First(r => r.msgNo == 3).gameObject.SendMessage("OnClick");
        // An invitation message opens the two-button choose popup instead of claiming anything.
        // The right button leads to the clan info popup, and the left button refuses.
        Assert.True(popups.choosePopup.activeSelf);
        popups.OnChoosePopupRightButton();
        Assert.True(GameHost.RunUntil(() => Alive<UIClanInfoPopup>() == 1));
        GameObject info = UnityEngine.Object.FindObjectOfType<UIClanInfoPopup>().gameObject;
        GameHost.Frames(2);
        Assert.Equal("RIVAL CLAN", info.GetComponent<UIClanInfoPopup>().labelClanName.text);
        // Viewing the invitation sends its message number, 3, under key 571.
        Assert.Equal(3, Sent<gc_ls_player_clan_invite_message_req>().Single().GetRequestInfo().GetPropTable(571));
        info.SendMessage("OnClose");
        Assert.True(GameHost.RunUntil(() => message.GetComponent<MessageUIManager>().labelMsgCount.text == "3"));

        // The mailbox is opened again from the lobby, and message 3 is still listed there, so the
        // refusal path can be tried on it.
        GameObject again = OpenMailbox();
        Rows(again).First(r => r.msgNo == 3).gameObject.SendMessage("OnClick");
        GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>().OnChoosePopupLeftButton();
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_clan_invite_reply_req>().Length == 1));
        var reply = Sent<gc_ls_player_clan_invite_reply_req>().Single().GetRequestInfo();
        Assert.Equal(3, reply.GetPropTable(571));
        // The refusal answers the same message number, 3, with the REJECT result code under key
        // 580.
        Assert.Equal((int)ClanInviteResultCode.CLAN_INVITE_RESULT_CODE_REJECT, reply.GetPropTable(580));
    }

    // ---- the options ----

    [Fact]
    public void OptionsKeepSoundControlsAndLanguage()
    {
        GameOptionsUIManager options = OpenOptions();

        // Each tab toggle is set before its tab message is sent, so the handler sees the tab that
        // should be active.
        options.toggleSound.value = true;
        options.SendMessage("OnSoundTab");
        GameHost.Frames(20);
        options.soundSlider.value = 0f;
        options.trToggleSoundMute.GetComponent<UIToggle>().value = true;
        options.SendMessage("OnSoundMute");

        options.toggleControl.value = true;
        options.SendMessage("OnControlTab");
        // One step forward in the control choice leaves the mode at ARROW, as the reload checks
        // below.
        options.SendMessage("OnControlNext");
        options.sensitivitySlider.value = 0.75f;
        options.SendMessage("OnSensitivityChange");
        options.toggleFlip.value = true;

        options.toggleCommon.value = true;
        options.SendMessage("OnCommonlTab");
        foreach (UIToggle t in options.toggleLanguage) t.value = false;
        // Only the third language toggle is left on. Closing must turn that into language code
        // 15303 and send it under key 121.
        options.toggleLanguage[2].value = true;

        options.SendMessage("OnClose");
        Assert.True(GameHost.RunUntil(() => AuthConnector.languageCode == 15303));
        Assert.Equal(15303, Sent<gc_ls_player_language_set_req>().Single().GetRequestInfo().GetPropTable(121));
        Assert.False(options.gameObject.activeSelf);

        // The persistent data path is kept across the engine reset. After the restart GameSettings
        // must read back what closing the options saved, which proves the settings reach disk and
        // not just memory.
        string data = Application.persistentDataPath;
        EngineLoop.Reset();
        Application.persistentDataPath = data;
        GameHost.Start();
        // Two frames let the restarted game load its settings before they are read.
        GameHost.Frames(2);
        Assert.Equal(0f, GameSettings.instance.user_settings_SoundVolume);
        Assert.True(GameSettings.instance.soundMute);
        Assert.Equal(GameSettings.ControlMode.ARROW, GameSettings.instance.controlMode);
        Assert.Equal(0.75f, GameSettings.instance.TopArrowSensitivity);
        Assert.True(GameSettings.instance.flip);
    }

    [Fact]
    public void NicknameChangeSendsTheUpperCaseName()
    {
        GameOptionsUIManager options = OpenOptions();
        options.SendMessage("ShowNickNamePopup");
        Assert.True(options.panelNickName.activeSelf);

        Type(options, "racer");
        options.SendMessage("ChangeNickName");

        Assert.True(GameHost.RunUntil(() => Popup() == "POPUP_NICKNAME_CHANGE_COMPLETE"));
        // The typed "racer" is sent upper-cased under text key 403. The label and DataManager take
        // the same value once the completion popup shows.
        Assert.Equal("RACER", Sent<gc_ls_player_set_nickname_req>().Single().GetTextTable(403));
        Assert.Equal("RACER", options.labelNickname.text);
        Assert.Equal("RACER", DataManager.instance.playerNickName);
        Assert.False(options.panelNickName.activeSelf);
    }

    [Fact]
    public void NicknameChecksRefuseBadNamesBeforeAsking()
    {
        GameOptionsUIManager options = OpenOptions();
        // The current nickname is set to RACER, so typing "racer" hits the check against the
        // current name even though the case differs.
        options.labelNickname.text = "RACER";
        options.SendMessage("ShowNickNamePopup");

        // Each bad name is checked on the device and gives its warning at once, without waiting.
        // One character and ten characters both fail the length check, while the 4- and 5-letter
        // names later in this test pass it.
        foreach (var bad in new[] { ("racer", "ERROR_NICKNAME_OVERWRITE"), ("ab cd", "ERROR_NICKNAME_SPACE"), ("a", "ERROR_NICKNAME_LENGTH"), ("abcdefghij", "ERROR_NICKNAME_LENGTH") })
        {
            Type(options, bad.Item1);
            options.SendMessage("ChangeNickName");
            Assert.Equal(bad.Item2, options.labelNickNameWarning.text);
        }
        options.inputNickName.value = "";
        // Insert filters what it is given: the braces are dropped and Ñ is kept, so "ab{c}Ñ"
        // becomes "abcÑ".
        options.inputNickName.Insert("ab{c}Ñ");
        Assert.Equal("abcÑ", options.inputNickName.value);
        Assert.Empty(Sent<gc_ls_player_set_nickname_req>());

        // This answer code makes the server refuse "taken". The screen shows the overwrite warning
        // and the stored nickname stays at "Player".
        GameHost.Server.Results["gc_ls_player_set_nickname_ans"] = 23003;
        Type(options, "taken");
        options.SendMessage("ChangeNickName");
        Assert.True(GameHost.RunUntil(() => options.labelNickNameWarning.text == "ERROR_NICKNAME_OVERWRITE" && Sent<gc_ls_player_set_nickname_req>().Length == 1));
        Assert.Equal("Player", DataManager.instance.playerNickName);

        // With the nickname cost at 1000, the gem check stops the change before any request. The
        // request count stays at the one from "taken".
        DataManager.instance.gameConfigInfo.SetPropTable(prop.nickname_cost, 1000);
        Type(options, "rich");
        options.SendMessage("ChangeNickName");
        Assert.Equal("POPUP_INSUFFICIENT_GEM_DESC", Popup());
        PressOk();
        Assert.False(options.panelNickName.activeSelf);
        Assert.Single(Sent<gc_ls_player_set_nickname_req>());
    }

    [Fact]
    public void SignInIsOfferedAndTheFaqOpensWithThePlayer()
    {
        GameOptionsUIManager options = OpenOptions();
        GameHost.Frames(2);
        Assert.Equal("MAIN_BTN_LOGIN", options.labelGoogle.text);

        options.SendMessage("OnConnectGoogle");
        options.SendMessage("OnQuestion");

        // Only one URL is opened even though sign-in was also tapped. That one URL is the FAQ
        // link, and it must carry the player ID between & separators.
        string url = Application.openedURLs.Single();
        Assert.StartsWith("http://m.cs.support.example/FaQ?", url);
        Assert.Contains("&id=" + AuthConnector.playerID + "&", url);
    }

    [Fact]
    public void UnregisterAsksThenLogsInAgain()
    {
        GameOptionsUIManager options = OpenOptions();
        long before = AuthConnector.playerID;

        options.SendMessage("Unregister");
        PopupUIManager popups = GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>();
        Assert.True(popups.choosePopup.activeSelf);
        // The right button confirms. The game then sends the unregister request and logs in again,
        // which is the second login request.
        popups.OnChoosePopupRightButton();

        // Exactly one UIMain must be alive after the new login, so the lobby was not built twice.
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_login_req>().Length == 2 && Menu("Main(Clone)") != null && Alive<UIMain>() == 1));
        Assert.Single(Sent<gc_ls_player_unregister_req>());
        // The player ID after logging in again equals the one from before unregistering.
        Assert.Equal(before, AuthConnector.playerID);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- helpers ----

    static T[] Sent<T>()
    {
        // Copies the matching requests into an array under a lock on the log. Callers get a
        // snapshot in send order, so Length counts sends and [1] is the second one.
        lock (GameHost.Server.Requests) return GameHost.Server.Requests.OfType<T>().ToArray();
    }

    static int Alive<T>() where T : UnityEngine.Object
    {
        // Counts live objects of that type, so 0 means a screen was destroyed and 1 means exactly
        // one copy is open.
        return UnityEngine.Object.FindObjectsOfType<T>().Length;
    }

    static GameObject Menu(string name)
    {
        GameObject menu = LoadMenuManager.instance.currentMenu;
        // Returns null unless the current menu has exactly this name. Callers use != null to ask
        // which screen is current and compare the result to tell one instance from another.
        return menu != null && menu.name == name ? menu : null;
    }

    static string Label(GameObject root, string path)
    {
        // Find returns null for a missing path, so a wrong path throws here instead of giving an
        // empty string.
        return root.transform.Find(path).GetComponent<UILabel>().text;
    }

    static string Popup()
    {
        PopupUIManager popups = GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>();
        // Returns "" while the single popup is hidden, so a non-empty result means a popup is
        // showing. Popup text is compared as its label's string.
        return popups.singlePopup.activeSelf ? Label(popups.singlePopup, "Label-Desc") : "";
    }

    static void PressOk()
    {
        GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>().OnSinglePopupButton();
    }

    static void PressOkWhenShown()
    {
        // Waits until any popup text appears, for flows where the popup comes frames after the
        // tap.
        Assert.True(GameHost.RunUntil(() => Popup() != ""));
        PressOk();
    }

    /// <summary>Taps a button whose screen may still be busy (its handler returns while clicks are locked) until it answers.</summary>
    static void TapUntil(GameObject button, string method, Func<bool> done)
    {
        // Each check that finds the condition unmet sends the message again. Clicks dropped while
        // the screen is locked are retried until it reacts or RunUntil gives up.
        Assert.True(GameHost.RunUntil(() => { if (!done()) button.SendMessage(method); return done(); }));
    }

    /// <summary>Boots, then taps the lobby's button until the lobby takes clicks.</summary>
    static void Tap(string method, Func<bool> opened)
    {
        // Boot comes first, so each opener starts from a fresh lobby, and the lobby menu is
        // captured once before retrying on it.
        GameHost.Boot();
        GameObject main = LoadMenuManager.instance.currentMenu;
        Assert.True(GameHost.RunUntil(() => { if (!opened()) main.SendMessage(method); return opened(); }));
    }

    static GameObject OpenClan()
    {
        Tap("OnClanClick", () => Menu("Clanner(Clone)") != null);
        GameObject clanner = Menu("Clanner(Clone)");
        // The clan name label is empty until the clan answer is shown. After it fills, ten frames
        // let the rest of the screen settle.
        Assert.True(GameHost.RunUntil(() => Label(clanner, "trPanel/MyClan/ClanName/Label") != ""));
        GameHost.Frames(10);
        return clanner;
    }

    static GameObject OpenMembers()
    {
        return OpenMembersFrom(OpenClan());
    }

    static GameObject OpenMembersFrom(GameObject clanner)
    {
        clanner.SendMessage("OnClanMember");
        Assert.True(GameHost.RunUntil(() => Menu("ClanMember(Clone)") != null));
        GameObject members = Menu("ClanMember(Clone)");
        // The Clanner must be destroyed and the member scroll shown before the rows are used.
        Assert.True(GameHost.RunUntil(() => Alive<UIClanner>() == 0 && members.GetComponent<UIClanMember>().goScroll.activeSelf));
        GameHost.Frames(10);
        return members;
    }

    static GameObject OpenJoinList()
    {
        GameObject members = OpenMembers();
        members.SendMessage("OpenClanJoinList");
        Transform join = members.GetComponent<UIClanMember>().goClanJoin.transform;
        // The sixth join row is filled last on the first page, so once it is set the whole page is
        // ready.
        Assert.True(GameHost.RunUntil(() => join.Find("JoinItem_5/Left/Name").GetComponent<UILabel>().text != ""));
        return members;
    }

    static GameObject OpenMailbox()
    {
        Tap("onMessageButtonClicked", () => Menu("Message(Clone)") != null);
        GameObject message = Menu("Message(Clone)");
        // Waits for both the input gate and the count label, since taps before the gate opens are
        // not handled.
        Assert.True(GameHost.RunUntil(() => message.GetComponent<MessageUIManager>().mIsEnableKey && message.GetComponent<MessageUIManager>().labelMsgCount.text != ""));
        return message;
    }

    static MessageItemTrigger[] Rows(GameObject message)
    {
        // Only MessageItemTrigger rows under the scroll view's Grid count as mailbox rows.
        return message.GetComponent<MessageUIManager>().panelMessageScrollView.transform.Find("Grid").GetComponentsInChildren<MessageItemTrigger>();
    }

    static GameOptionsUIManager OpenOptions()
    {
        // Options open as a component and not as a named menu, so the open check counts
        // GameOptionsUIManager objects. Two frames then let it lay out.
        Tap("onOptionButtonClicked", () => Alive<GameOptionsUIManager>() == 1);
        GameHost.Frames(2);
        return UnityEngine.Object.FindObjectOfType<GameOptionsUIManager>();
    }

    static void Type(GameOptionsUIManager options, string text)
    {
        options.inputNickName.value = "";
        // Insert is used instead of setting value, so the input's character filter applies the way
        // typing would. The label copy is what the nickname checks then read.
        options.inputNickName.Insert(text);
        options.labelInputNickName.text = options.inputNickName.value;
    }
}
