/*
 * Drives the garage card screen's merge-result animation and also handles card selection, the sell
 * popup, the tuning card list, building a car from a card and the build/evolve effect panel. The
 * merge animation runs as a chain: SetCompoundProcess lays out the cards, ShowCompoundEffect
 * starts the slide tweens, ShowCompoundMoveEffectComplete starts the white flash,
 * ShowCompoundAlphaEffectComplete runs once per flash leg, and ShowCompoundEffectComplete hands
 * off to OpenParticleEffect and then ShowCompoundResultInfo. The shared isCompoundEffectSkip flag
 * makes every later step return early once SkipCompoundEffect or ShowCompoundEffectComplete has
 * run, and only CloseCompoundEffect clears it. Selling goes from SellCard, which opens the popup,
 * through SetSellPartsCount, which clamps the count, to StartSellCard, which waits 0.5 seconds and
 * calls ProcessSellCard to send the request. mIsEnableKey serves as a shared input lock across
 * these flows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// using tellalix.Logger;
// using tellalix.util;
// using tellalix.cry;
// using tellalix.setting;
using tellalix.protocol;
using Facebook.MiniJSON;

using VPCryptDataType;

public partial class GarageUIManager : MonoBehaviour {

    //--------------------------------------
    // 合成成功
    //--------------------------------------
    private void SetCompoundProcess(int count)
    {
        // Later steps read this count: 2 selects the one-material layout and 3 selects the
        // two-material layout; ShowCompoundEffect and ShowCompoundMoveEffectComplete act only on
        // these two values.
        mCompoundEffectCount = count;

        GameObject baseCard = panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject;

        TweenPosition tweenPosObj = baseCard.GetComponent<TweenPosition>();
        // Puts the tween back at its start, so a second merge replays the slide from the same
        // place instead of from where the last one stopped.
        tweenPosObj.ResetToBeginning();

        UISprite whiteObj = (baseCard.transform.Find("White-Effect")).GetComponent<UISprite>();
        // Keeps the white overlay invisible until ShowCompoundMoveEffectComplete fades it in.
        whiteObj.alpha  = 0.0f;

        // Until the flash, the base card shows slot 0 of compoundCardNoArray, the card being
        // upgraded; the result card only replaces it while the screen is white.
        this.SetCompoundCard(baseCard, compoundCardNoArray[0]);

        // A count of 2 uses the one-card layout in objCompoundType[0]; any other count uses the
        // two-card layout in objCompoundType[1]. Slots 2 to 4 stay hidden until the result stage.
        if(count == 2) {
            NGUITools.SetActive(objCompoundType[0], true);
            NGUITools.SetActive(objCompoundType[1], false);
            NGUITools.SetActive(objCompoundType[2], false);
            NGUITools.SetActive(objCompoundType[3], false);
            NGUITools.SetActive(objCompoundType[4], false);

            GameObject firstCard = this.objCompoundType[0].transform.Find("CardItem0").gameObject;

            tweenPosObj = firstCard.GetComponent<TweenPosition>();
            tweenPosObj.ResetToBeginning();

            // Both material slots 1 and 2 are written into the same single card item, and a slot
            // holding 0 is skipped as empty. If both slots are nonzero, slot 2 is written last and
            // is the one that shows.
            for(int i = 1; i < 3; i++) {
                if(compoundCardNoArray[i] != 0) {
                    this.SetCompoundCard(firstCard, compoundCardNoArray[i]);
                }
            }
        }
        else {
            NGUITools.SetActive(objCompoundType[0], false);
            NGUITools.SetActive(objCompoundType[1], true);
            NGUITools.SetActive(objCompoundType[2], false);
            NGUITools.SetActive(objCompoundType[3], false);
            NGUITools.SetActive(objCompoundType[4], false);

            GameObject firstCard    = this.objCompoundType[1].transform.Find("CardItem0").gameObject;
            GameObject secondCard   = this.objCompoundType[1].transform.Find("CardItem1").gameObject;

            tweenPosObj = firstCard.GetComponent<TweenPosition>();
            tweenPosObj.ResetToBeginning();

            tweenPosObj = secondCard.GetComponent<TweenPosition>();
            tweenPosObj.ResetToBeginning();

            this.SetCompoundCard(firstCard, compoundCardNoArray[1]);
            this.SetCompoundCard(secondCard, compoundCardNoArray[2]);
        }
    }

    private void SetCompoundCard(GameObject obj, int cardNo)
    {
        // The grade selects the frame sprite through popup_c{grade - 1}, so grade 3 gives
        // "popup_c2".
        int cardGrade   = GarageDataManager.GetCarGrade((short)cardNo);

        UITexture icon  = obj.transform.Find("Texture_Icon").GetComponent<UITexture>();

        // The icon loads in a coroutine, so it can appear after the type and grade sprites below
        // are already set.
        StartCoroutine(LoadCarIcon(icon, cardNo.ToString()));

        UISprite cardType = obj.transform.Find("CardType").GetComponent<UISprite>();

        cardType.spriteName = GarageDataManager.GetCardBGName((short)cardNo);

        UISprite gradeInfo = obj.transform.Find("Grade").GetComponent<UISprite>();
        gradeInfo.spriteName= string.Format("popup_c{0}", cardGrade - 1);
    }

    //--------------------------------------
    // 合成エフェクト
    //--------------------------------------
    private void ShowCompoundEffect()
    {
        // Once skip is set, the tweens are not started, and the card positions that
        // SkipCompoundEffect set stay in place.
        if(isCompoundEffectSkip == true) {
            return;
        }

        GameObject baseCard = panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject;

        TweenPosition tweenPosObj = baseCard.GetComponent<TweenPosition>();
        // Play(true) runs the tween forward from the start position that SetCompoundProcess reset.
        tweenPosObj.Play(true);

        if(mCompoundEffectCount == 2) {

            GameObject firstCard = this.objCompoundType[0].transform.Find("CardItem0").gameObject;

            tweenPosObj = firstCard.GetComponent<TweenPosition>();
            tweenPosObj.Play(true);
        }
        else if(mCompoundEffectCount == 3) {

            GameObject firstCard    = this.objCompoundType[1].transform.Find("CardItem0").gameObject;
            GameObject secondCard   = this.objCompoundType[1].transform.Find("CardItem1").gameObject;

            tweenPosObj = firstCard.GetComponent<TweenPosition>();
            tweenPosObj.Play(true);

            tweenPosObj = secondCard.GetComponent<TweenPosition>();
            tweenPosObj.Play(true);
        }
    }

    //--------------------------------------
    // 素材移動終了
    //--------------------------------------
    public void ShowCompoundMoveEffectComplete()
    {
        // This public handler ends the slide. The guard matters because a skip can arrive while
        // the tweens are still running.
        if(isCompoundEffectSkip == true) {
            return;
        }

        // This step hides the material layout that was in use, shows the white overlay and starts
        // its alpha tween forward.
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.GET_CREW_CARD);

        if(mCompoundEffectCount == 2) {
            NGUITools.SetActive(objCompoundType[0], false);
        }
        else if(mCompoundEffectCount == 3) {
            NGUITools.SetActive(objCompoundType[1], false);
        }

        GameObject baseCard = panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject;
        UISprite whiteObj   = (baseCard.transform.Find("White-Effect")).GetComponent<UISprite>();

        NGUITools.SetActive(whiteObj.gameObject, true);
        // Setting this to false marks the next alpha completion as the forward leg, so
        // ShowCompoundAlphaEffectComplete swaps in the result card instead of finishing.
        isAlphaEffectReverse   = false;

        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYSPR);
        whiteObj.gameObject.GetComponent<TweenAlpha>().Play(true);
    }

    //--------------------------------------
    // 白化エフェクト
    //--------------------------------------
    public void ShowCompoundAlphaEffectComplete()
    {
        // This runs at the end of each alpha leg. The forward leg, with the overlay fully white,
        // swaps the base card to the result and plays the tween in reverse. The reverse leg clears
        // the alpha and moves on.
        GameObject baseCard = panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject;
        UISprite whiteObj   = (baseCard.transform.Find("White-Effect")).GetComponent<UISprite>();

        if(isCompoundEffectSkip == true) {
            return;
        }

        if(isAlphaEffectReverse == false) {

            // The swap happens while the overlay covers the card, so the original card is not seen
            // turning into the result.
            this.SetCompoundCard(baseCard, this.mCompoundResultCardNo);
            this.SetCompoundCarInfo(this.mCompoundResultCardNo);

            isAlphaEffectReverse = true;

            whiteObj.gameObject.GetComponent<TweenAlpha>().PlayReverse();
        }
        else {
            whiteObj.alpha = 0.0f;
            // The next step is scheduled through Invoke with zero delay rather than called
            // directly inside this handler.
            Invoke("ShowCompoundEffectComplete", 0.0f);
        }
    }

    //--------------------------------------
    // カード設定
    //--------------------------------------
    private void SetCompoundCarInfo(short carNo)
    {
        // Fills the result-info panel, objCompoundType[2], with the car's name, accel-type label
        // and up to two type icons.
        UISprite carTypeIcon    = objCompoundType[2].transform.Find("Icon1").GetComponent<UISprite>();
        UISprite carTypeIcon2   = objCompoundType[2].transform.Find("Icon2").GetComponent<UISprite>();

        UILabel cardNameLabel   = objCompoundType[2].transform.Find("Label-Name").GetComponent<UILabel>();
        cardNameLabel.text      = Localization.Localize(GarageDataManager.GetCarName(carNo));

        UILabel enableCarType   = objCompoundType[2].transform.Find("Label-AccelType").GetComponent<UILabel>();

        game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(carNo);
        Dictionary<short, game_car_level_stat_info> dicLevelStatTable = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
        // The accel-type label is built from the level-1 entry of the car's stat table, whatever
        // the car's current level is.
        game_car_level_stat_info statLevelInfo = dicLevelStatTable[1];

        SetAccelType(enableCarType, statLevelInfo);

        DrawCarTypeIcon(carTypeIcon, carTypeIcon2, gameCarInfo);
    }
    /// <summary>
    /// A null car info gives both icons the sprite for type -1. A list with one type puts that type
    /// in icon1 and -1 in icon2. Any other count uses only the first two entries.
    /// </summary>
    private void DrawCarTypeIcon(UISprite icon1, UISprite icon2, tellalix.protocol.game_car_info carInfo) {

        if(carInfo == null) {
            icon1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
            icon2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
        }
        else {
            List<int> carTypeList = GarageDataManager.GetCarTypeList(carInfo);
            if(carTypeList.Count == 1) {
                icon1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(carTypeList[0]);
                icon2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
            }
            else {
                icon1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(carTypeList[0]);
                icon2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(carTypeList[1]);
            }
        }
    }

    //--------------------------------------
    // スキップ
    //--------------------------------------
    public void SkipCompoundEffect()
    {
        // Skipping a second time, or after the animation has already finished, does nothing.
        if(isCompoundEffectSkip == true) {
            return;
        }

        // The flag is set before anything else, so any tween or alpha callback still in flight
        // returns at its own guard.
        isCompoundEffectSkip = true;

        WrtSoundEffect.UISoundEffectPlayer.StopClip(WrtSoundEffect.EffectName.GET_CREW_CARD);
        WrtSoundEffect.UISoundEffectPlayer.StopClip(WrtSoundEffect.EffectName.GET_CREW_LIGHT);

        NGUITools.SetActive(objCompoundType[0], false);
        NGUITools.SetActive(objCompoundType[1], false);

        GameObject baseCard = panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject;

        // Places the base card at its local origin directly instead of waiting for its tween, and
        // turns the white overlay off so the result shows at once.
        baseCard.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        UISprite whiteObj = (baseCard.transform.Find("White-Effect")).GetComponent<UISprite>();
        NGUITools.SetActive(whiteObj.gameObject, false);

        whiteObj.alpha = 0.0f;

        this.SetCompoundCard(baseCard, mCompoundResultCardNo);
        this.SetCompoundCarInfo(mCompoundResultCardNo);

        // The result-info panel shows right away here. ShowCompoundResultInfo activates it again
        // later, after the particle stage.
        NGUITools.SetActive(objCompoundType[2], true);

        this.OpenParticleEffect();
    }

    /// <summary>
    /// This is the normal end of the chain. Setting the skip flag here means a skip pressed
    /// afterwards cannot start OpenParticleEffect a second time.
    /// </summary>
    public void ShowCompoundEffectComplete()
    {
        if(isCompoundEffectSkip == true) {
            return;
        }

        isCompoundEffectSkip = true;

        this.OpenParticleEffect();
    }

    private void OpenParticleEffect()
    {
        // The effect depends on whether the grade changed. For example, base grade 2 with result
        // grade 3 takes the animation-handler path, while equal grades take the objCompoundType[3]
        // path with a 1.5-second timer.
        int preGrade    = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);
        int nextGrade   = GarageDataManager.GetCarGrade(mCompoundResultCardNo);
        bool isKira     = false;

        if(preGrade != nextGrade) {
            isKira      = true;
        }

        if(isKira == false) {
            NGUITools.SetActive(objCompoundType[3], true);

            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);

            Invoke("ShowCompoundResultInfo", 1.5f);
        }
        else {
            // The handler is looked up only when needed and set back to null in
            // ShowCompoundResultInfo, so each merge looks it up again.
            if(compoundAniHandler == null) {
                compoundAniHandler = compoundAnimation.GetComponent<GachaAnimationHandler>();
            }

            // ShowCompoundResultInfo removes this subscription when it runs, so one animation end
            // triggers it once. The camera depth is raised to 1 here and returned to -1 there.
            compoundAniHandler.stopAnimation += ShowCompoundResultInfo;
            this.compoundEffectCamera.depth  = 1.0f;
            NGUITools.SetActive(objCompoundType[4], true);

            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYSPR);
        }
    }

    public void ShowCompoundResultInfo()
    {
        // Either the timer or the animation event can reach this method. Cancelling the timer
        // stops a second call from the non-grade-up path.
        CancelInvoke("ShowCompoundResultInfo");

        if(compoundAniHandler != null) {
            compoundAniHandler.stopAnimation -= ShowCompoundResultInfo;
        }

        compoundAniHandler = null;

        this.compoundEffectCamera.depth = -1.0f;
        NGUITools.SetActive(objCompoundType[4], false);

        // The particle object is turned on and played each time the result is shown.
        // CloseCompoundEffect turns it off again.
        this.compoundParticleObj.gameObject.SetActive(true);
        this.compoundParticleObj.Play();

        NGUITools.SetActive(objCompoundType[2], true);
    }

    public void CloseCompoundEffect()
    {
        // Cancelling the pending timer stops the result panel from reappearing after the screen
        // closes. Clearing the skip flag lets the next merge run its full chain.
        CancelInvoke("ShowCompoundResultInfo");

        this.isCompoundEffectSkip = false;

        NGUITools.SetActive(objCompoundType[3], false);

        this.compoundParticleObj.gameObject.SetActive(false);

        // The result card becomes the selected card in the list that reopens, and the previous
        // per-card selections are discarded.
        this.mSelectCardNo = this.mCompoundResultCardNo;
        this.mSelectCardCountDic.Clear();

        this.mCompoundResultCardNo = 0;

        NGUITools.SetActive(panelCompoundResult.gameObject, false);

        this.mIsEnableKey = true;
        this.OpenCardList(true);
    }

    /// <summary>
    /// Resets every merge selection and the cost before returning to the card list, so reopening
    /// the merge menu starts empty.
    /// </summary>
    public void CloseCompoundMenu()
    {
        this.mSelectedCompoundCard = 0;
        this.mCompoundCardDic.Clear();
        this.mSelectCardCountDic.Clear();
        this.mCost = 0;

        NGUITools.SetActive(panelCompound.gameObject, false);
        this.mIsEnableKey = true;
        this.OpenCardList(false);
    }

    public void OpenTuningCardList()
    {
        mSelectCardNo       = 0;

        // The tutorial branch runs once: it sets mIsTutorialEnableKey to false, so later calls
        // take the normal path.
        if(GarageDataManager.isStartTuningTutorial == true && mIsTutorialEnableKey == true) {
            this.OpenDummyCardList();
            mIsTutorialEnableKey = false;
            mIsTutorialComplete  = true;

            this.ShowTutorialComment();

            return;
        }

        player_car_info carInfo = garageDataManager.GetPlayerCarInfo(this.mSelectCarNo);

        // Tuning is refused when the current value equals the max value. Grade-1 cars always get
        // DESC2. Other grades get DESC1 when an over-limit is available (overLimit > 0) and DESC2
        // otherwise.
        int maxLevelCost = carInfo.GetPropTable((short)VPCryptPropCarType.PROP_CAR_TYPE_MINIG_MAX_SILL_NO1);
        int nowLevelCost = carInfo.GetPropTable((short)VPCryptPropCarType.PROP_CAR_TYPE_MINIG_NOW_SILL_NO1);

        int carGrade    = GarageDataManager.GetCarGrade(mSelectCarNo);
        int overLimit   = garageDataManager.GetCarEnableOverLimit(mSelectCarNo);

        if(carGrade == 1) {
            if(maxLevelCost == nowLevelCost) {
                //最大レベルです
                popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_TUNING"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize("OK"), 1);

                return;
            }
        }
        else {
            if(maxLevelCost == nowLevelCost) {
                if(overLimit > 0) {
                    //限界突破後チューニング可能です
                    popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_TUNING"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC1"), Localization.Localize("OK"), 1);
                }
                else {
                    //最大レベルです
                    popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_TUNING"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize("OK"), 1);
                }

                return;
            }
        }

        // The state must be set before the list opens, because SelectCardItem sends taps in this
        // state to AddCard.
        mGarageState        = GarageUIManager.GarageState.STATE_GARAGE_TUNING_DETAIL;

        NGUITools.SetActive(panelTuning.gameObject, false);
        NGUITools.SetActive(panelBottom.gameObject, false);
        NGUITools.SetActive(panelCardList.gameObject, true);
        NGUITools.SetActive(uiHaveCard, false);
        NGUITools.SetActive(uiTuningCardInfo, true);

        // The "{0:n0}" format adds digit grouping with no decimals, so 12345 shows as "12,345" in
        // a culture that uses commas.
        labelCardListPlayerCoin.text = string.Format("{0:n0}",   playerMgrInstance.GetPlayerCoin());
        labelTuningDetailCost.text  = string.Format("{0:n0}", mCost);

        List<short>             carFilterList   = garageDataManager.GetPlayerCardList(this.cardFilterList, this.cardSpecList);
        playerCardScrollList.scrollListComplete += CardScrollListComplete;

        playerCardScrollList.ShowCardScrollList(carFilterList, mSelectCardCountDic);

        // All 8 selection slots are hidden, then rebuilt from mSelectCardCountDic with each card
        // repeated by its count. For example, {1231: 2, 5998: 1} fills three slots.
        for(int i = 0; i < 8; i++) {
            NGUITools.SetActive(selectDetailCardList[i], false);
        }

        foreach(KeyValuePair<int, int> kvp in this.mSelectCardCountDic) {
            for(int i = 0; i < kvp.Value; i++) {
                this.ShowSelectTuningCardList(kvp.Key);
            }
        }
    }

    /// <summary>
    /// Fills the first inactive slot of the 8 and returns. When all 8 are active, the call changes
    /// nothing.
    /// </summary>
    private void ShowSelectTuningCardList(int partsNo)
    {
        for(int i = 0; i < 8; i++) {

            if(selectDetailCardList[i].activeSelf == false) {
                NGUITools.SetActive(selectDetailCardList[i], true);

                SelectPartsItemTrigger selectPartsTargetInfo = selectDetailCardList[i].GetComponent<SelectPartsItemTrigger>();
                selectPartsTargetInfo.selectedPartNo = partsNo;

                GameObject uiCarCardInfo = selectDetailCardList[i].transform.Find("UI-CarCardInfo").gameObject;
                GameObject uiExpCard     = selectDetailCardList[i].transform.Find("UI-ExpCard").gameObject;

                // These five card numbers are shown as an exp-style card with a fixed value label
                // instead of a car icon; the branches below map each number to its label value.
                if((partsNo == 4998) ||
                    (partsNo == 3998) ||
                    (partsNo == 2998) ||
                    (partsNo == 1998) ||
                    (partsNo == 5998)) {
                        NGUITools.SetActive(uiCarCardInfo, false);
                        NGUITools.SetActive(uiExpCard, true);

                        UILabel labelExp = uiExpCard.transform.Find("LabelExp").GetComponent<UILabel>();

                        if(partsNo == 5998) {
                            labelExp.text = string.Format("{0}", 100);
                        }
                        else if(partsNo == 1998) {
                            labelExp.text = string.Format("{0}", 500);
                        }
                        else if(partsNo == 2998) {
                            labelExp.text = string.Format("{0}", 1000);
                        }
                        else if(partsNo == 3998) {
                            labelExp.text = string.Format("{0}", 5000);
                        }
                        else if(partsNo == 4998) {
                            labelExp.text = string.Format("{0}", 10000);
                        }
                }
                else {
                    NGUITools.SetActive(uiCarCardInfo, true);
                    NGUITools.SetActive(uiExpCard, false);

                    UITexture carCardIconTexture = uiCarCardInfo.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                    NGUITools.SetActive(carCardIconTexture.gameObject, false);

                    UISprite typeIcon       = uiCarCardInfo.gameObject.transform.Find("CardTypeIcon").GetComponent<UISprite>();
                    // Replaces the last digit with 1 to get the base card number, so 1234 gives
                    // 1231 and the icon "parts_car_1231". A last digit of 2 also shows the
                    // "mini_special" badge.
                    int targetPartsNoTopNum = (partsNo / 10) * 10 + 1;

                    string iconName = string.Format("parts_car_{0}", targetPartsNoTopNum);
                    StartCoroutine(LoadPartsIcon(carCardIconTexture, iconName));

                    if(partsNo % 10 == 2) {
                        typeIcon.spriteName = "mini_special";
                    }
                    else {
                        typeIcon.spriteName = string.Empty;
                    }

                    int partsGrade      = GarageDataManager.GetCarGrade((short)targetPartsNoTopNum);
                    UISprite gradeSprite= uiCarCardInfo.transform.Find("Grade").GetComponent<UISprite>();
                    gradeSprite.spriteName  = string.Format("popup_c{0}", partsGrade - 1);
                }

                return;
            }
        }
    }

    //--------------------------------------
	// 選択したカード
	//--------------------------------------
    public void SelectCardItem(int cardNo)
    {
        // Taps are ignored while the input lock is off, and -1 is treated as no card.
        if(mIsEnableKey == false) {
            return;
        }

        if(cardNo == -1) {
            return;
        }

        // In the plain card list a tap selects the card and shows its sale price. In merge detail
        // it picks the merge card. Every other state adds the card to the selection.
        if(this.mGarageState == GarageUIManager.GarageState.STATE_GARAGE_CARD_LIST) {
            this.labelSellCardCost.text = string.Format("{0:n0}", 0);

            // The car info is redrawn only when the selection changes, but the price below is
            // recomputed on every tap.
            if(mSelectCardNo != cardNo) {
                mSelectCardNo = cardNo;

                this.ShowCarInfo((short)mSelectCardNo);
            }

            // When engineer data exists, its sell-price bonus prop goes into the price lookup;
            // otherwise the bonus passed is 0.
            if(mEngineerStateInfo != null) {
                mCost   = garageDataManager.GetCardPrice((short)cardNo, mEngineerStateInfo.GetPropTable((short)VPCryptPropEngineerDataType.PROP_CREW_LEVEL_STAT_INFO_SELL_SELLING_PRICE_BONUS));
            }
            else {
                mCost   = garageDataManager.GetCardPrice((short)cardNo, 0);
            }

            this.labelSellCardCost.text = string.Format("{0:n0}", mCost);
        }
        else if(this.mGarageState == GarageUIManager.GarageState.STATE_GARAGE_COMPOUND_DETAIL) {
            SelectCompoundCard((short)cardNo);
        }
        else {
            AddCard(cardNo);
        }
    }

	//--------------------------------------
	// カード売却
	//--------------------------------------
    public void SellCard()
    {
        if(mSelectCardNo == 0 || mIsEnableKey == false) {
            return;
        }

        // The input lock stays off while the popup is open, until CloseSellPopup turns it back on.
        mIsEnableKey        = false;

        // The sell count starts at 1 each time the popup opens, and the price shown is the unit
        // price times that count.
        this.sellCount      = 1;

        int possessionCount = garageDataManager.GetCardCount((short)mSelectCardNo);

        this.labelPartsCount.text = string.Format("X{0}", possessionCount);
        this.labelSellCount.text  = string.Format("{0}", this.sellCount);
        this.inputObj.value       = this.labelSellCount.text;
        this.labelSellPrice.text  = string.Format("{0:n0}", mCost * this.sellCount);

        this.panelSellPopup.SetActive(true);
    }

    public void SetSellPartsCount()
    {
        if(this.inputObj.value == string.Empty) {
            return;
        }

        int count   = Convert.ToInt32(this.inputObj.value);

        // Clamps the typed count to the range 1 to the owned count. With 5 owned, typing 9 gives 5
        // and typing 0 gives 1.
        if(count > garageDataManager.GetCardCount((short)mSelectCardNo)) {
            this.sellCount  = garageDataManager.GetCardCount((short)mSelectCardNo);
        }
        else if(count < 1) {
            this.sellCount  = 1;
        }
        else {
            this.sellCount  = count;
        }

        this.labelSellCount.text     = string.Format("{0}", sellCount);
        this.inputObj.value          = this.labelSellCount.text;
        // savedAs is updated along with value, so the input keeps the clamped number rather than
        // what was typed.
        this.inputObj.savedAs        = this.labelSellCount.text;
        this.labelSellPrice.text     = string.Format("{0:n0}", mCost * this.sellCount);
    }

    public void CloseSellPopup()
    {
        this.panelSellPopup.SetActive(false);
        this.mIsEnableKey = true;
    }

    public void PressMakeCardChecked()
    {
        // The press and release handlers swap the button icon between its normal and pressed
        // sprites, but leave it alone while it shows the dimmed sprite.
        UISprite icon   = this.uiHaveCard.transform.Find("Button-MakeCar/Icon").GetComponent<UISprite>();

        if(icon.spriteName != "gage_syn_btn_make_dim") {
            icon.spriteName = "gage_syn_btn_make_on";
        }
    }

    public void ReleaseMakeCardChecked()
    {
        UISprite icon   = this.uiHaveCard.transform.Find("Button-MakeCar/Icon").GetComponent<UISprite>();

        if(icon.spriteName != "gage_syn_btn_make_dim") {
            icon.spriteName = "gage_syn_btn_make";
        }
    }

    public void StartSellCard()
    {
        if(this.panelSellPopup.activeSelf == false) {
            return;
        }

        // Nothing is sent when the popup is closed or when the total price is not positive.
        if((this.mCost * this.sellCount) <= 0) {
            return;
        }

        this.mIsEnableKey = false;

        // The typed value is clamped again before scheduling, so the count sent matches the limits
        // even if the input was never confirmed.
        this.SetSellPartsCount();

        // The request goes out after a 0.5-second delay, with input locked until then.
        Invoke("ProcessSellCard", 0.5f);
    }

    private void ProcessSellCard()
    {
        CancelInvoke("ProcessSellCard");
        this.CloseSellPopup();

        Dictionary<int, int>    sellPartsCardDic    = new Dictionary<int, int>();
        // The request carries one entry, the selected card mapped to its count, together with the
        // total price (unit price times count).
        sellPartsCardDic.Add(mSelectCardNo, this.sellCount);

        garageDataManager.RequestSellCard(this.mCost * this.sellCount, sellPartsCardDic);
    }

    /// <summary>
    /// Restores input, sets the cost and sell-price label to 0, refreshes the coin display and
    /// reopens the card list.
    /// </summary>
    private void ShowSellCardResult()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PARTS_SELL);

        this.mIsEnableKey   = true;
        this.mCost          = 0;

        labelCardListPlayerCoin.text = string.Format("{0:n0}",   playerMgrInstance.GetPlayerCoin());

        this.mSelectCardCountDic.Clear();
        this.labelSellCardCost.text = string.Format("{0:n0}", 0);

        this.OpenCardList(false);
    }

    //--------------------------------------
	// カード作成
	//--------------------------------------
    public void BuildCard()
    {
        if(mSelectCardNo <= 0) {
            return;
        }

        if(mIsEnableKey == false) {
            return;
        }

        // The five exp-style card numbers cannot be built into a car.
        if((mSelectCardNo == 4998) ||
            (mSelectCardNo == 3998) ||
            (mSelectCardNo == 2998) ||
            (mSelectCardNo == 1998) ||
            (mSelectCardNo == 5998)) {
            return;
        }
        
        // A car counts as already built if either the normal or the special variant exists. Card
        // 1234 checks 1231 and 1232.
        int targetPartsNo = (mSelectCardNo / 10) * 10 + 1;
        int specPartsNo   = (mSelectCardNo / 10) * 10 + 2;

        mIsEnableKey    = false;

        if(garageDataManager.IsExistCar((short)targetPartsNo) == true || garageDataManager.IsExistCar((short)specPartsNo) == true) {
            //POPUP_EXIST_CAR
            popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_BUILD"), Localization.Localize("POPUP_EXIST_CAR"), Localization.Localize("OK"), 1);
            return;
        }

        //カード:XXXの車を作成しますか？
        string message  = string.Format(Localization.Localize("POPUP_BUILD_DESC"), Localization.Localize(GarageDataManager.GetCarName((short)mSelectCardNo)));
        // The car name is inserted into the localized confirmation text. The popup id 13 is passed
        // on to the popup manager as given.
        popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_BUILD_TITLE"), message, Localization.Localize("CANCEL"), Localization.Localize("OK"), 13);
    }

    //--------------------------------------
    // 作成/進化エフェクト表示
    //--------------------------------------
    private void SetEffectItem(bool isBuild)
    {
        NGUITools.SetActive(panelEffect.gameObject, true);

        // The particles stop and every effect object is hidden, so only the layout chosen below is
        // visible.
        particleObj.Stop();

        foreach(GameObject obj in uiEffectObj) {
            NGUITools.SetActive(obj, false);
        }

        UISprite uniqueIcon = uiEffectObj[1].transform.Find("UniqueIcon").GetComponent<UISprite>();

        if(mIsEvolveEffect) {
            NGUITools.SetActive(uiEffectObj[1].gameObject, true);

            int grade = GarageDataManager.GetCarGrade(mSelectCarNo);

            string carIconName  = string.Format("{0}", mSelectCarNo);
            StartCoroutine(LoadCarIcon(effectCarTexture, carIconName));

            UISprite gradeIcon  = uiEffectObj[1].transform.Find("Grade").GetComponent<UISprite>();
            gradeIcon.spriteName  = string.Format("popup_c{0}", grade - 1);

            // A car number ending in 2 gets the special wing sprite; any other ending gets the
            // normal one.
            if(mSelectCarNo % 10 == 2) {
                uniqueIcon.spriteName   = "grge_sell_count_wing_sp";
            }
            else {
                uniqueIcon.spriteName   = "grge_sell_count_wing_nm";
            }

            uniqueIcon.gameObject.SetActive(true);

            int overLimitCount = garageDataManager.GetCarMaxOverLimitCount(mSelectCarNo);

            // One checkmark is shown per over-limit step, up to three. A count of 2 shows
            // OverLimit1 and OverLimit2 and hides OverLimit3.
            for(int i = 0; i < 3; i++) {

                string objectName   = string.Format("UI-OverLimit/OverLimit{0}", i + 1);

                GameObject checkImageObj = uiEffectObj[1].transform.Find(objectName).gameObject;

                UISprite chageSprite    = checkImageObj.transform.Find("Checkmark").GetComponent<UISprite>();

                if(overLimitCount >= i + 1) {
                    NGUITools.SetActive(checkImageObj, true);
                    NGUITools.SetActive(chageSprite.gameObject, true);
                }
                else {
                    NGUITools.SetActive(checkImageObj, false);
                }
            }

            this.StartWhiteEffect();
        }
        else {
            uniqueIcon.gameObject.SetActive(false);
            NGUITools.SetActive(uiEffectObj[0].gameObject, true);

            // The build layout uses targetEffectCardNo instead of the selected car, and a number
            // ending in 2 gets the special card frame.
            int grade = GarageDataManager.GetCarGrade(this.targetEffectCardNo);

            string carIconName  = string.Format("{0}", this.targetEffectCardNo);
            StartCoroutine(LoadCarIcon(effectCarTexture, carIconName));

            UISprite gradeIcon  = uiEffectObj[0].transform.Find("Grade").GetComponent<UISprite>();
            gradeIcon.spriteName  = string.Format("popup_c{0}", grade - 1);

            UISprite typeIcon   = uiEffectObj[0].transform.Find("CardType").GetComponent<UISprite>();

            if(this.targetEffectCardNo % 10 == 2) {
                typeIcon.spriteName = "card_special";
            }
            else {
                typeIcon.spriteName = "card_normal";
            }

            // The white effect starts here only when isBuild is true; the evolve branch always
            // starts it.
            if(isBuild == true) {
                this.StartWhiteEffect();
            }
        }
    }
}
