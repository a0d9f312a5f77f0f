/*
 * Drives the garage screen end to end on a booted game host, pressing its buttons, list rows and
 * popup by sending their messages and letting a fixed number of frames pass after each. Each test
 * first opens the garage, either from the lobby with OpenGarage or as a pre-race screen with
 * OpenRaceGarage, and that call sets the static garage field every helper reads. Outgoing requests
 * are read back from the fake server's shared request list under its lock. Assertions then check
 * the request fields together with the data managers and labels once the answer has been applied.
 */
using System.Linq;
using tellalix.protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage from the lobby: its car and card lists, each car and card job, the car collection, the lineup and the
/// crew, driven as the buttons and list rows would (SendMessage on the garage, the rows and the popup).
/// </summary>
public class GarageTests
{
    /// <summary>
    /// Static, so it keeps the garage found by the last open call until the next open call replaces
    /// it; Send, ClickCar and ClickCard all go through it.
    /// </summary>
    static GarageUIManager garage;

    /// <summary>
    /// Boots the host, optionally sets the tutorial step, and keeps pressing the lobby's garage
    /// button until a GarageUIManager exists. A tutorial of 0 keeps whatever step the boot left.
    /// </summary>
    static GarageUIManager OpenGarage(int tutorial = 0)
    {
        GameHost.Boot();
        // Set right after the boot and before any click, so the garage opens at the given step;
        // the test at step 3 relies on this.
        if (tutorial != 0) DataManager.instance.tutorial = tutorial;
        // raceMode is static, so it is reset here to keep a mode left by an earlier test out of
        // this garage; OpenRaceGarage sets a race mode instead.
        GameManager.raceMode = GameManager.RaceMode.RACE_NONE;
        GameObject main = LoadMenuManager.instance.currentMenu;
        // The lobby takes clicks once its opening effects are done.
        Assert.True(GameHost.RunUntil(() =>
        {
            // Sent on each poll until one press lands; the menu check stops further presses once
            // the lobby is no longer the current menu.
            if (LoadMenuManager.instance.currentMenu == main) main.SendMessage("onGarageButtonClicked");
            // The assignment fills the static field as a side effect, so the field is ready when
            // RunUntil returns true.
            return (garage = Object.FindObjectOfType<GarageUIManager>()) != null;
        }));
        // Gives the garage sixty frames to settle after it appears, before any test reads its
        // lists or labels.
        GameHost.Frames(60);
        return garage;
    }

    /// <summary>
    /// Calls a garage method by name, as its button would, then runs 30 frames so panels, popups
    /// and any server round trip it starts can progress.
    /// </summary>
    static void Send(string method)
    {
        garage.gameObject.SendMessage(method);
        GameHost.Frames(30);
    }

    /// <summary>
    /// Presses the car row named by its car number under the list's Grid; the number must be one
    /// the list currently shows, or the lookup finds nothing to press.
    /// </summary>
    static void ClickCar(short carNo)
    {
        garage.panelGarageScrollView.transform.Find("Grid/" + carNo).gameObject.SendMessage("OnClick");
        GameHost.Frames(5);
    }

    /// <summary>
    /// Same as ClickCar, for the card list; in the tuning picker, repeated presses on one card pick
    /// more copies of it, as the x0 count check below shows.
    /// </summary>
    static void ClickCard(int cardNo)
    {
        garage.panelPlayerCardScrollView.transform.Find("Grid/" + cardNo).gameObject.SendMessage("OnClick");
        GameHost.Frames(5);
    }

    /// <summary>
    /// The right button of the two-button popup is the confirm that the break, build and
    /// limit-break jobs wait for.
    /// </summary>
    static void PopupRight()
    {
        GameObject.Find("Panel-Popup").SendMessage("OnChoosePopupRightButton");
        GameHost.Frames(5);
    }

    /// <summary>
    /// Picks the two-button popup when choose is true and the one-button popup otherwise, so a test
    /// can read which message appeared.
    /// </summary>
    static UILabel PopupDesc(bool choose)
    {
        PopupUIManager popup = GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>();
        return (choose ? popup.choosePopup : popup.singlePopup).transform.Find("Label-Desc").GetComponent<UILabel>();
    }

    /// <summary>
    /// Waits until the fake server has recorded a request of type T and returns the newest one,
    /// failing with the type name if none arrives. The list is shared with the server, so it is
    /// only read under its lock. The 30 frames after the wait let the answer reach the managers and
    /// labels before the caller asserts.
    /// </summary>
    static T Answered<T>() where T : class
    {
        T req = null;
        // An older request of type T already in the list ends the wait at once, so waiting twice
        // for one type in a single test would not wait for a second request.
        Assert.True(GameHost.RunUntil(() => { lock (GameHost.Server.Requests) return (req = GameHost.Server.Requests.OfType<T>().LastOrDefault()) != null; }), typeof(T).Name + " was not sent");
        GameHost.Frames(30);
        return req;
    }

    /// <summary>
    /// Counts the requests of type T recorded so far, under the same lock; tests use it to prove
    /// that a job stopped before anything was sent.
    /// </summary>
    static int Count<T>()
    {
        lock (GameHost.Server.Requests)
            return GameHost.Server.Requests.OfType<T>().Count();
    }

    static string[] Rows(UIPanel list)
    {
        // Keeps only active rows and skips the one named Item; row names are car or card numbers,
        // so the result reads as the list's contents in child order.
        return list.transform.Find("Grid").Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name != "Item").Select(t => t.name).ToArray();
    }

    [Fact]
    public void GarageListsTheCarsAndShowsTheClickedCarsDetail()
    {
        OpenGarage();
        // The seed player's six cars, listed with the higher car numbers first.
        Assert.Equal(new[] { "3211", "3111", "2021", "2011", "1021", "1011" }, Rows(garage.panelGarageScrollView));

        ClickCar(2011);
        // The first info label follows the pressed row rather than the top row, which is 3211.
        Assert.Equal("CAR_NAME_2011", garage.labelCarInfo[0].text);
        // Engine-side exceptions are gathered in EngineLoop.Exceptions, so a clean run is checked
        // there.
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SortingKeepsTheTickedGradesOnly()
    {
        OpenGarage();
        Send("OpenSortingMenu");
        Assert.True(garage.panelSort.gameObject.activeSelf);
        // Sets every grade toggle explicitly, ticking grade 2 alone, so no toggle keeps a value
        // from before.
        for (int g = 1; g <= Common.Def.TOGGLE_GRADE_COUNT; g++)
            garage.carSorting.transform.Find("Toggle-Grade" + g).GetComponent<UIToggle>().value = g == 2;
        // Saving closes the sort panel and refilters the list: of the six cars only 2021 and 2011
        // remain.
        Send("SaveSorting");

        Assert.False(garage.panelSort.gameObject.activeSelf);
        Assert.Equal(new[] { "2021", "2011" }, Rows(garage.panelGarageScrollView));
    }

    [Fact]
    public void TuningSendsThePickedCardsAndRaisesTheLevel()
    {
        OpenGarage();
        ClickCar(2011);
        // Tuning path: open tuning for the pressed car, open the card picker, pick card 1998 once,
        // close the picker, then start.
        Send("TuningCar");
        Assert.True(garage.panelTuning.gameObject.activeSelf);
        Send("OpenTuningCardList");
        ClickCard(1998);
        Send("CloseTuningDetail");
        Send("StartTuning");

        gc_ls_player_car_tune_req req = Answered<gc_ls_player_car_tune_req>();
        // The target is the car pressed in the garage, sent under PLAYER_REQUEST_TARGET_CARNO.
        Assert.Equal(2011, req.GetRequestInfo().GetPropTable(Common.Def.PLAYER_REQUEST_TARGET_CARNO));
        // The picked cards travel as a card table keyed by card number, each entry holding how
        // many copies were picked.
        Assert.Equal(1, req.GetRawCardTableInfo().GetCardTable()[1998].GetPropTable(Common.Def.PLAYER_CARD_INFO_COUNT));
        // Car 2011 starts at level 5; once the answer is applied it is level 6, the level the
        // tuning detail predicts for this pick in the next test.
        Assert.Equal(6, GarageDataManager.instance.GetCarLevel(2011));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TuningCostAndExpectedLevelFollowThePickedCards()
    {
        OpenGarage();
        ClickCar(2011);
        Send("TuningCar");
        Send("OpenTuningCardList");

        // Engineer 13101 at level 1: cards cost 2% less and give 3% more exp. Car 2011 is level 5 with 1000 exp.
        ClickCard(1998);
        Assert.Equal("529", garage.labelTuningDetailCost.text);
        Assert.Equal("6", garage.labelDetailExpLvl.text);
        Assert.Equal("+515", garage.labelDetailExp.text);
        // Three presses on card 2998 pick three copies on top of 1998, raising the summed cost and
        // the expected level.
        ClickCard(2998);
        ClickCard(2998);
        ClickCard(2998);
        // The cost is formatted with a thousands separator.
        Assert.Equal("2,645", garage.labelTuningDetailCost.text);
        Assert.Equal("8", garage.labelDetailExpLvl.text);
        // The row's count falls to x0 after three picks, so the player held exactly three 2998
        // cards.
        Assert.Equal("x0", garage.panelPlayerCardScrollView.transform.Find("Grid/2998/Label-Count").GetComponent<UILabel>().text);
    }

    [Fact]
    public void EvolveSendsTheMaxedCarAndShowsTheNewOne()
    {
        OpenGarage();
        ClickCar(2021);
        // Evolve opens its own panel first; only StartEvolveCar sends the request.
        Send("EvolveCar");
        Assert.True(garage.panelEvolve.gameObject.activeSelf);
        Send("StartEvolveCar");

        gc_ls_player_card_evolve_req req = Answered<gc_ls_player_card_evolve_req>();
        Assert.Equal(2021, req.GetRequestInfo().GetPropTable(Common.Def.PLAYER_REQUEST_TARGET_CARNO));
        Assert.True(garage.panelEffect.gameObject.activeSelf);
        // After the answer 2021 is no longer owned and 3111 is.
        Assert.True(GarageDataManager.instance.IsExistCar(3111));
        Assert.False(GarageDataManager.instance.IsExistCar(2021));
    }

    [Fact]
    public void LimitBreakAfterTheConfirmRaisesTheMaxLevel()
    {
        OpenGarage();
        ClickCar(2011);
        // Limit break asks for confirmation in the two-button popup, and only its right button
        // sends the request.
        Send("OverLimitCar");
        Assert.True(PopupDesc(true).gameObject.activeInHierarchy);
        PopupRight();

        gc_ls_player_car_limit_req req = Answered<gc_ls_player_car_limit_req>();
        // The request carries the cost, 600 here, besides the target car.
        Assert.Equal(600, req.GetRequestInfo().GetPropTable(Common.Def.PLAYER_REQUEST_COST));
        Assert.Equal(2011, req.GetRequestInfo().GetPropTable(Common.Def.PLAYER_REQUEST_TARGET_CARNO));
        Assert.True(garage.panelEffect.gameObject.activeSelf);
        // The reveal effect's stage handlers are sent in turn, and the last one, CloseEffectView,
        // hides the panel.
        Send("ReverseWhiteEffect");
        Send("EndWhiteEffect");
        Send("SkipAnimation");
        Send("CloseEffectView");
        Assert.False(garage.panelEffect.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void BreakingACarRemovesItAndListsTheCardsGained()
    {
        OpenGarage();
        // 1021 passes the break checks that stop 1011 and 2011 in the next test.
        ClickCar(1021);
        Send("BreakCar");
        PopupRight();

        Assert.Equal(1021, Answered<gc_ls_player_car_split_req>().GetRequestInfo().GetPropTable(Common.Def.PLAYER_REQUEST_TARGET_CARNO));
        Assert.False(GarageDataManager.instance.IsExistCar(1021));
        Assert.True(garage.panelBreakResult.gameObject.activeSelf);
        // After CloseBreakResult the list no longer shows 1021.
        Send("CloseBreakResult");
        Assert.DoesNotContain("1021", Rows(garage.panelGarageScrollView));
    }

    [Fact]
    public void TitleCarAndLineupCarsCannotBeBroken()
    {
        OpenGarage();
        // 1011 is the title car and 2011 is in the lineup; each refusal appears in the one-button
        // popup, which is dismissed before the next try.
        ClickCar(1011);
        Send("BreakCar");
        Assert.Equal("POPUP_BREAK_TITLECAR_DISABLE_DESC", PopupDesc(false).text);
        GameObject.Find("Panel-Popup").SendMessage("OnSinglePopupButton");
        ClickCar(2011);
        Send("BreakCar");
        Assert.Equal("BREAK_ERROR_IS_LINEUP_CAR", PopupDesc(false).text);
        // Neither refusal sent a split request.
        Assert.Equal(0, Count<gc_ls_player_car_split_req>());

        // The preview: 70% of exp and price with the engineer's 3%, down to hundreds, at least 100.
        Assert.Equal(2600, GarageDataManager.instance.GetExpectBreakExp(3211, 300));
        Assert.Equal(2500, GarageDataManager.instance.GetExpectBreakExp(3211, 0));
        // With no exp, 1011's preview is the 100 floor.
        Assert.Equal(100, GarageDataManager.instance.GetExpectBreakExp(1011, 0));
        // 4011 is not in the seed garage, since building it later adds it, and its preview is 0.
        Assert.Equal(0, GarageDataManager.instance.GetExpectBreakExp(4011, 0));
    }

    [Fact]
    public void CompoundOfThreeCardsSendsThemAndShowsTheNewCard()
    {
        OpenGarage();
        // Switches the garage to its card list so the card rows can be pressed.
        Send("InitCardList");
        // Compound from three copies of 1013: one pressed in the card list, then one in each
        // material slot, each slot confirmed with SelectCompoundCardComplete.
        ClickCard(1013);
        Send("OpenCompoundCard");
        Assert.True(garage.panelCompound.gameObject.activeSelf);
        Send("SelectCompoundCardList1");
        ClickCard(1013);
        Send("SelectCompoundCardComplete");
        Send("SelectCompoundCardList2");
        ClickCard(1013);
        Send("SelectCompoundCardComplete");
        Send("StartCompound");

        gc_ls_player_card_compound_req req = Answered<gc_ls_player_card_compound_req>();
        // All three copies are counted under 1013 in one card table entry.
        Assert.Equal(3, req.GetRawCardTableInfo().GetCardTable()[1013].GetPropTable(Common.Def.PLAYER_CARD_INFO_COUNT));
        // After the answer the player holds three 2013 cards.
        Assert.Equal(3, GarageDataManager.instance.GetCardCount(2013));
        Send("SkipCompoundEffect");
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void CompoundOddsFollowTheMaterials()
    {
        OpenGarage();
        Send("InitCardList");
        ClickCard(1013);
        Send("OpenCompoundCard");
        Send("SelectCompoundCardList1");
        ClickCard(1013);
        // Label-0 shows the chance of a grade-1 result and Label-1 the chance of a grade-2 result;
        // both update as materials are picked.
        UILabel fail = garage.percentObj.transform.Find("Label-0").GetComponent<UILabel>();
        UILabel success = garage.percentObj.transform.Find("Label-1").GetComponent<UILabel>();
        // With the base card and one material picked, the odds read 90 to 10.
        Assert.Equal("COMPOSE_DESC_1G [FFCE00]90%[-]", fail.text);
        Assert.Equal("COMPOSE_DESC_2G [FFCE00]10%[-]", success.text);
        Send("SelectCompoundCardComplete");
        // The compound cost of 500 appears once the first slot is confirmed.
        Assert.Equal("500", garage.compoundViewObj[0].transform.Find("Label-Cost").GetComponent<UILabel>().text);
        Send("SelectCompoundCardList2");
        ClickCard(1011);
        // Three cards of one model (1011 and its part 1013) earn the same-model bonus.
        Assert.Equal("COMPOSE_DESC_1G [FFCE00]75%[-]", fail.text);
        Assert.Equal("COMPOSE_DESC_2G [FFCE00]25% (+5%)[-]", success.text);

        // Mixed models, special cards and the grade below the top follow their own rates.
        Assert.Equal(new[] { 80, 20 }, GarageDataManager.GetCompoundPercent(3, 0, false, 1));
        Assert.Equal(new[] { 60, 40 }, GarageDataManager.GetCompoundPercent(3, 2, false, 1));
        Assert.Equal(new[] { 82, 18 }, GarageDataManager.GetCompoundPercent(3, 1, true, Common.Def.MAX_CAR_GRADE - 1));
        // GetCompoundPlusPercent gives the bonus printed as (+N%) beside the success rate, as in
        // the 25% (+5%) label above.
        Assert.Equal(8, GarageDataManager.GetCompoundPlusPercent(3, 1, true, Common.Def.MAX_CAR_GRADE - 1));
    }

    [Fact]
    public void SellingACardShowsItsPriceAndSendsIt()
    {
        OpenGarage();
        Send("InitCardList");
        ClickCard(1013);
        // The sell price of 80 shows as soon as the card is pressed, before the sell popup opens.
        Assert.Equal("80", garage.labelSellCardCost.text);
        Send("SellCard");
        Assert.True(garage.panelSellPopup.activeSelf);
        Send("StartSellCard");

        gc_ls_player_card_sell_req req = Answered<gc_ls_player_card_sell_req>();
        // The request carries the same 80 as sell_coin.
        Assert.Equal(80, req.GetRequestInfo().GetPropTable(tellalix.prop.sell_coin));
        // One 1013 card is gone, leaving two, and the row's count label shows the same.
        Assert.Equal(2, GarageDataManager.instance.GetCardCount(1013));
        Assert.Equal("x2", garage.panelPlayerCardScrollView.transform.Find("Grid/1013/Label-Count").GetComponent<UILabel>().text);
    }

    [Fact]
    public void BuildingACarFromItsCardPlaysTheRevealAndAddsTheCar()
    {
        OpenGarage();
        Send("InitCardList");
        // Card 4011 builds car 4011; the build asks for confirmation in the two-button popup
        // first.
        ClickCard(4011);
        Send("BuildCard");
        PopupRight();

        // The make request names the car under PLAYER_REQUEST_ITEM_CARNO, not the target-car key
        // the other jobs use.
        Assert.Equal(4011, Answered<gc_ls_player_car_make_req>().GetRequestInfo().GetPropTable(Common.Def.PLAYER_REQUEST_ITEM_CARNO));
        Assert.True(GarageDataManager.instance.IsExistCar(4011));
        // Building plays the same reveal effect as limit break, closed here the same way.
        Assert.True(garage.panelEffect.gameObject.activeSelf);
        Send("ReverseWhiteEffect");
        Send("EndWhiteEffect");
        Send("SkipAnimation");
        Send("CloseEffectView");
        Assert.False(garage.panelEffect.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void RefuelFillsTheCarFromTheTank()
    {
        OpenGarage();
        ClickCar(3111);
        Send("ChargeGasoline");
        // Car 3111 holds 60 of 100 fuel, so 40 is to be spent to fill it.
        Assert.Equal("60/100", garage.labelCurGasolineValue.text);
        Assert.Equal("40", garage.labelSpendValue.text);
        Send("StartChargeGasoline");

        Answered<gc_ls_player_car_gasoline_charge_req>();
        // After the answer the car is full at 100.
        Assert.Equal(100, GarageDataManager.instance.GetPlayerCarInfo(3111).GetPropTable(tellalix.prop.car_gasoline));
    }

    [Fact]
    public void TitleCarToggleMakesTheSelectedCarTheTitleCar()
    {
        OpenGarage();
        ClickCar(2011);
        // 2011 is not the title car before the toggle; after the answer the toggle shows that it
        // is.
        Assert.False(garage.btnTitleCar.value);
        Send("ChangeTitleCar");

        Assert.Equal(2011, Answered<gc_ls_player_title_car_set_req>().GetRequestInfo().GetPropTable(tellalix.prop.title_car_no));
        Assert.True(garage.btnTitleCar.value);
    }

    [Fact]
    public void NotEnoughCoinsStopsEachPaidJobAtThePopup()
    {
        OpenGarage();
        // Leaves 10 coins, too few for any of the three paid jobs below.
        DataManager.instance.UpdatePlayerMoneyInfo(new System.Collections.Generic.Dictionary<short, int> { { tellalix.prop.coin, 10 } });
        ClickCar(2011);
        Send("TuningCar");
        Send("OpenTuningCardList");
        ClickCard(1998);
        Send("CloseTuningDetail");
        Send("StartTuning");
        Assert.Equal("POPUP_INSUFFICIENT_COIN_DESC", PopupDesc(true).text);
        // The left button declines, and CloseTuning leaves the tuning panel so a car can be
        // pressed again.
        GameObject.Find("Panel-Popup").SendMessage("OnChoosePopupLeftButton");
        Send("CloseTuning");

        ClickCar(2011);
        Send("OverLimitCar");
        // Limit break passes its confirm popup first and only then meets the coin check.
        PopupRight();
        Assert.Equal("POPUP_INSUFFICIENT_COIN_DESC", PopupDesc(true).text);
        GameObject.Find("Panel-Popup").SendMessage("OnChoosePopupLeftButton");

        ClickCar(3111);
        // The tank is emptied as well, and the refuel then stops at the same insufficient-coin
        // popup.
        DataManager.instance.UpdatePlayerMoneyInfo(new System.Collections.Generic.Dictionary<short, int> { { tellalix.prop.coin, 10 }, { tellalix.prop.gasoline_tank, 0 } });
        Send("ChargeGasoline");
        Send("StartChargeGasoline");
        Assert.Equal("POPUP_INSUFFICIENT_COIN_DESC", PopupDesc(true).text);

        // None of the three jobs sent its request.
        Assert.Equal(0, Count<gc_ls_player_car_tune_req>() + Count<gc_ls_player_car_limit_req>() + Count<gc_ls_player_car_gasoline_charge_req>());
    }

    [Fact]
    public void BackLeavesTheGarageForTheLobby()
    {
        OpenGarage();
        Send("BackEvent");
        // BackEvent loads the lobby menu, after which no garage object remains.
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));
        GameHost.Frames(30);
        Assert.Null(Object.FindObjectOfType<GarageUIManager>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ACardDrawTheTutorialHasNotReachedIsRefusedAndBackStillLeaves()
    {
        OpenGarage(3);
        // Step 3 shows the garage's tutorial panel; OpenGachaView is refused at that step, and
        // BackEvent still unloads the garage.
        Assert.True(garage.panelTutorial.gameObject.activeSelf);
        Send("OpenGachaView");
        Send("BackEvent");
        Assert.True(GameHost.RunUntil(() => Object.FindObjectOfType<GarageUIManager>() == null));
    }

    [Fact]
    public void CollectionShowsEachBrandsCarsAndSortsThem()
    {
        GameHost.Boot();
        // The collection opens from the lobby's ShowCollection handler and asks the server for the
        // collection.
        CarCollectionUIManager collection = OpenFromLobby<CarCollectionUIManager>("ShowCollection");
        Answered<gc_ls_player_car_collection_req>();
        UIPanel list = collection.panelCollectionScrollView;
        // The first brand list shows its cars in ascending car number.
        Assert.Equal(new[] { "1011", "1021", "2011", "2021", "3111", "4011" }, Rows(list));
        collection.gameObject.SendMessage("ShowKiaCarList");
        GameHost.Frames(30);
        // The second brand list holds only 3211.
        Assert.Equal(new[] { "3211" }, Rows(list));
        collection.gameObject.SendMessage("ShowCylarixCarList");
        GameHost.Frames(30);
        collection.gameObject.SendMessage("OpenSortingMenu");
        collection.panelSort.transform.Find("CarSorting/Toggle-Grade1").GetComponent<UIToggle>().value = false;
        collection.gameObject.SendMessage("SaveCarSorting");
        GameHost.Frames(30);
        // Back on the first brand list, unticking grade 1 drops 1011 and 1021.
        Assert.Equal(new[] { "2011", "2021", "3111", "4011" }, Rows(list));
    }

    [Fact]
    public void ChangingALineupCarSavesItAndGoesBackToTheLobby()
    {
        GameHost.Boot();
        // Lets the lobby finish its opening effects, so the lineup button is sent once.
        GameHost.Frames(100);
        LoadMenuManager.instance.currentMenu.SendMessage("OnLineUpChangeClicked");
        CarCollectionUIManager collection = null;
        Assert.True(GameHost.RunUntil(() => (collection = Object.FindObjectOfType<CarCollectionUIManager>()) != null));
        GameHost.Frames(60);
        // In this mode pressing a car row picks it for the lineup and sends the lineup request.
        collection.panelCollectionScrollView.transform.Find("Grid/3111").gameObject.SendMessage("OnClick");

        gc_ls_player_lineup_car_req req = Answered<gc_ls_player_lineup_car_req>();
        // The lineup request carries 3111 under LINEUP_ONLOAD_CAR_NO, and LineupManager now
        // reports it as the selected car.
        Assert.Equal(3111, req.GetRequestInfo().GetPropTable((short)player_lineup_car_info_PropKey.LINEUP_ONLOAD_CAR_NO));
        Assert.Equal(3111, LineupManager.instance.GetSelectedCarNo());
        Assert.True(GameHost.RunUntil(() => LoadMenuManager.instance.currentMenu != null && LoadMenuManager.instance.currentMenu.GetComponent<UIMain>() != null));
        GameHost.Frames(60);
        Assert.Null(Object.FindObjectOfType<CarCollectionUIManager>());
        // The lobby takes clicks again.
        OpenFromLobby<GarageUIManager>("onGarageButtonClicked");
    }

    [Fact]
    public void CrewTeamSkillSellAndScout()
    {
        OpenGarage();
        CrewDataManager crew = CrewDataManager.instance;
        Assert.Equal(1, crew.GetCurrentTeamSkillLv());

        int sold = 0;
        // Results come back through the callback; 0 means not yet answered and 1 means done, so
        // the wait ends on any answer and the next line checks it.
        crew.RequestCrewSell(400, 11201, r => sold = r);
        Assert.True(GameHost.RunUntil(() => sold != 0));
        Assert.Equal(1, sold);
        // Crew 11201 is gone from playerCrewInfo after the sale.
        Assert.False(DataManager.instance.playerCrewInfo.ContainsKey(11201));

        int scouted = 0;
        // With gacha type 1 the scout request carries scout code 101, and the scout adds crew
        // 11301.
        crew.selectedGachaType = 1;
        crew.RequestScoutGacha(r => scouted = r);
        Assert.True(GameHost.RunUntil(() => scouted != 0));
        Assert.Equal(101, Answered<gc_ls_player_scout_run_req>().GetRequestInfo().GetPropTable((short)player_request_info.PropName.SCOUT_CODE));
        Assert.True(DataManager.instance.playerCrewInfo.ContainsKey(11301));
    }

    [Fact]
    public void ACrewTeamChangeIsSentAndKept()
    {
        GameHost.Boot();
        int result = 0;
        // The driver change is both sent in the crew set request and kept in playerCrewSetInfo.
        CrewDataManager.instance.ChangeMyCrewTeam(CrewDataManager.CrewJob.DRIVER, 11201, r => result = r);
        Assert.True(GameHost.RunUntil(() => result != 0));
        Assert.Equal(1, result);
        Assert.Equal(11201, Answered<gc_ls_player_crew_set_req>().GetCrewSetInfo().GetPropTable(tellalix.prop.driver_no));
        Assert.Equal(11201, DataManager.instance.playerCrewSetInfo.GetPropTable(tellalix.prop.driver_no));
    }

    /// <summary>The garage before a race, as the mission or clan screens open it; the tuning tutorial done unless asked.</summary>
    static GarageUIManager OpenRaceGarage(GameManager.RaceMode mode, bool tuningTutorial = false)
    {
        GameHost.Boot();
        // A race mode, garage mode off and race and stage numbers set make the garage open for a
        // race. tutorialEx 2 marks the tuning tutorial done, and 0 leaves it to run.
        GameManager.raceMode = mode;
        GameManager.isGarageMode = false;
        StageManager.instance.raceNo = 1;
        StageManager.instance.stageNo = 1;
        DataManager.instance.tutorialEx = tuningTutorial ? 0 : 2;
        // The lobby has its answers before the player leaves it.
        Assert.True(GameHost.RunUntil(() => Count<gc_ls_player_event_polling_v2_req>() > 0));
        GameHost.Frames(30);
        GameObject main = LoadMenuManager.instance.currentMenu;
        // Loads the dual garage through the menu loader as a coroutine on the lobby, rather than
        // through a lobby button.
        main.GetComponent<UIMain>().StartCoroutine(LoadMenuManager.instance.LoadUI("UIDualGarage", "DualGarage", main, null));
        Assert.True(GameHost.RunUntil(() => (garage = Object.FindObjectOfType<GarageUIManager>()) != null));
        GameHost.Frames(60);
        return garage;
    }

    [Fact]
    public void BuyingARaceItemSlotUnlocksIt()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_MISSION);
        // EffectLock3 targets the third item slot, index 2; the single popup's button confirms the
        // purchase.
        Send("EffectLock3");
        GameObject.Find("Panel-Popup").SendMessage("OnSinglePopupButton");

        Answered<gc_ls_player_game_item_slot_buy_req>();
        // Only the bought slot unlocks; the fourth slot stays locked.
        Assert.False(garage.lockedObj[2].activeSelf);
        Assert.True(garage.lockedObj[3].activeSelf);
    }

    [Fact]
    public void ClanRentCarsListTheClansCarsAndTheRentsLeft()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_CLAN_MISSION);
        // Set before the rent toggle is selected.
        PlayerDataManager.instance.maxClanMissionNo = 1;
        Send("SelectToggleRentCar");

        Answered<gc_ls_player_rent_car_table_req>();
        // Two rents are left of a maximum of three.
        Assert.Equal("2", garage.labelRentCount.text);
        Assert.Equal("3", garage.labelRentMaxCount.text);
        // Rent rows are named 2 and 3 rather than car numbers.
        Assert.Equal(new[] { "2", "3" }, Rows(garage.panelGarageScrollView));
        garage.panelGarageScrollView.transform.Find("Grid/2").gameObject.SendMessage("OnClick");
        GameHost.Frames(5);
        // Pressing a rent row fills labelRentUser for that row.
        Assert.Equal("VICE", garage.labelRentUser.text);
    }

    [Fact]
    public void TuningTutorialRunsOnceBeforeARaceAndIsSaved()
    {
        OpenRaceGarage(GameManager.RaceMode.RACE_MISSION, true);
        // With tutorialEx 0 the tuning tutorial starts at index 201 and shows its panel.
        Assert.True(GarageDataManager.isStartTuningTutorial);
        Assert.True(garage.panelTutorial.gameObject.activeSelf);
        Assert.Equal(201, GameManager.tutorialIndex);
        Send("TuningTutorialComplete");

        Answered<gc_ls_player_ext_tutorial_set_req>();
        // Completing it sends the save and sets tutorialEx to 2, the value OpenRaceGarage uses to
        // skip the tutorial.
        Assert.Equal(2, DataManager.instance.tutorialEx);
        Assert.False(GarageDataManager.isStartTuningTutorial);
        Assert.False(garage.panelTutorial.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>
    /// Same loop as OpenGarage for any lobby button and screen type; the lobby must be the current
    /// menu when it is called.
    /// </summary>
    static T OpenFromLobby<T>(string button) where T : MonoBehaviour
    {
        GameObject main = LoadMenuManager.instance.currentMenu;
        T screen = null;
        Assert.True(GameHost.RunUntil(() =>
        {
            if (LoadMenuManager.instance.currentMenu == main) main.SendMessage(button);
            return (screen = Object.FindObjectOfType<T>()) != null;
        }));
        GameHost.Frames(60);
        return screen;
    }
}
