/*
 * Builds the garage car list and fills the panels for the selected car. ResetList picks the list
 * source: the car handed over from the main screen, one tutorial car, the filtered clan rent-car
 * dictionary, challenge-grade cars, or the enabled cars. It hands the list to garageScrollList and
 * subscribes ScrollListComplete. That handler removes itself and defers AttachCar, which
 * highlights the chosen entry and fills its details. mIsEnableKey works as an input lock: the mode
 * toggles clear it before rebuilding and the completion paths set it again. The selection lives in
 * mSelectCarNo and mSelectRentUserNo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
// using GameProtocol;
// using CarDefine;
using tellalix;
using tellalix.protocol;

// using ResultsDefine;
// using ResultDefine;

// using ClanDefine;

public partial class GarageUIManager : MonoBehaviour {

    /// <summary>
    /// The branches are tried in order, and the first three end with an early return. Only the
    /// challenge list and the enabled-car list reach the shared tail below, which chooses the
    /// selected car and shows the list for the current garage state.
    /// </summary>
    public void ResetList() {
        List<short> carList = null;

        // Opening from the main screen's car-info path skips the scroll list, selects the car
        // passed from the main screen and goes straight to tuning. defaultPath is reset to
        // DEFAULT_PATH_MAIN so that the next ResetList takes the normal route.
        if (GameManager.defaultPath == GameManager.DefaultPath.DEFAULT_PATH_MAIN_CAR_INFO) {
            mSelectCarNo = GarageDataManager.tuningCarNoFromMain;
            GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;

            // ƒXƒNƒƒ[ƒ‹ƒŠƒXƒg‚Ì•`‰æ‚ğÈ—ª
            SelectCar(mSelectCarNo, false);

            // No scroll list is built on this path, so ScrollListComplete and AttachCar never run.
            // The screen unlock and the removal of the previous menu must therefore happen here.
            RequestErrorHandler.instance.SetDisableScreen(false);
            LoadMenuManager.instance.DestroyBeforeMenu(this.atlasGarageV2.name);
            this.mIsEnableKey = true;
            TuningCar();
            return;
        }
        else if (mGarageState == GarageState.STATE_GARAGE_RACE && GarageDataManager.isStartTuningTutorial) {
            // During the tuning tutorial the list holds one fixed car number and uses the dummy
            // race scroll list instead of the player's cars.
            carList = new List<short>();
            mSelectCarNo = 1021;
            carList.Add(mSelectCarNo);
            
            this.garageScrollList.ShowRaceCarDummyScollList(carList, this.mTrackTypeList);
            ShowTuningTutorial();
            mIsEnableKey = true;
            // SelectCar returns at once while mIsEnableKey is false, so the key must be set true
            // on the line above before this call.
            SelectCar(mSelectCarNo, false);
            RequestErrorHandler.instance.SetDisableScreen(false);
            LoadMenuManager.instance.DestroyBeforeMenu(this.atlasGarageV2.name);
            return;
        }
        else if (mIsRentMode && mGarageState == GarageState.STATE_GARAGE_RACE) {
            // With no rent entries at all, the selection is cleared to 0L, the owner panel is
            // hidden and the list is emptied. Input is unlocked because no completion callback
            // will come.
            if (garageDataManager.rentCarUserList == null || garageDataManager.rentCarUserList.Count == 0) {
                // ˆæí‚èlˆê——
                mSelectRentUserNo = 0L;
                NGUITools.SetActive(objRentOwnerInfo, false);
                garageScrollList.RemoveScrollList();
                InitCarValue();
                mIsEnableKey = true;
                return;
            }
            else {

                // filterList and specList can remove every entry even when rentCarUserList is not
                // empty, which is why the same empty handling is repeated below.
                Dictionary<long, player_clan_rent_car_info> rentCarDict = garageDataManager.GetRentCarDictionary(filterList, specList);

                if (rentCarDict.Count == 0) {
                    mSelectRentUserNo = 0L;
                    NGUITools.SetActive(objRentOwnerInfo, false);
                    garageScrollList.RemoveScrollList();
                    InitCarValue();
                    mIsEnableKey = true;
                    return;
                }

                // 0L marks "none" in both variables. firstCarUserNo keeps whichever key the
                // enumeration yields first, as a fallback, and the loop stops at the first owner
                // whose car matches mTrackTypeList.
                long firstCarUserNo = 0L;
                mSelectRentUserNo = 0L;

                foreach (KeyValuePair<long, player_clan_rent_car_info> pair in rentCarDict) {
                    // ˆê‰ñÅİ“I‚É‚Í‚ß‚Ä‚¨‚­
                    if (firstCarUserNo == 0L) {
                        firstCarUserNo = pair.Key;
                    }

                    // ŒŸ¶”»’è
                    if (garageDataManager.IsMatchingRentCar(pair.Key, this.mTrackTypeList) == true) {
                        this.mIsNoMachingCar = false;
                        this.mSelectRentUserNo = pair.Key;
                       break;
                    }
                }

                // ‘S‚Ä‚Ìƒ†[ƒU[ƒŒƒ“ƒ^ƒ‹ƒJ[‚ª¯ÎŞ°‚ÆˆÀ‚µ‚È‚©‚Á‚½
                if (this.mSelectRentUserNo == 0L) {
                    // No rental matched the track types, so the first entry is selected anyway.
                    // mIsNoMachingCar makes AttachCar show the no-match panel.
                    mIsNoMachingCar = true;
                    this.mSelectRentUserNo = firstCarUserNo;
                }

                // The handler is added before the list is shown so the completion event is not
                // missed. ScrollListComplete removes itself, which keeps it from piling up across
                // rebuilds.
                garageScrollList.scrollListComplete += ScrollListComplete;
                garageScrollList.ShowRentCarScrollList(rentCarDict, this.mTrackTypeList);
                return;
            }
        }
        else if (mGarageState == GarageState.STATE_GARAGE_RACE && GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE) {

            // In a challenge race the cars are further limited by mChallengeLimitCarGrade.
            carList = garageDataManager.GetChallengeAllCarList(filterList, specList, this.mChallengeLimitCarGrade);
        }
        else {
            carList = garageDataManager.GetEnableCarList(filterList, specList);
        }

        // An empty list leaves mSelectCarNo at 0, which AttachCar treats as "nothing selected" and
        // answers with InitCarValue. A positive earlier selection is kept. Otherwise the first car
        // is taken; for example, SelectToggleMyCar sets 0 first, so the list [1031, 2041] selects
        // 1031.
        if (carList.Count == 0) {
            mSelectCarNo = 0;
        }
        else {
            if (mSelectCarNo <= 0) {
                mSelectCarNo = carList[0];
            }
        }

        // Only the main and race states show a list here. In any other state no handler is added,
        // so AttachCar does not run from this call.
        if (mGarageState == GarageState.STATE_GARAGE_MAIN) {
            garageScrollList.scrollListComplete += ScrollListComplete;
            garageScrollList.ShowCarScrollList(carList);
        }
        else if (mGarageState == GarageState.STATE_GARAGE_RACE) {
            garageScrollList.scrollListComplete += ScrollListComplete;

            if (carList.Count != 0) {
                // Only a selection equal to the first entry is replaced by GetConformCar. If that
                // returns 0, no car conforms, so the first car is kept and the no-match flag is
                // set. With an empty list, mIsNoMachingCar keeps its earlier value.
                if (mSelectCarNo == carList[0]) {
                    mSelectCarNo = garageDataManager.GetConformCar(carList, this.mTrackTypeList);
                }

                if (mSelectCarNo == 0) {
                    mIsNoMachingCar = true;
                    mSelectCarNo = carList[0];
                }
                else {
                    mIsNoMachingCar = false;
                }
            }
            garageScrollList.ShowRaceCarScrollList(carList, this.mTrackTypeList);
        }
    }

    /// <summary>
    /// Runs once per list build because it removes itself first. AttachCar is called through Invoke
    /// by name, so renaming that method breaks this call without a compile error. mIsEnableKey is
    /// set now, before the delayed AttachCar runs, so the SelectCar call inside AttachCar is not
    /// ignored.
    /// </summary>
    void ScrollListComplete() {
        garageScrollList.scrollListComplete -= ScrollListComplete;
        Invoke("AttachCar", 0.001f);
        mIsEnableKey = true;
    }

    /// <summary>
    /// This is the one-shot completion handler for playerCardScrollList. In the card-list state it
    /// resets the sell cost. It reattaches the earlier card only if the player still owns it and
    /// AttachCardItem succeeds; otherwise the selection falls back to 0.
    /// </summary>
    void CardScrollListComplete() {
        playerCardScrollList.scrollListComplete -= CardScrollListComplete;

        if (mGarageState == GarageState.STATE_GARAGE_CARD_LIST) {
            // ‰Šú‰»
            mCost           = 0;
            // "{0:n0}" prints with group separators and no decimals, for example 12345 as "12,345"
            // in an English culture.
            labelSellCardCost.text = string.Format("{0:n0}", mCost);

            if (mSelectCardNo != 0 && garageDataManager.GetCardCount((short)mSelectCardNo) != 0) {
                if (playerCardScrollList.AttachCardItem((short)mSelectCardNo, mIsNewCard)) {
                    mIsEnableKey = true;
                    SelectCardItem(mSelectCardNo);
                } else {
                    mSelectCardNo = 0;
                }
            }
            else {
                mSelectCardNo = 0;
            }
        }

        // Runs in every state, with the card number cast to short, so a cleared selection shows
        // car info for 0.
        ShowCarInfo((short)mSelectCardNo);
        mIsEnableKey = true;
    }

    void AttachCar() {

        if (mIsRentMode) {
            garageScrollList.AttachRentItem(mSelectRentUserNo);
            ShowRentCarInfo();
        }
        else {
            // The return value of AttachCarItem becomes the over-limit flag passed to SelectCar. A
            // number of 0 means nothing is selected, so the values are reset instead.
            mIsEnableOverLimit = garageScrollList.AttachCarItem(mSelectCarNo);
            if (mSelectCarNo == 0) {
                InitCarValue(); 
            }
            else {
                SelectCar(mSelectCarNo, mIsEnableOverLimit);
            }
        }

        // The loading screen and the previous menu are released only after the list item is
        // attached and its details are filled.
        RequestErrorHandler.instance.SetDisableScreen(false);
        LoadMenuManager.instance.DestroyBeforeMenu(atlasGarageV2.name);

        // no match car case
        if (mGarageState == GarageState.STATE_GARAGE_RACE && mIsNoMachingCar) {

            // A single track type maps 0–3 through the switch, and any other single value leaves
            // str empty. With several types, containing 1 or 3 picks the rain text; for example
            // [0,3] gives "ON_OFF_ROAD_RAIN" and [0,2] gives "ON_OFF_ROAD". The localized text is
            // then inserted into the NO_CARS format string.
            string str = string.Empty;

            if (mTrackTypeList.Count == 1) {
                switch (mTrackTypeList[0]) {
                    case 0: str = "ONROAD";
                        break;
                    case 1: str = "ONROAD_RAIN";
                        break;
                    case 2: str = "OFFROAD";
                        break;
                    case 3: str = "OFFROAD_RAIN";
                        break;
                }
            }
            else {
                if (mTrackTypeList.Contains(1) || 
                    mTrackTypeList.Contains(3)) {
                    str = "ON_OFF_ROAD_RAIN";
                }
                else {
                    str = "ON_OFF_ROAD";
                }
            }
            panelNoMatchCar.SetActive(true);
            labelNoMatchCar.text = string.Format(Localization.Localize("NO_CARS"), Localization.Localize(str));
        }
        else {
            panelNoMatchCar.SetActive(false);
        }
    }

    // ‚©‚¢——’T‚·
    public void SelectToggleMyCar() {

        // A click while input is locked is undone by forcing both toggles back to the current
        // mode: toggleRent[0] is on in own-car mode and toggleRent[1] is on in rent mode.
        if (!mIsEnableKey) {
            if (mIsRentMode) {
                toggleRent[0].value = false;
                toggleRent[1].value = true;
            }
            else {
                toggleRent[0].value = true;
                toggleRent[1].value = false;
            }
            return;
        }

        // Locks input, leaves rent mode and clears both selections, so ResetList picks the first
        // car. The completion path of ResetList unlocks input again.
        mIsEnableKey = false;
        mIsRentMode = false;
        garageScrollList.RemoveScrollList();
        NGUITools.SetActive(objRentInfo, false);
        NGUITools.SetActive(objCardInfo, true);
        NGUITools.SetActive(objMyInfo, true);
        
        this.mSelectCarNo     = 0;
        this.mSelectRentUserNo = 0L;

        ShowTitleCarBtn(true);
        ResetList();
    }

    // ‚©‚¢——ŒŸ¶
    public void SelectToggleRentCar() {
        
        if (!mIsEnableKey) {
            if (mIsRentMode) {
                toggleRent[0].value = false;
                toggleRent[1].value = true;
            }
            else {
                toggleRent[0].value = true;
                toggleRent[1].value = false;
            }
            return;
        }

        // Clears the panels before switching to rent mode. The rent list is requested
        // asynchronously, and ShowRentCarList continues once the counts arrive. Input stays locked
        // until then.
        mIsEnableKey = false;
        mIsRentMode = true;
        panelNoMatchCar.SetActive(false);
        ShowTitleCarBtn(false);
        InitCarValue();
        garageScrollList.RemoveScrollList();
        NGUITools.SetActive(objMyInfo, false);
        NGUITools.SetActive(objCardInfo, false);
        NGUITools.SetActive(objRentInfo, true);
        NGUITools.SetActive(objRentOwnerInfo, false);

        this.labelEmptyCar.text = string.Empty;

        this.mSelectCarNo = 0;
        this.mSelectRentUserNo = 0L;
        garageDataManager.RequestRentCarList(ShowRentCarList);
    }

    /// <summary>
    /// The label shows the remaining rentals: for example, 2 used of 5 shows 3 and 5.
    /// </summary>
    void ShowRentCarList(int curRentCount, int maxRentCount) {
        this.mEnableRentMaxCount = maxRentCount;
        this.mEnableRentCount = maxRentCount - curRentCount;

        this.labelRentCount.text = string.Format("{0}", this.mEnableRentCount);
        this.labelRentMaxCount.text = string.Format("{0}", this.mEnableRentMaxCount);

        // This check uses the unfiltered rentCarUserList. The filtered result is checked again
        // inside ResetList.
        if (garageDataManager.rentCarUserList.Count <= 0) {
            this.labelEmptyCar.text = Localization.Localize("CLANGARAGE_EMPTYCLANCAR");
            mIsEnableKey = true;
        }
        else {
            this.labelEmptyCar.text = string.Empty;
            // mIsRentMode is already true at this point, so ResetList takes the rent branch when
            // the garage is in the race state.
            ResetList();
        }
    }

    public void SelectRentCar(long userNo) {
        // -1 means "no entry" and is ignored. Unlike SelectCar, this method does not check the
        // input lock.
        if (userNo == -1) { return; }

        mSelectRentUserNo = userNo;
        ShowRentCarInfo();
    }

    public void SelectCar(short carNo, bool isEnableOverLimit) {
        // Selection is ignored while input is locked, which is why callers set mIsEnableKey before
        // calling.
        if (!mIsEnableKey) { return; }

        mSelectCarNo = carNo;
        InitCarValue();
        // The flag is assigned after InitCarValue, so the value passed in is the one that remains
        // whatever InitCarValue does.
        mIsEnableOverLimit = isEnableOverLimit;

        if (mSelectCarNo != -1) {
            // The title-car toggle is checked only when the selection equals
            // DataManager.instance.titleCarNo.
            if (mSelectCarNo == DataManager.instance.titleCarNo) {
                btnTitleCar.value = true;
            }
            else {
                btnTitleCar.value = false;
            }
            ShowCarInfo(mSelectCarNo);
        }
        else {
            // ˆê””­À—pˆ—
            if (mGarageState == GarageState.STATE_GARAGE_MAIN) {
                // A car number of -1 detaches the highlighted item instead of showing info.
                // DetachCarItem gets true only in the main garage state.
                garageScrollList.DetachCarItem(true);
            }
            else {
                garageScrollList.DetachCarItem(false);
            }
        }
    }
    // ‰E‘¤ƒJ[ƒhƒ_ƒ~[ÀŞ²Ì§ÊŞÀ²Ù
    public void OpenDummyGarageMenuInRace() {

        // Works only during the tuning tutorial, and only once, because mIsTutorialEnableKey is
        // cleared. The in-race panel is filled with fixed values: level 1, a full bar, the normal
        // wing sprite, grade sprite popup_c0 and all over-limit pips hidden.
        if (GarageDataManager.isStartTuningTutorial && mIsTutorialEnableKey) {
            this.mIsTutorialEnableKey = false;
            this.mIsTutorialComplete = true;
            ShowTutorialComment();

            NGUITools.SetActive(this.panelGarageInRace.gameObject, true);

            GameObject carInfo = this.uiGarageCarInfo.transform.Find("UI-CarInfo").gameObject;

            //È”Pì¬
            UITexture tex = carInfo.transform.Find("Texture_Icon").GetComponent<UITexture>();
            // LoadCarIcon is started as a coroutine with the car number as a string, so the icon
            // appears when that coroutine sets it.
            string url = string.Format("{0}", this.mSelectCarNo);
            StartCoroutine(LoadCarIcon(tex, url));

            //ÚŞÃ×ÚÙ‚Ì•\‚¦“ü‚ê
            UILabel label = carInfo.transform.Find("Label-Level").GetComponent<UILabel>();
            UISprite barIcon = carInfo.transform.Find("UniqueIcon").GetComponent<UISprite>();
            // ƒCƒ‰ƒXƒg”»’è‚É•Ï‰»
            barIcon.spriteName = "grge_sell_count_wing_nm";
            UISlider slider = carInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
            slider.value = 1;

            label.text = string.Format("{0}", 1);

            UISprite spriteGrade = carInfo.transform.Find("Grade").GetComponent<UISprite>();
            spriteGrade.spriteName = string.Format("popup_c{0}", 0);

            // ƒI[ƒo[ƒŠƒ~ƒbƒgˆ—
            for (int i = 0; i<3; i++) {
                string overLimitPath = string.Format("UI-OverLimit/OverLimit{0}", i + 1);
                GameObject overLimitNode = carInfo.transform.Find(overLimitPath).gameObject;
                NGUITools.SetActive(overLimitNode, false);
            }
        }
    }

    // ‰E‘¤ƒJ[ƒhƒ‚[ÀŞ²Ì§ÊŞÀ²Ù(Œ»İ‹N“®’†‚Ì×İÏÚ°‚Ìî•ñ‚ğQÆ‚µ‚Äî‚Ì“ü‚ê‚é)
    public void OpenGarageMenuInRace() {
        // Needs unlocked input and a non-zero selection. After rent selection, mSelectCarNo holds
        // the rented car's number.
        if (!mIsEnableKey || this.mSelectCarNo == 0) {
            return;
        }

        NGUITools.SetActive(this.panelGarageInRace.gameObject, true);
        GameObject carInfo = this.uiGarageCarInfo.transform.Find("UI-CarInfo").gameObject;
       
        //È”Pì¬
        UITexture tex = carInfo.transform.Find("Texture_Icon").GetComponent<UITexture>();
        UILabel label = carInfo.transform.Find("Label-Level").GetComponent<UILabel>();
        UISprite carDecoIcon = carInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();
        UISprite uniqueIcon = carInfo.transform.Find("UniqueIcon").GetComponent<UISprite>();
        uniqueIcon.spriteName = GarageDataManager.GetScrollCardIconName(this.mSelectCarNo);
        
        carDecoIcon.spriteName = "grge_sell_deco";

        // Žæ“¾
        player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(this.mSelectCarNo);
        // The values read here feed the level label, the bar, the grade sprite, the over-limit
        // pips and the tuning icon below.
        int level            = playerCarInfo.GetPropTable(324);
        int levelLimit       = playerCarInfo.GetPropTable(325);
        int carMaxOverLimit  = garageDataManager.GetCarMaxOverLimitCount(this.mSelectCarNo);
        int carOverLimit     = garageDataManager.GetCarOverLimitCount(this.mSelectCarNo);
        int grade            = GarageDataManager.GetCarGrade(this.mSelectCarNo);
        int carEnableOverLimt = garageDataManager.GetCarEnableOverLimit(this.mSelectCarNo);

        // Integer division replaces the car number's last digit to form the two card numbers: car
        // 1032 gives card 1031 and card 1032. A last digit of 2 also marks the car itself as the
        // sp variant further down.
        int normalCarCardNo = (this.mSelectCarNo / 10) * 10 + 1;
        int spCarCardNo = (this.mSelectCarNo / 10) * 10 + 2;
        int normalCardCount = garageDataManager.GetCarCardCount((short)normalCarCardNo);
        int spCardCount = garageDataManager.GetCarCardCount((short)spCarCardNo);

        int expMax           = playerCarInfo.GetPropTable(722);
        int expPer           = playerCarInfo.GetPropTable(724);

        UISlider slider = carInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
        // The bar is filled to the float ratio of the two values, for example 30 / 120 = 0.25.
        slider.value = (float)expPer / (float)expMax;

        tellalix.protocol.game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(this.mSelectCarNo);
        List<int> pitchList = GarageDataManager.GetCarTypeList(gameCarInfo);

        // The deco sprite becomes "grge_sell_ok" if any track type is among the car's types. break
        // only leaves the inner loop, but the sprite is already set by then.
        for (int i = 0; i < this.mTrackTypeList.Count; i++) {
            foreach (int val in pitchList) {
                if (this.mTrackTypeList[i] == val) {
                    carDecoIcon.spriteName = "grge_sell_ok";
                    break;
                }
            }
        }

        label.text = string.Format("{0}", level);

        string url = string.Format("{0}", this.mSelectCarNo);
        StartCoroutine(LoadCarIcon(tex, url));

        UISprite spriteGrade = carInfo.transform.Find("Grade").GetComponent<UISprite>();
        // Grade 1 maps to sprite popup_c0, grade 3 to popup_c2.
        spriteGrade.spriteName = string.Format("popup_c{0}", grade-1);

        UISprite barIcon = carInfo.transform.Find("UniqueIcon").GetComponent<UISprite>();
        if (this.mSelectCarNo % 10 == 2) {
            barIcon.spriteName = "grge_sell_count_wing_sp";
        }
        else {
            barIcon.spriteName = "grge_sell_count_wing_nm";
        }

        GameObject uniqueCarIconEx = carInfo.transform.Find("UniqueCarIconEx").gameObject;
        NGUITools.SetActive(uniqueCarIconEx, false);

        // isFindSpCard limits the card-colour hint to the first pip that is not yet filled.
        bool isFindSpCard = false;
        // ƒI[ƒo[ƒŠƒ~ƒbƒgˆ—
        for (int i = 0; i<3; i++) {
            string overLimitPath = string.Format("UI-OverLimit/OverLimit{0}", i + 1);
            GameObject overLimitNode = carInfo.transform.Find(overLimitPath).gameObject;
            overLimitNode.SetActive(true);
            UISprite background = overLimitNode.gameObject.transform.Find("Background").GetComponent<UISprite>();
            UISprite checkMark = overLimitNode.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();

            // Pips above carMaxOverLimit are hidden, and pips up to carOverLimit are filled blue.
            // On the next pip, an sp car prefers a normal card (blue) and a normal car prefers an
            // sp card (orange). Example: max 3, current 1, a normal car with 2 sp cards gives
            // blue, orange, empty.
            if (carMaxOverLimit >= i+1) {
                NGUITools.SetActive(background.gameObject, true);
                checkMark.spriteName = string.Empty;
                if (carOverLimit >= i+1) {
                    checkMark.spriteName = "grge_sell_count_blue";
                    checkMark.gameObject.GetComponent<TweenAlpha>().Play(false);

                    // On the last filled pip, when every over-limit is used, a normal-wing car
                    // that also has sp cards shows uniqueCarIconEx.
                    if ((carMaxOverLimit == carOverLimit) && (carOverLimit == i + 1)) {
                        if (barIcon.spriteName == "grge_sell_count_wing_nm") {
                            if (spCardCount > 0) {
                                NGUITools.SetActive(uniqueCarIconEx, true);
                            }
                        }
                    }
                }
                else {
                    if (!isFindSpCard) {
                        if (carEnableOverLimt > 0) {
                            if (this.mSelectCarNo % 10 == 2) {
                                if (normalCardCount > 0) {
                                    checkMark.spriteName = "grge_sell_count_blue";
                                }
                                else if (spCardCount > 0) {
                                    checkMark.spriteName = "grge_sell_count_orange";
                                }
                            }
                            else {
                                if (spCardCount > 0) {
                                    checkMark.spriteName = "grge_sell_count_orange";
                                }
                                else if (normalCardCount > 0) {
                                    checkMark.spriteName = "grge_sell_count_blue";
                                }
                            }
                            // Set even when neither card count is positive, so later pips stay
                            // blank.
                            isFindSpCard = true;
                        }
                    }
                }
            }
            else {
                NGUITools.SetActive(overLimitNode, false);
            }
        }

        // tuning icon 2 is shown only when the level is below levelLimit and the player owns at
        // least one card.
        if (level < levelLimit && DataManager.instance.playerCardDictionary.Count > 0) {
            NGUITools.SetActive(enableTuningIcon[2].gameObject, true);
        }
        else {
            NGUITools.SetActive(enableTuningIcon[2].gameObject, false);
        }
    }

    // ‰E‘¤ƒJ[ƒh‚ÍÁ‚·
    public void CloseGarageMenuInRace() {
        // Only hides the panel and leaves the selection as it is.
        NGUITools.SetActive(this.panelGarageInRace.gameObject, false);
    }

    //======================================================================================
    //
    // •iç—pŒÅ—LÌª¨Üİ¯¸ÀŞÍİ
    //
    //======================================================================================
    void ShowCarTypeIcon(tellalix.protocol.game_car_info carInfo) {

        // Both checkmarks and both type sprites start hidden or at the -1 icon. mMatchingIndex[i]
        // gets the track type that matches the car's i-th type. Non-matches are never written
        // here, so callers must reset it to -1 first, as ShowRentCarInfo does.
        List<int> typeList = GarageDataManager.GetCarTypeList(carInfo);

        UISprite iconOn1 = panelBottom.gameObject.transform.Find("UI-CarType/Checkmark1").GetComponent<UISprite>();
        UISprite iconOn2 = panelBottom.gameObject.transform.Find("UI-CarType/Checkmark2").GetComponent<UISprite>();
        NGUITools.SetActive(iconOn1.gameObject, false);
        NGUITools.SetActive(iconOn2.gameObject, false);

        // filterˆ—
        spriteCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
        spriteCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);

        string typeName = string.Empty;
        for (int i = 0; i < typeList.Count; i++) {
            foreach (int type in mTrackTypeList) {
                if (type == typeList[i]) {
                    this.mMatchingIndex[i] = type;
                    break;
                }
            }

            // The first type picks its name through the switch. A second type replaces that name
            // with the combined text, where rain depends only on the second type; for example,
            // types [0,3] give "ON_OFF_ROAD_RAIN".
            if (i == 0) {
                spriteCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[i]);
                switch (typeList[i]) {
                case 0:
                        typeName = "ONROAD";
                    break;
                case 1:
                        typeName = "ONROAD_RAIN";
                    break;
                case 2:
                        typeName = "OFFROAD";
                    break;
                case 3:
                        typeName = "OFFROAD_RAIN";
                    break;
                }
            }
            else {
                spriteCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[i]);
                if (typeList[i] == 1 || typeList[i] == 3) {
                    typeName = "ON_OFF_ROAD_RAIN";
                }
                else {
                    typeName = "ON_OFF_ROAD";
                }
            }
        }
        labelCarInfo[1].text = Localization.Localize(typeName);

        // Only in a race are matched checkmarks shown. Their alpha tween is reset and then played
        // forward, so a matching type blinks again on each call.
        if (mGarageState == GarageState.STATE_GARAGE_RACE) {
            for (int i = 0; i < this.mMatchingIndex.Length; i++) {
                if (this.mMatchingIndex[i] != -1) {
                    if (i == 0) {
                        NGUITools.SetActive(iconOn1.gameObject, true);
                        iconOn1.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    }
                    else {
                        NGUITools.SetActive(iconOn2.gameObject, true);
                        iconOn2.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    }
                }
            }

            if (this.mMatchingIndex[0] != -1 && this.mMatchingIndex[1] != -1) {
                iconOn1.gameObject.GetComponent<TweenAlpha>().Play(true);
                iconOn2.gameObject.GetComponent<TweenAlpha>().Play(true);
            }
            else if (this.mMatchingIndex[0] != -1) {
                iconOn1.gameObject.GetComponent<TweenAlpha>().Play(true);
            }
            else if (this.mMatchingIndex[1] != -1) {
                iconOn2.gameObject.GetComponent<TweenAlpha>().Play(true);
            }
        }
    }

    void ShowRentCarInfo() {
        NGUITools.SetActive(objRentOwnerInfo, true);
        // Match slots are cleared here because ShowCarTypeIcon only records matches.
        this.mMatchingIndex[0] = -1;
        this.mMatchingIndex[1] = -1;
        player_clan_rent_car_info playerRentCarInfo = garageDataManager.GetRentCarInfo(mSelectRentUserNo);

        labelRentUserLv.text = string.Format("{0}", playerRentCarInfo.GetPropTable(313));
        labelRentUser.text   = string.Format("{0}", playerRentCarInfo.GetTextTable(403));

        int carNo = playerRentCarInfo.GetPropTable(555);
        // The rented car's number replaces mSelectCarNo, so the later panels work on that car.
        this.mSelectCarNo = (short)carNo;

        int level      = playerRentCarInfo.GetPropTable(324);
        int levelLimit = playerRentCarInfo.GetPropTable(325);
        tellalix.protocol.game_car_info gameCarInfo = garageDataManager.GetGameCarInfo((short)carNo);
        labelCarInfo[0].text = Localization.Localize(GarageDataManager.GetCarName((short)carNo));

        Dictionary<short, game_car_level_stat_info> levelInfoDict = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
        // The stat row is found through the dictionary indexer, so a level missing from the table
        // throws KeyNotFoundException.
        game_car_level_stat_info levelStatInfo = levelInfoDict[(short)level];

        // Å‘åŠî‚ÄÑ°‚Ì¾¯Äİ‚Ìæ“¾
        int maxRarity = garageDataManager.GetFullMaxLevel((short)carNo);

        // Ï°¿٠ºŞİ°•\¦( Te™)
        sliderCarInfo[0].value = (float)levelLimit / (float)maxRarity;

        // æ“¾‚·‚é( Œş‚³£Mñ}‘oi‘¬“xj)
        sliderCarInfo[1].value = (float)(levelStatInfo.GetPropTable(449) / 12f / 291.66666f);

        // æ“¾‚·‚é( “Á«£Mñx™•ûŒüŠpæ“¾•¨i“]’†j)
        sliderCarInfo[2].value = (float)(levelStatInfo.GetPropTable(450) / 100f);

        labelCarInfo[2].text = string.Format("{0:n0}", levelLimit);
        labelCarInfo[3].text = string.Format("{0:n0}", (int)(levelStatInfo.GetPropTable(449) * kpm_to_mph / 12f));
        labelCarInfo[4].text = string.Format("{0:n0}", levelStatInfo.GetPropTable(450));

        // Shows car cards plus joker cards for that car together.
        labelCarInfo[5].text = string.Format("{0:n0}", (garageDataManager.GetCarCardCount((short)carNo) + garageDataManager.GetJokerCardCount((short)carNo)));

        // Ş°²İÙ‚Í³İá“Á«‚ÌŞİÄİ‚Å”»’è
        int handling = (levelStatInfo.GetPropTable(441) +
                        levelStatInfo.GetPropTable(442) +
                        levelStatInfo.GetPropTable(443)) / 3;

        labelCarInfo[6].text = string.Format("{0:n0}", handling - 100);
        sliderCarCornering.value = (handling - 100) / 120f;

        // ‰Á‘¬«‚Æ‚È‚é

        int enableInRace    = levelStatInfo.GetPropTable(444);
        int enableStart     = levelStatInfo.GetPropTable(445);
        int enableCorner     = levelStatInfo.GetPropTable(446);
        // 110, 120 and 160 sum to 390, average 130, minus 100 gives 30, so the bar is 30 / 150 =
        // 0.2.
        int accel = (enableStart + enableInRace + enableCorner) / 3 - 100;

        labelCarInfo[7].text = string.Format("{0:n0}", accel);
        sliderCarAccel.value = (accel) / 150f;

        // ‰Á‘¬«‚Ìğ”»’è

        SetAccelType(labelCarInfo[8], levelStatInfo);

        ShowCarTypeIcon(gameCarInfo);
    }

    /// <summary>
    /// Takes the largest of the three values; ties go to start, then in-race, then corner. For
    /// example start 120, in-race 120 and corner 100 give "ACCELTYPE_INFO2".
    /// </summary>
    private void SetAccelType(UILabel label, game_car_level_stat_info info) {
        List<int> accelValueList = new List<int>();

        int enableInRace = info.GetPropTable(444);
        int enableStart  = info.GetPropTable(445);
        int enableCorner = info.GetPropTable(446);

        accelValueList.Add(enableInRace);
        accelValueList.Add(enableStart);
        accelValueList.Add(enableCorner);

        // The ascending sort leaves the maximum at index 2.
        accelValueList.Sort();
        int accelValue = accelValueList[2];

        string accelMsgID = string.Empty;

        if (accelValue == enableStart) {
            accelMsgID = "ACCELTYPE_INFO2";
        }
        else if (accelValue == enableInRace) {
            accelMsgID = "ACCELTYPE_INFO1";
        }
        else {
            accelMsgID = "ACCELTYPE_INFO3";
        }

        label.text = Localization.Localize(accelMsgID);
    }
}
