/*
 * Drives the lobby screen after a full boot against the fake server. BootLobby hides the panels
 * the prefab keeps hidden and waits for the clan timeline. Each test then calls UIMain's handlers
 * or sends their messages, and checks labels, popups and the requests the server recorded.
 * Per-request answers are bent through GameHost.Server.Results, which the coupon, quest and shop
 * tests use to reach their refusal and success paths. Popups are reached through the one shared
 * Panel-Popup object, and the back key goes through the engine's Input.
 */
using System.Collections.Generic;
using System.Linq;
using tellalix;
using tellalix.protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby: each job from the boot through the lobby's own handlers, then the rules they rest on.
/// </summary>
public class LobbyTests
{
    /// <summary>
    /// Reads whichever menu the menu loader currently holds, so it only returns the lobby while the
    /// lobby is shown.
    /// </summary>
    static UIMain Lobby() { return LoadMenuManager.instance.currentMenu.GetComponent<UIMain>(); }

    /// <summary>
    /// One popup object serves every screen; tests read its single and choose variants.
    /// </summary>
    static PopupUIManager Popup() { return GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>(); }

    static string PopupText(GameObject popup, string path) { return popup.transform.Find(path).GetComponent<UILabel>().text; }

    static List<T> Sent<T>()
    {
        // Copies the requests of type T under the server's lock, so requests recorded later do not
        // change the returned list.
        lock (GameHost.Server.Requests) return GameHost.Server.Requests.OfType<T>().ToList();
    }

    static void Click(MonoBehaviour target, string method)
    {
        target.gameObject.SendMessage(method);
        // Two frames cover a handler's immediate UI changes; waits on server answers use RunUntil
        // instead.
        GameHost.Frames(2);
    }

    /// <summary>Boots, hides what the lobby prefab holds hidden (the engine's placeholders start active) and waits
    /// until the polling chain has run.</summary>
    static UIMain BootLobby(int tutorial = 0)
    {
        GameHost.Boot();
        // The login took the seed player's step; a test may give another before the lobby's Start reads it.
        if (tutorial != 0) DataManager.instance.tutorial = tutorial;
        UIMain main = Lobby();
        ShopUIManager shop = GameObject.Find("Panel-Shop").GetComponent<ShopUIManager>();
        // Switched off before the lobby's own code runs, so a panel that tests find open, such as
        // the daily reward board or a tutorial panel, was opened by the lobby itself.
        foreach (GameObject hidden in new[] { main.m_goPanelDailyReward, main.m_goDailyRewardPopup, main.m_goEvaluationPopup,
            main.m_plEventCodePopup.gameObject, main.m_dqDailyQuest.gameObject, main.panelTutorialEx.gameObject, main.panelTutorial.gameObject, main.m_goCarInfoAndButtons, main.m_goMoreButtonGroup, shop.uiDefault, shop.uiStarterPack, shop.uiMonthlyPack, shop.uiMonthlyPackInfo })
            hidden.SetActive(false);
        UIMainTimeLine[] timeline = null;
        // The timeline appears once the polling chain has run, which is the point this boot waits
        // for.
        Assert.True(GameHost.RunUntil(() => (timeline = main.GetComponentsInChildren<UIMainTimeLine>()).Length > 0));
        // The timeline background starts hidden, the closed state the timeline test starts from.
        timeline[0].transform.Find("BgPanel").gameObject.SetActive(false);
        GameHost.Frames(10);
        return main;
    }

    [Fact]
    public void LobbyShowsThePlayerTheLineupAndThePolledAttendanceBoard()
    {
        UIMain main = BootLobby();

        // The seed player: level 10, 100 gems and 50,000 coins printed with a thousands separator.
        Assert.Equal("10", main.labelPlayerLv.text);
        Assert.Equal("100", main.labelPlayerGem.text);
        Assert.Equal("50,000", main.labelPlayerCoin.text);
        Assert.Equal("Player", main.labelPlayerName.text);
        Assert.True(main.m_txTitleCarOnLoad.enabled && main.m_txTitleCarOffLoad.enabled);
        // The league summary is asked for once during the boot.
        Assert.Single(Sent<gc_ls_player_league_race_rank_summary_req>());
        // The league row's rank numbers slide in once the cars have moved.
        Assert.True(GameHost.RunUntil(() => main.goRankIndicatorList.activeInHierarchy));
        // The polling answer leaves two unread messages.
        Assert.Equal("2", main.m_lbMessageBadgeCnt.text);
        string[] days = main.m_goPanelDailyReward.GetComponentsInChildren<UILabel>().Where(l => l.name == "Label_day_cnt").Select(l => l.text).ToArray();
        // The attendance board has seven day cells labelled 1 to 7.
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, days);
        Assert.True(main.m_goPanelDailyReward.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void APlayerAtTutorialStep3IsGuidedThroughTheLobbySteps()
    {
        // Step 3 shows the tutorial panel with the second character and keeps the daily reward
        // board closed.
        UIMain main = BootLobby(3);
        Assert.True(main.panelTutorial.gameObject.activeSelf);
        Assert.Equal(101, GameManager.tutorialIndex);
        Assert.True(main.tutorialCharacter[1].activeSelf);
        Assert.False(main.m_goPanelDailyReward.activeSelf);

        // The guide icon's fade calls ShowFirstTutorial; the line types out and the step moves on to 105.
        main.ShowFirstTutorial();
        // The line is shown as its key, so the wait ends once the whole key has typed out.
        Assert.True(GameHost.RunUntil(() => main.labelTutorial.text == "TUTODIAL_101"));
        Assert.Equal(105, GameManager.tutorialIndex);
        Assert.True(main.tutorialObject[0].activeSelf);

        // A tap fades the background; the fade calls BrightOpenBG, which shows line 105 by the other character.
        main.SkipTutorialComment();
        main.BrightOpenBG();
        Assert.True(GameHost.RunUntil(() => main.labelTutorial.text == "TUTODIAL_105"));
        Assert.True(main.tutorialCharacter[0].activeSelf && !main.tutorialCharacter[1].activeSelf);

        // The next tap shows line 106, which slides the mid buttons out (their tween waits disabled, as the code
        // expects) and points at the mission button.
        main.m_twMidButtons.enabled = false;
        main.m_twMidButtons.tweenFactor = 0f;
        main.SkipTutorialComment();
        Assert.True(GameHost.RunUntil(() => main.labelTutorial.text == "TUTODIAL_106"));
        Assert.True(main.tutorialObject[1].activeSelf);
        Assert.True(GameHost.RunUntil(() => main.m_twMidButtons.tweenFactor == 1f));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void BackKeyClosesTheTopOverlayThenOffersToQuit()
    {
        UIMain main = BootLobby();
        ShopUIManager shop = GameObject.Find("Panel-Shop").GetComponent<ShopUIManager>();
        main.OnEventCodeButtonClicked();

        // The first back closes the event code popup and leaves the daily reward board open; the
        // second closes the board without a quit prompt.
        PressBack();
        Assert.False(main.m_plEventCodePopup.gameObject.activeSelf);
        Assert.True(main.m_goPanelDailyReward.activeSelf);
        PressBack();
        Assert.False(main.m_goPanelDailyReward.activeSelf);
        Assert.False(Popup().choosePopup.activeSelf);

        // Closing the board offers the starter pack once; its close button leads to the first extra tutorial.
        Assert.True(GameHost.RunUntil(() => shop.uiStarterPack.activeSelf));
        // Closing the starter pack offer opens the first extra tutorial, which has to be closed
        // before back reaches the quit prompt.
        shop.CloseShop();
        Assert.True(main.panelTutorialEx.gameObject.activeSelf);
        main.CloseTutorialEx();

        PressBack();
        Assert.Equal("QUIT_TITLE", PopupText(Popup().choosePopup, "Label-Title"));
        Popup().OnChoosePopupRightButton();
        // The engine's Application records the quit instead of exiting.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheClanTimelineHandleSlidesItOpenAndShutAgain()
    {
        UIMain main = BootLobby();
        UIMainTimeLine timeline = main.GetComponentsInChildren<UIMainTimeLine>().Single();
        // The timeline's art draws its background on its own panel.
        UIPanel panel = timeline.transform.Find("BgPanel").gameObject.AddComponent<UIPanel>();
        int depth = panel.depth;
        GameObject handle = timeline.transform.Find("chat_base/base_mid/base_side_R/Handle").gameObject;
        // Two open and close rounds: each open shows the background 10 depths above its start, and
        // each close hides it and restores the start depth, so the second round shows the first
        // round restored it.
        for (int open = 0; open < 2; open++)
        {
            handle.SendMessage("OnClick");
            GameHost.Frames(30);
            Assert.True(timeline.isChatOpen && panel.gameObject.activeSelf);
            Assert.Equal(depth + 10, panel.depth);
            handle.SendMessage("OnClick");
            GameHost.Frames(30);
            Assert.False(timeline.isChatOpen || panel.gameObject.activeSelf);
            Assert.Equal(depth, panel.depth);
        }
    }

    /// <summary>
    /// Holds Escape for exactly one engine step so the back handler sees a single press, then
    /// releases it before letting the UI settle.
    /// </summary>
    static void PressBack()
    {
        Input.SetKey(KeyCode.Escape, true);
        EngineLoop.Step();
        Input.SetKey(KeyCode.Escape, false);
        GameHost.Frames(2);
    }

    [Fact]
    public void GarageButtonLoadsTheGarageScreen()
    {
        UIMain main = BootLobby();
        Click(main, "onGarageButtonClicked");
        // The garage prefab's instance becomes the current menu and carries the GarageUIManager.
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu.name == "DualGarage(Clone)"));
        Assert.NotNull(LoadMenuManager.instance.currentMenu.GetComponent<GarageUIManager>());
    }

    [Fact]
    public void CouponCodeIsSentJoinedAndItsSuccessIsShown()
    {
        UIMain main = BootLobby();
        main.OnEventCodeButtonClicked();
        // The four boxes are joined with dashes into one code; LOADING shows while the request is
        // out.
        main.m_ipCodeInput_1.value = "AAAA";
        main.m_ipCodeInput_2.value = "BBBB";
        main.m_ipCodeInput_3.value = "CCCC";
        main.m_ipCodeInput_4.value = "DDDD";
        main.OnEventCodeOkButtonClicked();
        Assert.Equal("LOADING", main.m_lbEventDesc.text);

        Assert.True(GameHost.RunUntil(() => Popup().singlePopup.activeSelf));
        Assert.Equal("AAAA-BBBB-CCCC-DDDD", Sent<gc_ls_player_coupon_code_req>().Single().GetTextTable()[(short)ePlayerRewardEventProp.COUPON_CODE]);
        Assert.Equal("EVENT_CODE_SUCCESS", PopupText(Popup().singlePopup, "Label-Desc"));
        // Success also closes the code popup.
        Assert.False(main.m_plEventCodePopup.gameObject.activeSelf);
    }

    [Fact]
    public void EachRefusedCouponCodeShowsItsOwnErrorAndKeepsThePopupOpen()
    {
        UIMain main = BootLobby();
        // Each refusal code, set as the server's result, shows its own text in the code popup's
        // description, keeps that popup open and raises no single popup.
        var codes = new Dictionary<eResultCode, string>
        {
            { eResultCode.RESULT_ERROR_COUPONCODE_EXPIRED, "EVENT_CODE_ERROR_EXPIRED" },
            { eResultCode.RESULT_ERROR_COUPONCODE_ALREADY_USED, "EVENT_CODE_ERROR_ALREADY_USED" },
            { eResultCode.RESULT_ERROR_COUPONCODE_NOT_EXIST, "EVENT_CODE_ERROR_NOT_EXISTS" },
            { eResultCode.RESULT_ERROR_COUPONCODE_ALREADY_TAKED, "EVENT_CODE_ERROR_ALREADY_TAKED" },
            { eResultCode.RESULT_ERROR_COUPONCODE_REACH_MAX_CNT, "EVENT_CODE_ERROR_REACH_MAX_CNT" },
        };
        main.OnEventCodeButtonClicked();
        foreach (var code in codes)
        {
            // The result stays set between rounds; each round overwrites it before pressing OK
            // again.
            GameHost.Server.Results["gc_ls_player_coupon_code_ans"] = (int)code.Key;
            main.OnEventCodeOkButtonClicked();
            Assert.True(GameHost.RunUntil(() => main.m_lbEventDesc.text != "LOADING"), code.Key.ToString());
            Assert.Equal(code.Value, main.m_lbEventDesc.text);
            Assert.True(main.m_plEventCodePopup.gameObject.activeSelf);
            Assert.False(Popup().singlePopup.activeSelf);
        }
        // One request per attempt, five in all.
        Assert.Equal(codes.Count, Sent<gc_ls_player_coupon_code_req>().Count);
    }

    [Fact]
    public void AppRatingOkAsksForTheRewardAndOpensTheStorePage()
    {
        UIMain main = BootLobby();
        // Shown by hand, since BootLobby hid it.
        main.m_goEvaluationPopup.SetActive(true);
        main.OnEvaluateOkButton();

        // OK sends the review reward request, opens the store page and hides the popup.
        Assert.True(GameHost.RunUntil(() => Application.openedURLs.Count > 0));
        Assert.Single(Sent<gc_ls_player_review_event_req>());
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURLs.Single());
        Assert.False(main.m_goEvaluationPopup.activeSelf);
    }

    [Fact]
    public void DailyQuestsListOpenOnesAndCancelRemovesTheRow()
    {
        UIMain main = BootLobby();
        Click(main, "OnDailyQuestButtonClicked");
        UIDailyQuest quests = main.m_dqDailyQuest;
        GameObject[] rows = quests.m_goQuestItems;
        Assert.True(quests.gameObject.activeSelf);
        // Two open quests fill the first two rows; the third row stays hidden.
        Assert.Equal("Win 3 quick races", rows[0].transform.Find("Label_desc").GetComponent<UILabel>().text);
        Assert.Equal("1/3", rows[0].transform.Find("Sprite_bg3/Label_progress").GetComponent<UILabel>().text);
        Assert.Equal("Tune a car", rows[1].transform.Find("Label_desc").GetComponent<UILabel>().text);
        Assert.False(rows[2].activeSelf);

        CancelRow(quests, rows[1]);
        Assert.True(GameHost.RunUntil(() => !rows[1].activeSelf));
        // The remove request for the second row carries 3 under key 587.
        Assert.Equal(3, Sent<gc_ls_player_remove_daily_quest_req>().Single().GetRequestInfo().GetPropTable((short)587));
        Assert.True(rows[0].activeSelf);
    }

    [Fact]
    public void ARefusedQuestCancelKeepsTheRowAndAnotherCancelCanBeAsked()
    {
        UIMain main = BootLobby();
        Click(main, "OnDailyQuestButtonClicked");
        UIDailyQuest quests = main.m_dqDailyQuest;
        GameObject row = quests.m_goQuestItems[0];
        // Result 2 makes the server refuse the cancel.
        GameHost.Server.Results["gc_ls_player_remove_daily_quest_ans"] = 2;

        CancelRow(quests, row);
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_remove_daily_quest_req>().Count == 1));
        GameHost.Frames(30);
        // The refused cancel leaves the row shown.
        Assert.True(row.activeSelf);

        CancelRow(quests, row);
        // A second cancel is still sent after the refusal.
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_remove_daily_quest_req>().Count == 2));
    }

    [Fact]
    public void FloatingQuestListShowsTheQuestsARaceMoved()
    {
        UIMain main = BootLobby();
        // Copies the current quest table and raises quest 1's complete_count to 2, so the table
        // has one quest whose progress moved.
        var after = new player_daily_quest_table_info(DailyQuestManager.instance.QuestTable);
        player_daily_quest_info before;
        after.GetTableInfo(1, out before);
        var moved = new player_daily_quest_info(before);
        moved.SetPropTable(prop.complete_count, 2);
        after.SetTableInfo(1, moved);
        DailyQuestManager.instance.SetNewQuestTable(after);

        // The race result panel (missing art) holds the floating list; QuickRaceResultHandler reaches it from there.
        GameObject resultPanel = main.transform.Find("ResultPanel").gameObject;
        FloatingUIDailyQuest floating = resultPanel.GetComponentInChildren<FloatingUIDailyQuest>();
        floating.ShowDailyQuest();
        GameHost.Frames(2);

        Assert.True(floating.gameObject.activeSelf);
        string[] rows = floating.GetComponentsInChildren<UILabel>().Where(l => l.name == "Label_progress").Select(l => l.text).ToArray();
        // Only the moved quest appears, at 2 of 3.
        Assert.Equal(new[] { "2/3" }, rows);
        // The slide-in target for this one-row list is (0, 296, 0).
        Assert.Equal(new Vector3(0, 296, 0), floating.GetComponent<TweenPosition>().to);

        // Shown again, it holds the new rows only.
        floating.ShowDailyQuest();
        GameHost.Frames(2);
        // Shown again with the same table it still has one row, so old rows are not kept alongside
        // the new ones.
        Assert.Single(floating.GetComponentsInChildren<UILabel>(), l => l.name == "Label_progress");
    }

    [Fact]
    public void HelpIconOpensThePagedHelpAndArrowsTurnThePages()
    {
        UIMain main = BootLobby();
        // The help popup is held by the MainMenuManager on UI Root.
        UIHelp help = GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp;
        // No code names the object that holds a help icon, and its title is set on the prefab: the icon is added here.
        GameObject icon = main.transform.Find("HelpIcon").gameObject;
        HelpIconEventThrow iconThrow = icon.AddComponent<HelpIconEventThrow>();
        iconThrow.helpTitle = UIHelp.HELP_TITLE.GARAGE;
        GameHost.Frames(1);

        // An icon with no target opens the shared help; one whose target is a help popup sends it OnHelp.
        foreach (GameObject target in new[] { null, help.gameObject })
        {
            help.gameObject.SetActive(false);
            iconThrow.target = target;
            icon.SendMessage("OnClick");
            GameHost.Frames(5);
            Assert.True(help.gameObject.activeSelf);
        }
        Assert.True(help.gameObject.activeSelf);
        Assert.Equal("HELP_GARAGE_TITLE", help.labelTitle.text);
        // The garage help has six pages.
        Assert.Equal("1/6", help.labelPage.text);
        help.OnRight();
        Assert.Equal("2/6", help.labelPage.text);
        Assert.Equal("HELP_GARAGE_PAGE2", help.labelContents.text);
        // Two lefts from page 2 go to page 1 and stay there.
        help.OnLeft();
        help.OnLeft();
        Assert.Equal("HELP_GARAGE_PAGE1", help.labelContents.text);
        help.OnClose();
        Assert.False(help.gameObject.activeSelf);
    }

    [Fact]
    public void CarInfoShowsThePickedCarAndItsLimitBreakIsSent()
    {
        UIMain main = BootLobby();
        // Pressing the title car and finishing the lineup slide show the car info with the title
        // car at level 1; this also opens the extra tutorial, which is closed first.
        Click(main, "OnClickTitleCar");
        main.OnFinishLineupSliding();
        GameHost.Frames(2);
        UIMainCarInfo info = main.m_goCarInfoAndButtons.GetComponentInChildren<UIMainCarInfo>();
        Assert.True(main.m_goCarInfoAndButtons.activeSelf);
        Assert.Equal("1", info.labelCarLv.text);
        Assert.True(main.panelTutorialEx.gameObject.activeSelf);
        main.CloseTutorialEx();

        // The off-road slot holds the grade 2 car 2011 (level 5), which can be limit-broken.
        UIEventTrigger slot = main.m_ltOff.gameObject.AddComponent<UIEventTrigger>();
        EventDelegate.Add(slot.onClick, main.OnLineupClicked);
        slot.SendMessage("OnClick");
        Assert.Equal(2011, LineupManager.instance.GetSelectedCarNo());
        Assert.Equal("5", info.labelCarLv.text);

        info.OpenLimitOverPopup();
        // If a single popup shows instead, its description becomes the failure message.
        Assert.True(Popup().choosePopup.activeSelf, PopupText(Popup().singlePopup, "Label-Desc"));
        Popup().OnChoosePopupRightButton();
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_car_limit_req>().Count == 1));
        GameHost.Frames(30);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TrophyShopListsTheGemProductsAndAnUnpaidPurchaseIsNotSent()
    {
        UIMain main = BootLobby();
        ShopUIManager shop = GameObject.Find("Panel-Shop").GetComponent<ShopUIManager>();
        main.OpenGemShop();
        ShopItemTrigger[] rows = null;
        // The gem shop fills with three products.
        Assert.True(GameHost.RunUntil(() => (rows = shop.uiTableView.GetComponentsInChildren<ShopItemTrigger>()).Length == 3));
        Assert.True(shop.isOpenShop && shop.uiDefault.activeSelf);
        // The third product's count is printed with a thousands separator.
        Assert.Equal("X 1,400", rows[2].transform.Find("Label-Count").GetComponent<UILabel>().text);
        GameHost.Frames(1);

        // With no payment answered, the purchase ends in PAY_POPUP_CANCEL and no buy request goes
        // out.
        rows[0].SelectShopItem();
        Assert.Equal("TITLE_GEM_SHOP", PopupText(Popup().singlePopup, "Label-Title"));
        Popup().OnSinglePopupButton();
        Assert.Equal("PAY_POPUP_CANCEL", PopupText(Popup().singlePopup, "Label-Desc"));
        GameHost.Frames(10);
        Assert.Empty(Sent<gc_ls_player_shop_product_buy_req>());
        Popup().OnSinglePopupButton();

        // answerPaid makes the billing report the purchase as paid, so the buy request is sent.
        IABManager.answerPaid = true;
        rows[1].SelectShopItem();
        Popup().OnSinglePopupButton();
        Assert.True(GameHost.RunUntil(() => Sent<gc_ls_player_shop_product_buy_req>().Any()));
        // The server takes no receipt that it cannot check.
        Assert.True(GameHost.RunUntil(() => PopupText(Popup().singlePopup, "Label-Desc") == "ERROR_CODE"));
        Popup().OnSinglePopupButton();

        // Result 1 makes the server accept the purchase, and it completes.
        GameHost.Server.Results["gc_ls_player_shop_product_buy_ans"] = 1;
        rows[1].SelectShopItem();
        Popup().OnSinglePopupButton();
        Assert.True(GameHost.RunUntil(() => PopupText(Popup().singlePopup, "Label-Desc") == "PAY_POPUP_COMPLETE"));
        // The second product is sent under store_code gem_550.
        Assert.Equal("gem_550", Sent<gc_ls_player_shop_product_buy_req>().Last().GetTextTable()[prop.store_code]);
        Popup().OnSinglePopupButton();
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void StarterPackButtonOpensThePackOffer()
    {
        UIMain main = BootLobby();
        ShopUIManager shop = GameObject.Find("Panel-Shop").GetComponent<ShopUIManager>();
        main.m_goPanelDailyReward.SetActive(false);
        main.BuyStarterPack();
        Assert.True(GameHost.RunUntil(() => shop.uiStarterPack.activeSelf));
        // The pack's trophy icon shows X20.
        Assert.Equal("X20", shop.uiStarterPack.transform.Find("TrophyIcon/Label-Count").GetComponent<UILabel>().text);
    }

    [Fact]
    public void LimitShopShowsTheOfferAndAnUnpaidBuyClosesIt()
    {
        UIMain main = BootLobby();
        // No code holds the limited shop or calls OpenLimiteShop: it is added here and opened as a caller would.
        LimitShopUIManager limit = main.transform.Find("LimitShop").gameObject.AddComponent<LimitShopUIManager>();
        GameHost.Frames(1);
        var offer = new game_limited_item_info();
        offer.SetPropTable(511, 22303); offer.SetPropTable(518, 50); offer.SetPropTable(513, 11000);
        offer.SetTextTable(521, "gem_1200"); offer.SetTextTable(520, "$9.99");
        var items = new game_item_info();
        items.SetItemTable(314, 200);
        // Fills the offer's labels from the given props and items.
        limit.OpenLimiteShop(offer, items);
        Assert.Equal("X 250", limit.labelItem1Count.text);
        Assert.Equal("(25% Bonus)", limit.labelItem1Percent.text);
        Assert.Equal("$9.99", limit.labelItemCost.text);

        // An unpaid buy shows the cancel text; once dismissed the shop is closed and no buy
        // request was sent.
        limit.BuyLimiteItem();
        Assert.Equal("PAY_POPUP_CANCEL", PopupText(Popup().singlePopup, "Label-Desc"));
        Popup().OnSinglePopupButton();
        Assert.False(limit.isOpenShop);
        Assert.Empty(Sent<gc_ls_player_shop_product_buy_req>());
    }

    [Fact]
    public void FreeTrophyAdWithNoAdShowsItIsUnavailable()
    {
        UIMain main = BootLobby();
        // With no ad available, the free trophy ad shows POPUP_DESC_AD_DISABLE.
        main.ShowFreeTrophyAd();
        Assert.True(Popup().singlePopup.activeSelf);
        Assert.Equal("POPUP_DESC_AD_DISABLE", PopupText(Popup().singlePopup, "Label-Desc"));
    }

    /// <summary>
    /// Adds a ButtonCancel child to the row, wires it to CancelDailyQuest, presses it and confirms
    /// in the choose popup that the cancel raises.
    /// </summary>
    static void CancelRow(UIDailyQuest quests, GameObject row)
    {
        GameObject button = new GameObject("ButtonCancel");
        button.transform.parent = row.transform;
        UIButton uiButton = button.AddComponent<UIButton>();
        EventDelegate.Add(uiButton.onClick, quests.CancelDailyQuest);
        button.SendMessage("OnClick");
        Assert.True(Popup().choosePopup.activeSelf);
        Popup().OnChoosePopupRightButton();
    }
}
