/*
 * Drives the garage tuning screen: it decides whether a car may be tuned, fills the tuning panel
 * with level, experience, overlimit and stat gauges, and lays out the chosen tuning cards in fixed
 * slot objects. RequestTuningCarInfo gates entry, TuningCarInfo fills the panel and hands off to
 * ShowTuningCardList, which ends in ShowCarInfo. A parallel set of Dummy methods fills the same
 * widgets from fixed car and card numbers alongside the tutorial panel: OpenDummyTuning,
 * OpenDummyCardList, SelectDummyCard and DummyTuningCardList, left again through
 * CloseTuningDetail. They all share mGarageState, mSelectCarNo, mSelectCardCountDic, mTuningExp
 * and mExpectLevel, so the order of calls decides what each one sees.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
// using tellalix.gen.pickle;
using tellalix.protocol;
using JsonFx.Json;

public partial class GarageUIManager : MonoBehaviour
{
    // 더미튜닝, 차량에 다 넣어줬을때.
    public void OpenDummyTuning() {

        // Leaving the race view first closes its menu, drops its scroll list and hides its car
        // panel, so only the tuning panel stays open.
        ShowTitleCarBtn(false);
        if (mGarageState == GarageState.STATE_GARAGE_RACE) {
            CloseGarageMenuInRace();
            garageScrollList.RemoveScrollList();
            NGUITools.SetActive(panelRaceCar.gameObject, false);
        }

        // Cost starts at zero and grade is fixed at 1, which makes the grade sprite below
        // "popup_c0". The level comes from dummyLevel, while the expected level shown is pinned at
        // 20.
        mCost = 0;
        mSelectCarGrade = 1;
        int level = dummyLevel;
        int m_expectLevel = 20;

        // This runs after the race branch. The main garage panel and its scroll list are hidden
        // only when coming from the main state, but the state becomes tuning either way.
        if (mGarageState == GarageState.STATE_GARAGE_MAIN) {
            NGUITools.SetActive(panelGarage.gameObject, false);
            garageScrollList.RemoveScrollList();
        }
        mGarageState = GarageState.STATE_GARAGE_TUNING;
        NGUITools.SetActive(panelTuning.gameObject, true);
        // Coin and cost go to both the tuning panel and the card-list panel labels with "n0" digit
        // grouping, so the two views agree when switching.
        labelTuningPlayerCoin.text = labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        labelTuningCost.text = labelTuningDetailCost.text = string.Format("{0:n0}", mCost);
        labelTuningCarLvl.text = string.Format("{0}", level );
        string name = string.Format("{0}", mSelectCarNo);
        // The icon loads by coroutine, named by the car number as a plain string.
        StartCoroutine(LoadCarIcon(textureTuningCar, name));

        // Transform.Find paths are relative to the tuning panel. A renamed child makes Find return
        // null, and the GetComponent call then throws.
        UISprite uniqueIcon = panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/UniqueIcon").GetComponent<UISprite>();
        uniqueIcon.spriteName = "grge_sell_count_wing_nm";
        UISprite gradeIcon = panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/Grade").GetComponent<UISprite>();
        gradeIcon.spriteName = string.Format("popup_c{0}", mSelectCarGrade - 1);

        // All three overlimit markers are hidden here. TuningCarInfo instead shows one marker per
        // overlimit step the car has.
        for (int i = 0; i < 3; i++)
        {
            string path = string.Format("UI-TargetCarInfo/UI-CarInfo/UI-OverLimit/OverLimit{0}", i + 1);
            GameObject objOverLimit = panelTuning.gameObject.transform.Find(path).gameObject;
            NGUITools.SetActive(objOverLimit, false);
        }
        #region 경험치관련 UI 초기화
        int playerExp = dummyExp;
        int minExpect = garageDataManager.GetMinExpect(level);
        int minExpect2 = 0;
        labelTuningCurLvl.text = labelDetailCurLvl.text = string.Format("{0}", level);

        // When level equals 20 these widgets are left untouched and keep whatever values they last
        // held.
        if (level != m_expectLevel)
        {

            minExpect2 = garageDataManager.GetMinExpect(level + 1);
            // The bar shows progress inside the current level. With GetMinExpect(level) = 100,
            // GetMinExpect(level + 1) = 300 and 150 exp, the slider gets (150 - 100) / (300 - 100)
            // = 0.25 and the label reads "50 / 200".
            mBeforeTuningSlideValue = ((float)(playerExp - minExpect) / ((float)(minExpect2 - minExpect)));
            sliderCurExp.value = sliderDetailCurExp.value = mBeforeTuningSlideValue;
            sliderNewExp.value = sliderDetailNewExp.value = 0;
            labelExpLvl.text = labelDetailExpLvl.text = string.Format("{0}", level);
            labelExp.text = string.Format("{0} / {1}", playerExp - minExpect, minExpect2 - minExpect);
        }
        // With no cards chosen, the expected-level label is cleared rather than repeating the
        // current level.
        if (mSelectCardCountDic.Count == 0)
        {
            labelExpLvl.text = labelDetailExpLvl.text = string.Empty;
        }
        // A zero gain shows a plain "0". Any other gain gets a leading plus sign, so 1200 shows
        // "+1,200".
        if(mTuningExp == 0)
        {
            labelDetailExp.text = string.Format("{0:n0}", mTuningExp);
        }
        else
        {
            labelDetailExp.text = string.Format("+{0:n0}", mTuningExp);
        }
        #endregion
        #region 카드정보
        // Both matching indexes are reset to -1 each time the panel opens.
        mMatchingIndex[0] = -1;
        mMatchingIndex[1] = -1;
        game_car_info carInfo = garageDataManager.GetGameCarInfo(mSelectCarNo);
        labelCarInfo[0].text = Localization.Localize(GarageDataManager.GetCarName(mSelectCarNo));
        
        // The table is keyed by level as a short. The Dictionary indexer throws
        // KeyNotFoundException if the level has no row.
        Dictionary<short, game_car_level_stat_info> statInfoDic = carInfo.GetLevelStatTableInfo().GetLevelStatTable();
        game_car_level_stat_info statInfo = statInfoDic[(short)level];
        int maxFullLevel = garageDataManager.GetFullMaxLevel(mSelectCarNo);

        // Front aero is the integer mean of the three air-resistance properties, truncated: 100 +
        // 101 + 103 = 304, and 304 / 3 = 101.
        int carFrontOriginalAreoValue = (statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_AIR_RESISTANCE))
                                    + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_AIR_RESISTANCE))
                                    + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_AIR_RESISTANCE))) / 3;

        // Rear aero is the same truncated mean, taken over the three downforce properties.
        int carRearOriginalAerovalue = (statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_DOWNFORCE))
                                    + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_DOWNFORCE))
                                    + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_DOWNFORCE))) / 3;
        
        // The level gauge is 20 over the car's full max level, so a full max of 40 puts it at
        // half.
        sliderCarInfo[0].value = ((float)m_expectLevel / (float)maxFullLevel);
        // The speed gauge divides the raw property by 12 and then by 291.66666, so a raw 3500
        // gives about 1.0. The aero gauge is the raw value over 100.
        sliderCarInfo[1].value = (float)statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) / 12f / 291.66666f;
        sliderCarInfo[2].value = (float)statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS) / 100f;

        labelCarInfo[2].text = string.Format("{0:n0}", m_expectLevel);
        // Displayed speed multiplies the raw value by kpm_to_mph, divides by 12, and truncates to
        // int before formatting.
        labelCarInfo[3].text = string.Format("{0:n0}", (int)(statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) * kpm_to_mph / 12f));
        labelCarInfo[4].text = string.Format("{0:n0}", statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS));

        // The state was set to tuning above, so in this method the branch always runs.
        if (mGarageState == GarageState.STATE_GARAGE_TUNING)
        {
            // SelectDummyCard sets mExpectLevel. Any non-zero value must also be a key of the
            // level table, or the lookup below throws.
            if (mExpectLevel != 0)
            {
                game_car_level_stat_info afterStatInfo = statInfoDic[(short)mExpectLevel];

                // Icon 1 is switched on here and set again by the aero comparison below, so its
                // final state follows that comparison.
                NGUITools.SetActive(tuningUpIcon[1].gameObject, true);

                // Each side is truncated to int before subtracting, so the shown gain equals the
                // difference of the two displayed speeds.
                int maxUPSpeed = (int)(afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) * kpm_to_mph / 12f) - (int)(statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) * kpm_to_mph / 12f);
                int maxUPAreo = afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS) - statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS);
                // Every stat follows the same pattern. A positive gain shows its up icon, the gain
                // text and the after-tuning gauge; zero or a loss hides the icon and empties the
                // gauge.
                if (maxUPSpeed > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[0].gameObject, true);
                    tuningUpGage[0].text = string.Format("{0:n0}", maxUPSpeed);
                    expectTuningGage[0].value = (float)afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) / 12f / 291.66666f;
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
                    expectTuningGage[0].value = 0;
                }

                if (maxUPAreo > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
                    tuningUpGage[1].text = string.Format("{0:n0}", maxUPAreo);
                    expectTuningGage[1].value = (float)afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS) / 100f;
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
                    expectTuningGage[1].value = 0;
                }

                int expectCarFrontOriginalAreoValue = (afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_AIR_RESISTANCE))
                                           + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_AIR_RESISTANCE))
                                           + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_AIR_RESISTANCE))) / 3;
                int upFrontOriginalAero = expectCarFrontOriginalAreoValue - carFrontOriginalAreoValue;
                if (upFrontOriginalAero > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[2].gameObject, true);
                    tuningUpGage[2].text = string.Format("{0:n0}", upFrontOriginalAero);
                    // The front gauge is the after-tuning mean minus 100, over 120: a mean of 160
                    // gives 60 / 120 = 0.5. The rear gauge below divides by 150 instead.
                    expectTuningGage[2].value = (float)(expectCarFrontOriginalAreoValue - 100) / 120f;
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
                    expectTuningGage[2].value = 0;
                }

                int exceptCarRearOriginalAerovalue = (afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_DOWNFORCE))
                                           + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_DOWNFORCE))
                                           + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_DOWNFORCE))) / 3;
                int upRearAero = exceptCarRearOriginalAerovalue - carRearOriginalAerovalue;
                if (upRearAero > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[3].gameObject, true);
                    tuningUpGage[3].text = string.Format("{0:n0}", upRearAero);
                    expectTuningGage[3].value = (float)(exceptCarRearOriginalAerovalue - 100) / 150f;
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
                    expectTuningGage[3].value = 0;
                }
            }
            else
            {
                // With no expected level, every up icon is hidden and every expected gauge is set
                // to 0.
                NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
                NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
                NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
                NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
                foreach (UISlider slider in expectTuningGage)
                {
                    slider.value = 0;
                }
            }
        }
        // The card image uses the selected car's parts texture. LoadPartsIcon shows the texture
        // only once it has loaded.
        UITexture texture_CardTexture = objCardInfo.transform.Find("Texture-Icon").GetComponent<UITexture>();
        string parts_name = string.Format("parts_car_{0}", mSelectCarNo);
        StartCoroutine(LoadPartsIcon(texture_CardTexture, parts_name));

        // The lower card labels show the current car's base values: a multiplier of x0, then the
        // front and rear means offset by 100. The gauges use the same offsets and divisors as the
        // expected gauges.
        labelCarInfo[5].text = string.Format("x{0:n0}", 0);
        labelCarInfo[6].text = string.Format("{0:n0}", carFrontOriginalAreoValue - 100);
        sliderCarCornering.value = (float)(carFrontOriginalAreoValue - 100) / 120f;
        labelCarInfo[7].text = string.Format("{0:n0}", carRearOriginalAerovalue - 100);
        sliderCarAccel.value = (float)(carRearOriginalAerovalue - 100) / 150f;
        SetAccelType(labelCarInfo[8], statInfo);
        #endregion

        ShowCarTypeIcon(carInfo);

        // All eight selected-card slots are hidden, since this path fills none of them.
        for (int i = 0; i < 8; i++) {
            NGUITools.SetActive(selectCardList[i], false);
        }

        // The tutorial panel is shown with every step object hidden and the completion flag set
        // before ShowTutorialComment runs.
        NGUITools.SetActive(panelTutorial.gameObject, true);
        for (int i = 0; i < tutorialObject.Length; i++)
        {
            NGUITools.SetActive(tutorialObject[i], false);
        }
        mIsTutorialComplete = true;
        mIsTutorialEnableKey = false;
        ShowTutorialComment();
    }

    /// <summary>
    /// Fixes the selected car to 1021 and moves to the detail state. It swaps the tuning and bottom
    /// panels for the card list, with the tuning card info shown and the owned-card area hidden.
    /// </summary>
    private void OpenDummyCardList() {
        mSelectCarNo = 1021;
        
        mGarageState = GarageState.STATE_GARAGE_TUNING_DETAIL;
        NGUITools.SetActive(panelTuning.gameObject, false);
        NGUITools.SetActive(panelBottom.gameObject, false);
        NGUITools.SetActive(panelCardList.gameObject, true);
        NGUITools.SetActive(uiHaveCard, false);
        NGUITools.SetActive(uiTuningCardInfo, true);
        labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        labelTuningDetailCost.text = string.Format("{0:n0}", 0);

        // The scroll list gets a single card number, 1111, the same key SelectDummyCard adds to
        // the selection.
        List<short> dummyCardList = new List<short>();
        dummyCardList.Add(1111);
        playerCardScrollList.ShowDummyCardScrollList(dummyCardList);
        // Detail slots stay empty until a card is selected.
        for (int i = 0; i < 8; i++)
        {
            NGUITools.SetActive(selectDetailCardList[i], false);
        }
    }

    /// <summary>
    /// Adds card 1111 to the selection, then predicts the level from the gained experience and
    /// redraws the experience bars and mini card slots.
    /// </summary>
    private void SelectDummyCard() {
        // Dictionary.Add throws if 1111 is already a key, so this expects the selection not to
        // hold that card yet.
        mSelectCardCountDic.Add(1111, 1);
        playerCardScrollList.ChangeDummuCount();
        // The card's experience is added to the running mTuningExp, so repeated gains accumulate.
        mTuningExp += garageDataManager.CalculateTuningExp(1111, 0);

        labelTuningCost.text = labelTuningDetailCost.text = string.Format("{0:n0}", 0);

        // The base level is fixed at 1 with zero starting experience, so the gained experience
        // alone decides the expected level.
        int level = 1;
        int minPlayerExpect = 0;

        int minExpect = garageDataManager.GetMinExpect(level);
        int playerExp = mTuningExp;
        int playerExp2 = playerExp + minPlayerExpect;
        // The expected level comes from total experience. minExpect2 and maxExpect are that
        // level's lower bound and the next level's, for example 200 and 500.
        mExpectLevel = garageDataManager.GetExpectLevel(playerExp2);
        int minExpect2 = garageDataManager.GetMinExpect(mExpectLevel);
        int maxExpect = 0;
        maxExpect = garageDataManager.GetMinExpect(mExpectLevel + 1);
        labelExpLvl.text = labelDetailExpLvl.text = string.Format("{0}", mExpectLevel);
        // The label shows progress inside the expected level, the level's span, then the gain in
        // NGUI colour markup. With 350 gained and bounds 200 and 500 it reads
        // "150/300[0099FF](+350)[-]".
        labelExp.text = string.Format("{0}/{1}[0099FF](+{2})[-]", playerExp2 - minExpect2, maxExpect - minExpect2, playerExp);
        labelDetailExp.text = string.Format("+{0:n0}", playerExp);
        // With no level gained, the current bar marks the start and the new bar the fraction
        // within level 1. After a level-up the current bar resets to 0 and the new bar shows the
        // fraction within the new level, here 150 / 300 = 0.5.
        if (mExpectLevel == level)
        {
            mAfterTuningSlideValue = ((float)(playerExp2 - minExpect) / ((float)(maxExpect - minExpect)));
            sliderCurExp.value = sliderDetailCurExp.value = ((float)(minPlayerExpect - minExpect) / ((float)(maxExpect - minExpect)));
            sliderNewExp.value = sliderDetailNewExp.value = mAfterTuningSlideValue;
        }
        else
        {
            mAfterTuningSlideValue = ((float)(playerExp2 - minExpect2) / ((float)(maxExpect - minExpect2)));
            sliderCurExp.value = sliderDetailCurExp.value = 0;
            sliderNewExp.value = sliderDetailNewExp.value = mAfterTuningSlideValue;
        }

        for (int i = 0; i < 8; i++)
        {
            NGUITools.SetActive(selectDetailCardList[i], false);
        }
        int listIndex = 0;


        // Each chosen card copy takes the next slot, so the counts together must fit within
        // selectDetailCardList.
        foreach (KeyValuePair<int, int> pair in mSelectCardCountDic)
        {
            for (int i = 0; i < pair.Value; i++)
            {
                NGUITools.SetActive(selectDetailCardList[listIndex], true);
                GameObject cardInfoObj = selectDetailCardList[listIndex].transform.Find("UI-CarCardInfo").gameObject;
                // Mini slots show the car-card view and hide the experience-card view.
                GameObject expCardInfoObj = selectDetailCardList[listIndex].transform.Find("UI-ExpCard").gameObject;
                NGUITools.SetActive(cardInfoObj, true);
                NGUITools.SetActive(expCardInfoObj, false);

                UITexture cardTexture = cardInfoObj.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                // The icon stays hidden until LoadPartsIcon finishes and re-enables it.
                NGUITools.SetActive(cardTexture.gameObject, false);

                UISprite cardTypeIcon = cardInfoObj.gameObject.transform.Find("CardTypeIcon").GetComponent<UISprite>();
                cardTypeIcon.spriteName = "mini_normal";

                // The card number's last digit is replaced by 1 to find the car whose grade and
                // parts image are shown: 1115 becomes 111 * 10 + 1 = 1111.
                int carNo = pair.Key / 10 * 10 + 1;
                int cardGrade = GarageDataManager.GetCarGrade((short)carNo);
                UISprite gradeIcon = cardInfoObj.transform.Find("Grade").GetComponent<UISprite>();
                gradeIcon.spriteName = string.Format("popup_c{0}", cardGrade - 1);

                string parts_name = string.Format("parts_car_{0}", carNo);//상단 미니카드용 
                StartCoroutine(LoadPartsIcon(cardTexture, parts_name));

                listIndex++;
            }
        }
    }

    /// <summary>
    /// Fills the tuning panel's gain icons and gauges by comparing level 1 with mExpectLevel, then
    /// lays out the selected cards. mExpectLevel must already be a level in the table.
    /// </summary>
    private void DummyTuningCardList() {
        for (int i = 0; i < 8; i++)
        {
            NGUITools.SetActive(selectCardList[i], false);
        }

        game_car_info carData = garageDataManager.GetGameCarInfo(mSelectCarNo);
        Dictionary<short, game_car_level_stat_info> statInfoDic = carData.GetLevelStatTableInfo().GetLevelStatTable();
        // Current stats are read at level 1, not at the car's own level.
        game_car_level_stat_info statInfo = statInfoDic[1];
        game_car_level_stat_info afterStatInfo = statInfoDic[(short)mExpectLevel];

        NGUITools.SetActive(tuningUpIcon[1].gameObject, true);

        int maxUPSpeed = (int)(afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) * kpm_to_mph / 12f) - (int)(statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) * kpm_to_mph / 12f);
        int maxUPAreo = afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS) - statInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS);

        if (maxUPSpeed > 0)
        {
            NGUITools.SetActive(tuningUpIcon[0].gameObject, true);
            tuningUpGage[0].text = string.Format("{0:n0}", maxUPSpeed);
            expectTuningGage[0].value = (float)afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_SPEED_KMPS) / 12f / 291.66666f;
            
        }
        else
        {
            NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
            expectTuningGage[0].value = 0;
        }

        if (maxUPAreo > 0)
        {
            NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
            tuningUpGage[1].text = string.Format("{0:n0}", maxUPAreo);
            expectTuningGage[1].value = (float)afterStatInfo.GetPropTable((short)(int)eSTAT_PROPERTY.AERODINAMICS) / 100f;
        }
        else
        {
            NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
            expectTuningGage[1].value = 0;
        }


        // The front and rear means, and the gauge offsets and divisors, match those in
        // OpenDummyTuning.
        int carFrontOriginalAreoValue = (statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_AIR_RESISTANCE))
                                        + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_AIR_RESISTANCE))
                                        + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_AIR_RESISTANCE))) / 3;
        int expectCarFrontOriginalAreoValue = (afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_AIR_RESISTANCE))
                                   + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_AIR_RESISTANCE))
                                   + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_AIR_RESISTANCE))) / 3;
        int upFrontOriginalAero = expectCarFrontOriginalAreoValue - carFrontOriginalAreoValue;
        if (upFrontOriginalAero > 0)
        {
            NGUITools.SetActive(tuningUpIcon[2].gameObject, true);
            tuningUpGage[2].text = string.Format("{0:n0}", upFrontOriginalAero);
            expectTuningGage[2].value = (float)(expectCarFrontOriginalAreoValue-100) / 120f;
        }
        else
        {
            NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
            expectTuningGage[2].value = 0;
        }

        int carRearOriginalAerovalue = (statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_DOWNFORCE))
                                        + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_DOWNFORCE))
                                        + statInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_DOWNFORCE))) / 3;
        int exceptCarRearOriginalAerovalue = (afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.FRONTAERO_DOWNFORCE))
                                   + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.HALF_FRONTAERO_DOWNFORCE))
                                   + afterStatInfo.GetPropTable((short)(int)(eSTAT_PROPERTY.REAR_FRONTAERO_DOWNFORCE))) / 3;
        int upRearAero = exceptCarRearOriginalAerovalue - carRearOriginalAerovalue;
        if (upRearAero > 0)
        {
            NGUITools.SetActive(tuningUpIcon[3].gameObject, true);
            tuningUpGage[3].text = string.Format("{0:n0}", upRearAero);
            expectTuningGage[3].value = (float)(exceptCarRearOriginalAerovalue - 100) /150f;
        }
        else
        {
            NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
            expectTuningGage[3].value = 0;
        }

        int listIndex = 0;
        foreach (KeyValuePair<int, int> pair in mSelectCardCountDic)
        {
            for (int i = 0; i < pair.Value; i++)
            {
                NGUITools.SetActive(selectCardList[listIndex], true);
                GameObject cardInfoObj = selectCardList[listIndex].transform.Find("UI-CardInfo").gameObject;

                // The array has three entries, but only BG0 and BG1 are looked up. Both are
                // hidden, then BG0 is shown.
                UISprite[] bgSprite = new UISprite[3];
                for (int j = 0; j < 2; j++)
                {
                    string objName = string.Format("BG{0}", j);
                    bgSprite[j] = selectCardList[listIndex].transform.Find(objName).GetComponent<UISprite>();
                    NGUITools.SetActive(bgSprite[j].gameObject, false);
                }
                NGUITools.SetActive(bgSprite[0].gameObject, true);
                NGUITools.SetActive(cardInfoObj, true);

                UITexture cardTexture = cardInfoObj.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                NGUITools.SetActive(cardTexture.gameObject, false);
                UISprite cardTypeIcon = cardInfoObj.transform.Find("CardType").GetComponent<UISprite>();
                cardTypeIcon.spriteName = "card_normal";
                // Every slot shows the icon and grade of car 1111 whatever the selected key is,
                // and it loads through LoadCarIcon rather than the parts texture.
                int carNo = 1111;
                int cardGrade = GarageDataManager.GetCarGrade((short)carNo);
                string name = string.Format("{0}", carNo);
                StartCoroutine(LoadCarIcon(cardTexture, name));

                UISprite gradeIcon = cardInfoObj.transform.Find("Grade").GetComponent<UISprite>();
                gradeIcon.spriteName = string.Format("popup_c{0}", cardGrade-1);
                listIndex++;
            }
        }
    }

    /// <summary>
    /// Gates entry to tuning. It refreshes the selected car's overlimit counts and grade, and shows
    /// a popup instead of the panel when the car is at or above its max level.
    /// </summary>
    private void RequestTuningCarInfo() {
        mCost = 0;
        player_car_info selectCar = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
        int calLv = selectCar.GetPropTable((short)(int)eSTAT_PROPERTY.LEVEL);
        int maxLv = selectCar.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_LEVEL);

        mSelectCarTotalOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(mSelectCarNo);
        mSelectCarCurOverLimitCount = garageDataManager.GetCarOverLimitCount(mSelectCarNo);
        mSelectCarGrade = GarageDataManager.GetCarGrade((short)mSelectCarNo);

        // The second message appears while overlimit steps remain (total non-zero and more than
        // used), otherwise the first. With a total of 3 and 1 used it picks DESC2; with 3 of 3
        // used it picks DESC1. Either way nothing else opens.
        if (calLv >= maxLv)
        {
            if (mSelectCarTotalOverLimitCount != 0 && mSelectCarTotalOverLimitCount > mSelectCarCurOverLimitCount)
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize("OK"), (int)PopupUIManager.POPUP_TYPE.NONE);
            }
            else
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC1"), Localization.Localize("OK"), (int)PopupUIManager.POPUP_TYPE.NONE);
            }
            
            return;
        }

        // Only below max level does it leave the race view and build the panel.
        ShowTitleCarBtn(false);
        if (mGarageState == GarageState.STATE_GARAGE_RACE)
        {
            CloseGarageMenuInRace();
            garageScrollList.RemoveScrollList();
            NGUITools.SetActive(panelRaceCar.gameObject, false);
        }
        TuningCarInfo();

    }

    /// <summary>
    /// Fills the tuning panel for the player's car. The grade sprite uses mSelectCarGrade, which
    /// RequestTuningCarInfo sets before calling here.
    /// </summary>
    private void TuningCarInfo()
    {

        // Level and max level are read again from the player car rather than passed in.
        player_car_info selectCar = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
        int calLv = selectCar.GetPropTable((short)(int)eSTAT_PROPERTY.LEVEL);
        int maxLv = selectCar.GetPropTable((short)(int)eSTAT_PROPERTY.MAX_LEVEL);

        if (mGarageState == GarageState.STATE_GARAGE_MAIN)
        {
            NGUITools.SetActive(panelGarage.gameObject, false);
            garageScrollList.RemoveScrollList();
        }

        mGarageState = GarageState.STATE_GARAGE_TUNING;
        NGUITools.SetActive(panelTuning.gameObject, true);
        labelTuningPlayerCoin.text = labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        labelTuningCost.text = labelTuningDetailCost.text = string.Format("{0:n0}", mCost);
        labelTuningCarLvl.text = string.Format("{0}", calLv);
        string name = string.Format("{0}", mSelectCarNo);
        StartCoroutine(LoadCarIcon(textureTuningCar, name));

        //UI 셋팅.

        #region 오버리밋카드갯수
        UISprite uniqueIcon = panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/UniqueIcon").GetComponent<UISprite>();
        // Car numbers ending in 2 get the special wing sprite and all others the normal one. The
        // sprite name is compared again below.
        if (mSelectCarNo % 10 == 2)
        {
            uniqueIcon.spriteName = "grge_sell_count_wing_sp";
        }
        else
        {
            uniqueIcon.spriteName = "grge_sell_count_wing_nm";
        }

        GameObject uniqueExObj = panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/UniqueCarIconEx").gameObject;
        NGUITools.SetActive(uniqueExObj, false);

        int carTotalOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(mSelectCarNo);
        int carEnableOverLimit = garageDataManager.GetCarEnableOverLimit(mSelectCarNo);
        // Both card numbers share the car's leading digits: for 1025, carNo is 1021 and carNo2 is
        // 1022. Their owned counts drive the marker colours.
        int carNo = mSelectCarNo / 10 * 10 + 1;
        int carNo2 = mSelectCarNo / 10 * 10 + 2;
        int carCardCount = garageDataManager.GetCarCardCount((short)(carNo));
        int carCambioCardCount = garageDataManager.GetCarCardCount((short)(carNo2));

        int curOverLimitCount = garageDataManager.GetCarOverLimitCount(mSelectCarNo);
        UISprite gradeIcon = panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/Grade").GetComponent<UISprite>();
        gradeIcon.spriteName = string.Format("popup_c{0}", mSelectCarGrade - 1);
        bool isEnableSelectCard = false;
        // Marker i stays visible only if the car's overlimit total is at least i + 1. With a total
        // of 3 and 1 used, marker 1 is filled, marker 2 may show an available colour, and marker 3
        // shows only its background.
        for (int i = 0; i < 3; i++)
        {
            string path = string.Format("UI-TargetCarInfo/UI-CarInfo/UI-OverLimit/OverLimit{0}", i + 1);
            GameObject objOverLimit = panelTuning.gameObject.transform.Find(path).gameObject;
            objOverLimit.SetActive(true);
            UISprite bgIcon = objOverLimit.gameObject.transform.Find("Background").GetComponent<UISprite>();
            UISprite checkIcon = objOverLimit.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();
            if (carTotalOverLimitCount >= (i + 1))
            {
                NGUITools.SetActive(bgIcon.gameObject, true);
                // The check sprite is cleared first, so markers beyond the used and available ones
                // show empty.
                checkIcon.spriteName = string.Empty;
                if (curOverLimitCount >= i + 1)
                {
                    checkIcon.spriteName = "grge_sell_count_blue";
                    // Play(false) runs the alpha tween in reverse on a used marker.
                    checkIcon.gameObject.GetComponent<TweenAlpha>().Play(false);

                    // The extra unique icon appears on the last used marker only when every step
                    // is used, the car uses the normal wing sprite, and cards ending in 2 are
                    // owned.
                    if ((carTotalOverLimitCount == curOverLimitCount) && (curOverLimitCount == i + 1) && uniqueIcon.spriteName == "grge_sell_count_wing_nm" && carCambioCardCount > 0)
                    {
                        NGUITools.SetActive(uniqueExObj, true);
                    }
                }
                else if (carEnableOverLimit > 0 && isEnableSelectCard == false)
                {
                    //오버리밋 카드 추가
                    if (mSelectCarNo % 10 == 2)
                    {
                        // For a car ending in 2, owned cards ending in 1 give blue, else owned
                        // cards ending in 2 give orange. With neither owned, the marker stays
                        // empty.
                        if (carCardCount > 0)
                        {
                            checkIcon.spriteName = "grge_sell_count_blue";
                        }
                        else if (carCambioCardCount > 0)
                        {
                            checkIcon.spriteName = "grge_sell_count_orange";
                        }
                    }
                    else
                    {
                        // Other cars check cards ending in 2 first, giving orange, and then cards
                        // ending in 1, giving blue.
                        if (carCambioCardCount > 0)
                        {
                            checkIcon.spriteName = "grge_sell_count_orange";

                        }
                        else if (carCardCount > 0)
                        {
                            checkIcon.spriteName = "grge_sell_count_blue";
                        }
                    }

                    // The flag is set after the first unused marker, so only that one can show an
                    // available colour.
                    isEnableSelectCard = true;
                }
            }
            else
            {
                // Markers beyond the car's overlimit total are hidden entirely.
                NGUITools.SetActive(objOverLimit, false);
            }
        }
        
        #endregion

        #region 경험치관련 UI 초기화
        // Experience comes from the player car's EXP property. The bar math matches
        // OpenDummyTuning.
        int playerExp = selectCar.GetPropTable((short)(int)eSTAT_PROPERTY.EXP);
        int minExpect = garageDataManager.GetMinExpect(calLv);
        int minExpect2 = 0;
        labelTuningCurLvl.text = labelDetailCurLvl.text = string.Format("{0}", calLv);

        if (calLv != maxLv)
        {

            minExpect2 = garageDataManager.GetMinExpect(calLv + 1);
            mBeforeTuningSlideValue = ((float)(playerExp - minExpect) / ((float)(minExpect2 - minExpect)));
            sliderCurExp.value = sliderDetailCurExp.value = mBeforeTuningSlideValue;
            sliderNewExp.value = sliderDetailNewExp.value = 0;
            labelExpLvl.text = labelDetailExpLvl.text = string.Format("{0}", calLv);
            labelExp.text = string.Format("{0} / {1}", playerExp - minExpect, minExpect2 - minExpect);
        }
        else
        {
            // At max level there is no next threshold, so the bar is empty and the label repeats
            // the experience, for example "4200 / 4200".
            mBeforeTuningSlideValue = 0;
            sliderCurExp.value = sliderDetailCurExp.value = mBeforeTuningSlideValue;
            sliderNewExp.value = sliderDetailNewExp.value = 0;
            labelExpLvl.text = labelDetailExpLvl.text = string.Format("{0}", calLv);
            labelExp.text = string.Format("{0} / {1}", playerExp, playerExp);
        }
        if (mSelectCardCountDic.Count == 0)
        {
            labelExpLvl.text = labelDetailExpLvl.text = string.Empty;
        }
        if(mTuningExp == 0)
        {
            labelDetailExp.text = string.Format("{0:n0}", mTuningExp);
        }
        else
        {
            labelDetailExp.text = string.Format("+{0:n0}", mTuningExp);
        }
        #endregion

        // The selected-card slots and the car stats are drawn last.
        ShowTuningCardList();
    }

	/// <summary>
	/// Lays out one slot per selected card copy in the enumeration order of mSelectCardCountDic,
	/// then shows the selected car's info.
	/// </summary>
	void ShowTuningCardList() {
        // All eight slots are hidden before reuse, so slots from an earlier, larger selection do
        // not stay visible.
        for(int i=0; i<8; i++)
        {
            NGUITools.SetActive(selectCardList[i], false);
        }

        int listIndex = 0;
        foreach (KeyValuePair<int, int> pair in mSelectCardCountDic)
        {
            for (int i = 0; i < pair.Value; i++)
            {
                NGUITools.SetActive(selectCardList[listIndex], true);
                GameObject cardInfoObj = selectCardList[listIndex].transform.Find("UI-CardInfo").gameObject;
                
                // BG0 and BG1 are both hidden first, so exactly one background is shown per slot
                // below.
                UISprite[] bgSprite = new UISprite[3];
                for(int j=0; j<2; j++)
                {
                    string objName = string.Format("BG{0}", j);
                    bgSprite[j] = selectCardList[listIndex].transform.Find(objName).GetComponent<UISprite>();
                    NGUITools.SetActive(bgSprite[j].gameObject, false);
                }

                // Each slot's trigger is rewritten with the card key it now shows on every redraw.
                SelectPartsItemTrigger cardTrigger = selectCardList[listIndex].GetComponent<SelectPartsItemTrigger>();
                cardTrigger.selectedPartNo = pair.Key;

                // The five listed proficiency item ids hide the car-card view and show BG1,
                // labelled with the localized name from GetExpName.
                if (pair.Key == (int)NewUnit_ItemID.ItemID_Drive_Proficiency_None || pair.Key == (int)NewUnit_ItemID.ItemID_Ultimate_Proficiency_None || pair.Key == (int)NewUnit_ItemID.ItemID_Control_Proficiency_None || pair.Key == (int)NewUnit_ItemID.ItemID_Speed_Proficiency_None || pair.Key == (int)NewUnit_ItemID.ItemID_Grip_Proficiency_None)
                {
                    NGUITools.SetActive(cardInfoObj, false);
                    NGUITools.SetActive(bgSprite[1].gameObject, true);
                    UILabel cardNameLabel = bgSprite[1].gameObject.transform.Find("Label").GetComponent<UILabel>();
                    cardNameLabel.text = Localization.Localize(GarageDataManager.GetExpName((short)pair.Key));
                }
                else
                {
                    // Other cards use BG0, a background sprite picked from the card key, and the
                    // icon and grade of the base car ending in 1.
                    NGUITools.SetActive(bgSprite[0].gameObject, true);
                    NGUITools.SetActive(cardInfoObj, true);
                    UITexture cardTexture = cardInfoObj.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                    NGUITools.SetActive(cardTexture.gameObject, false);
                    UISprite cardTypeIcon = cardInfoObj.transform.Find("CardType").GetComponent<UISprite>();
                    cardTypeIcon.spriteName = GarageDataManager.GetCardBGName((short)pair.Key);
                    int carNo = pair.Key / 10 * 10 + 1;
                    int cardGrade = GarageDataManager.GetCarGrade((short)carNo);
                    string name = string.Format("{0}", carNo);
                    StartCoroutine(LoadCarIcon(cardTexture, name));

                    UISprite gradeIcon = cardInfoObj.transform.Find("Grade").GetComponent<UISprite>();
                    gradeIcon.spriteName = string.Format("popup_c{0}", cardGrade-1);
                    
                }
                listIndex++;
            }
        }
        // ShowCarInfo runs after the slots, for the selected car.
        ShowCarInfo(mSelectCarNo);
    }

    /// <summary>
    /// Waits for AssetBundleManager to load the named texture from the "PartsCar" bundle, then
    /// applies it through the callback.
    /// </summary>
    IEnumerator LoadPartsIcon(UITexture carTexture, string fileName)
    {
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", fileName,
                delegate(Texture2D texture)
                {
                    // The widget can be destroyed while the load runs, and Unity's null check then
                    // skips it. Each load builds a new material with the unlit transparent shader.
                    // The object is enabled only here, which is why callers hide it first.
                    if (carTexture != null)
                    {
                        carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                        carTexture.mainTexture = texture;
                        NGUITools.SetActive(carTexture.gameObject, true);
                    }
                }));

    }

    /// <summary>
    /// Returns from the card list to the tuning panel. It sets the state back to tuning, removes
    /// the card scroll list, shows the tuning and bottom panels and hides the card list, reversing
    /// the panel swap in OpenDummyCardList.
    /// </summary>
    public void CloseTuningDetail() {
        mGarageState = GarageState.STATE_GARAGE_TUNING;
        playerCardScrollList.RemoveScrollList();
        NGUITools.SetActive(panelTuning.gameObject, true);
        NGUITools.SetActive(panelBottom.gameObject, true);
        NGUITools.SetActive(panelCardList.gameObject, false);
    }
}
