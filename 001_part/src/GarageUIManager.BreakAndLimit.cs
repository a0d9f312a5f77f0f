using UnityEngine;
using System.Collections.Generic;
using WrtSoundEffect;

public partial class GarageUIManager : MonoBehaviour
{
#if false // GarageState: the copy in GarageUIManager.RaceInit.cs is built
    enum GarageState
    {
        STATE_GARAGE_MAIN,
        STATE_GARAGE_RACE,
        STATE_GARAGE_TUNING,

        STATE_GARAGE_CARD_LIST,

        STATE_GARAGE_DISMANTLE,
        STATE_GARAGE_LIMITOVER,
        STATE_GARAGE_EVOLVE,
    }
#endif

    /// <summary>
    /// 카드 정보 보여주기
    /// </summary>
    /// <param name="itemCarNo"></param>
    void ShowCarInfo(short itemCarNo)
    {
        // Card numbers share a family of ten. The normal card ends in 1 and the boss card ends in
        // 2, so for car 1234 the normal card is 1231 and the boss card is 1232.
        int bossCardNo     = (itemCarNo / 10 * 10) + 2;
        int normalCardNo   = (itemCarNo / 10 * 10) + 1;

        // Cars at the maximum grade cannot evolve. Both evolve buttons are greyed out together to
        // match.
        if (GarageDataManager.GetCarGrade(itemCarNo) >= Common.Def.MAX_CAR_GRADE)
        {
            btnEvolve[0].isEnabled = false;
            btnEvolve[1].isEnabled = false;

            labelBtnEvolve[0].color = new Color(0.5f, 0.5f, 0.5f);
            labelBtnEvolve[1].color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            btnEvolve[0].isEnabled = true;
            btnEvolve[1].isEnabled = true;

            labelBtnEvolve[0].color = new Color(1, 1, 1);
            labelBtnEvolve[1].color = new Color(1, 1, 1);
        }


        if (mGarageState == GarageState.STATE_GARAGE_CARD_LIST)
        {
            UIButton btnOverLimit = uiHaveCard.transform.Find("Button-CompoundCard").GetComponent<UIButton>();
            UIButton btnDismantle = uiHaveCard.transform.Find("Button-MakeCar").GetComponent<UIButton>();

            UILabel oLimitTxt = btnOverLimit.gameObject.transform.Find("Label").GetComponent<UILabel>();
            UILabel dismatleTxt = btnDismantle.gameObject.transform.Find("Label").GetComponent<UILabel>();

            // These fixed car numbers, and 0 for no selection, always have both card-list actions
            // disabled, whatever their grade or card counts.
            if (itemCarNo == 4998 ||
				itemCarNo == 3998 ||
				itemCarNo == 2998 ||
				itemCarNo == 1998 ||
				itemCarNo == 5998 ||
				itemCarNo == 0)
            {
                btnOverLimit.isEnabled = false;
                btnDismantle.isEnabled = false;

                oLimitTxt.color = new Color(0.5f, 0.5f, 0.5f);
                dismatleTxt.color = new Color(0.5f, 0.5f, 0.5f);
            }
            else
            {
                if (GarageDataManager.GetCarGrade(itemCarNo) >= Common.Def.MAX_CAR_GRADE)
                {
                    btnOverLimit.isEnabled = false;
                    oLimitTxt.color = new Color(0.5f, 0.5f, 0.5f);
                }
                else
                {
                    btnOverLimit.isEnabled = true;
                    oLimitTxt.color = new Color(1, 1, 1);
                }

                // Dismantling is blocked while the player owns the normal or the boss car of this
                // family, so the cards that back an owned car cannot be broken.
                if (garageDataManager.IsExistCar((short)normalCardNo) ||
                    garageDataManager.IsExistCar((short)bossCardNo))
                {
                    btnDismantle.isEnabled = false;
                    dismatleTxt.color = new Color(0.5f, 0.5f, 0.5f);
                }
                else
                {
                    btnDismantle.isEnabled = true;
                    dismatleTxt.color = new Color(1f, 1f, 1f);
                }
            }
        }
        else
        {
            NGUITools.SetActive(objCardInfo, true);
        }

        // Both matching slots are cleared on every refresh, before the early return for an unknown
        // car.
        mMatchingIndex[0] = -1;
        mMatchingIndex[1] = -1;

        tellalix.protocol.game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(itemCarNo);
        // An unknown car resets the displayed values and skips all stat work below.
        if (gameCarInfo == null)
        {
            InitCarValue();
            return;
        }

        int curLevel = 1;
        int maxLimitLevel = 20;
        // Only the first key of the limit table is read. It is the default cap when the player
        // does not own this car or the tuning tutorial is running.
        var oldLimitDic = gameCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();

        foreach (KeyValuePair<short, tellalix.protocol.game_car_level_limit_info> limte in oldLimitDic)
        {
            maxLimitLevel = (int)limte.Key;
            break;
        }

        tellalix.protocol.player_car_info pCarInfo = garageDataManager.GetPlayerCarInfo(itemCarNo);
        // During the tuning tutorial the player's own level and cap are ignored, so the screen
        // shows level 1 and the table cap.
        if (pCarInfo != null && GarageDataManager.isStartTuningTutorial == false)
        {
            curLevel = pCarInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_LEVEL);
            maxLimitLevel = pCarInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_MAX_LEVEL);

            if (mGarageState == GarageState.STATE_GARAGE_MAIN)
            {
                enableTuningIcon[1].gameObject.SetActive(mIsEnableOverLimit);

                // The tuning icon needs headroom under the cap and at least one card in the
                // player's collection.
                if (curLevel < maxLimitLevel && DataManager.instance.playerCardDictionary.Count > 0)
                {
                    NGUITools.SetActive(enableTuningIcon[0].gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(enableTuningIcon[0].gameObject, false);
                }

                NGUITools.SetActive(enableTuningIcon[5].gameObject, garageDataManager.IsEnableEvolveCar(itemCarNo));
            }
            else if (mGarageState == GarageState.STATE_GARAGE_RACE && mIsRentMode == false)
            {
                enableTuningIcon[3].gameObject.SetActive(mIsEnableOverLimit);

                if (curLevel < maxLimitLevel && DataManager.instance.playerCardDictionary.Count > 0)
                {
                    NGUITools.SetActive(enableTuningIcon[2].gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(enableTuningIcon[2].gameObject, false);
                }

                NGUITools.SetActive(enableTuningIcon[6].gameObject, garageDataManager.IsEnableEvolveCar(itemCarNo));

                // The summary icon lights only after the tutorial is complete, and then only if a
                // level-up, limit or evolve icon is showing.
                if (DataManager.instance.tutorial == (int)DataManager.TutorialProgress.Complete)
                {
                    if (enableTuningIcon[2].gameObject.activeSelf ||
                        enableTuningIcon[3].gameObject.activeSelf ||
                        enableTuningIcon[6].gameObject.activeSelf)
                    {
                        NGUITools.SetActive(enableTuningIcon[4].gameObject, true); ;
                    }
                    else
                    {
                        NGUITools.SetActive(enableTuningIcon[4].gameObject, false); ;
                    }
                }
                else
                {
                    NGUITools.SetActive(enableTuningIcon[4].gameObject, false);
                }
            }
        }

		labelCarInfo[0].text = Localization.Localize(GarageDataManager.GetCarName(itemCarNo));

		Dictionary<short, tellalix.protocol.game_car_level_stat_info> oldTuningStatDic = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
        // curLevel must be a key of the stat table. A missing level throws KeyNotFoundException,
        // and the same applies to mExpectLevel below.
        tellalix.protocol.game_car_level_stat_info curLevelTuningStat = oldTuningStatDic[(short)curLevel];

		int maxLimitCount = garageDataManager.GetFullMaxLevel(itemCarNo);
        // The bar shows the current cap as a share of the full max level. For example, a cap of 30
        // out of 60 fills half the bar.
        sliderCarInfo[0].value = (float)maxLimitLevel / (float)maxLimitCount;
        sliderCarInfo[1].value = ((float)curLevelTuningStat.GetPropTable(449) / 12) / 291.66666f;
        sliderCarInfo[2].value = (float)curLevelTuningStat.GetPropTable(450) / 100;

        labelCarInfo[2].text = string.Format("{0:n0}", maxLimitLevel);
        labelCarInfo[3].text = string.Format("{0:n0}", (int)(curLevelTuningStat.GetPropTable(449) * kpm_to_mph / 12));
        labelCarInfo[4].text = string.Format("{0:n0}", curLevelTuningStat.GetPropTable(450));

        // Cornering and acceleration are each the integer mean of three stats, truncated. For
        // example, 110, 111 and 113 give 111.
        int corneringValue = (curLevelTuningStat.GetPropTable(441) + curLevelTuningStat.GetPropTable(442) + curLevelTuningStat.GetPropTable(443)) / 3;
        int accelValue = (curLevelTuningStat.GetPropTable(444) + curLevelTuningStat.GetPropTable(445) + curLevelTuningStat.GetPropTable(446)) / 3;
        if (mGarageState == GarageState.STATE_GARAGE_TUNING)
        {
            // An mExpectLevel of 0 means no target level is chosen. All gain icons are hidden and
            // the expected gauges are zeroed.
            if (mExpectLevel != 0)
            {
                tellalix.protocol.game_car_level_stat_info expectLevelTuningStat = oldTuningStatDic[(short)mExpectLevel];

                NGUITools.SetActive(tuningUpIcon[1].gameObject, true);

                // Each value is truncated to an int before subtracting, so the shown gain matches
                // the difference between the two displayed numbers.
                int attackCapact = (int)(expectLevelTuningStat.GetPropTable(449) * kpm_to_mph / 12) - (int)(curLevelTuningStat.GetPropTable(449) * kpm_to_mph / 12);
                int nitroCapact = expectLevelTuningStat.GetPropTable(450) - curLevelTuningStat.GetPropTable(450);
                if (attackCapact > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[0].gameObject, true);

                    tuningUpGage[0].text = string.Format("{0:n0}", attackCapact);
                    expectTuningGage[0].value = ((float)expectLevelTuningStat.GetPropTable(449) / 12) / 291.66666f;
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
                    expectTuningGage[0].value = 0f;
                }
                if (nitroCapact > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
                    tuningUpGage[1].text = string.Format("{0:n0}", nitroCapact);
                    expectTuningGage[1].value = (float)expectLevelTuningStat.GetPropTable(450) / 100;
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
                    expectTuningGage[1].value = 0f;
                }

                // The label and gauge show the value minus a base of 100. Cornering is scaled over
                // 120 and acceleration over 150, so a mean of 160 fills half the cornering gauge.
                int expectCorneringValue = (expectLevelTuningStat.GetPropTable(441) + expectLevelTuningStat.GetPropTable(442) + expectLevelTuningStat.GetPropTable(443)) / 3;
                int corneringUpValue = expectCorneringValue - corneringValue;
                if (corneringUpValue > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[2].gameObject, true);
                    tuningUpGage[2].text = string.Format("{0:n0}", corneringUpValue);
                    expectTuningGage[2].value = ((expectCorneringValue - 100) / 120f);
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
                    expectTuningGage[2].value = 0f;
                }

                int expectAccelValue = (expectLevelTuningStat.GetPropTable(444) + expectLevelTuningStat.GetPropTable(445) + expectLevelTuningStat.GetPropTable(446)) / 3;
                int accelUpValue = expectAccelValue - accelValue;
                if (accelUpValue > 0)
                {
                    NGUITools.SetActive(tuningUpIcon[3].gameObject, true);
                    tuningUpGage[3].text = string.Format("{0:n0}", accelUpValue);
                    expectTuningGage[3].value = ((expectAccelValue - 100) / 150f);
                }
                else
                {
                    NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
                    expectTuningGage[3].value = 0f;
                }
            }
            else
            {
                NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
                NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
                NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
                NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
                foreach (UISlider sli in expectTuningGage)
                {
                    sli.value = 0f;
                }
            }

        }

        int normalCount = garageDataManager.GetCarCardCount((short)normalCardNo);
        int bossCount = garageDataManager.GetCarCardCount((short)bossCardNo);

        UITexture cardPictureTexture = objCardInfo.transform.Find("Texture-Icon").GetComponent<UITexture>();
        string cardPictureID = string.Format("parts_car_{0}", normalCardNo);

        StartCoroutine(LoadPartsIcon(cardPictureTexture, cardPictureID));

        // The count label shows the first non-zero of the two counts, or x0.
        if (normalCount > 0 || bossCount > 0)
        {
            if (normalCount > 0)
            {
                labelCarInfo[5].text = string.Format("x{0:n0}", normalCount);
            }
            else
            {
                labelCarInfo[5].text = string.Format("x{0:n0}", bossCount);
            }
        }
        else
        {
            labelCarInfo[5].text = string.Format("x{0:n0}", 0);
        }

        labelCarInfo[6].text = string.Format("{0:n0}", corneringValue-100);
        sliderCarCornering.value = ((float)corneringValue - 100) / 120;
        labelCarInfo[7].text = string.Format("{0:n0}", accelValue-100);
        sliderCarAccel.value = ((float)accelValue - 100) / 150;

        SetAccelType(labelCarInfo[8], curLevelTuningStat);

        ShowCarTypeIcon(gameCarInfo);
    }

    /// <summary>
    /// 에러 결과 표시
    /// </summary>
    public void ShowErrorResult(int resultCode)
    {
        string errorTitle = string.Empty;
        string errorDesc = string.Empty;

        // This code reopens the race car panel in its empty state instead of showing a popup, and
        // it restores input here.
        if (resultCode == 23510)
        {
            NGUITools.SetActive(panelRaceCar.gameObject, true);
            NGUITools.SetActive(btnTitleCar.gameObject, false);

            NGUITools.SetActive(objRentInfo, true);
            NGUITools.SetActive(objRentOwnerInfo, false);
            labelEmptyCar.text = Localization.Localize("CLANGARAGE_EMPTYCLANCAR");

            mIsEnableKey = true;
        }
        else if (resultCode == 23602 || resultCode == 23601)
        {
            errorTitle = Localization.Localize("ERROR_POPUP_TITLE");
            errorDesc = Localization.Localize("COMISSION_POPUP_ENDMISSION");

            popupUIManager.OpenSinglePopup(errorTitle, errorDesc, Localization.Localize("OK"), (int)PopupUIManager.PopupID.Change_Mission);
        }
        else
        {
            errorTitle = Localization.Localize("ERROR_POPUP_TITLE");
            errorDesc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);

            popupUIManager.OpenSinglePopup(errorTitle, errorDesc, Localization.Localize("OK"), (int)PopupUIManager.PopupID.Only_PopupClose);
        }
    }

    #region 해체 연출 로직
    /// <summary>
    /// 카드 해체
    /// </summary>
    public void BreakCar()
    {
        // The guards run before the key is taken, so an early return leaves the input state
        // unchanged.
        if (mSelectCarNo == 0)
        {
            return;
        }

        if (mIsEnableKey == false)
        {
            return;
        }

        // Input stays locked while either popup is open. The popup handlers are expected to
        // release it or go on to StartBreak.
        mIsEnableKey = false;

        // The title car and cars in a lineup can never be dismantled. Only other cars reach the
        // confirm popup with the expected experience.
        if (mSelectCarNo == DataManager.instance.titleCarNo)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BREAK_TITLE"), Localization.Localize("POPUP_BREAK_TITLECAR_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Only_PopupClose);
        }
        else if (LineupManager.instance.IsLineupCars(mSelectCarNo))
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BREAK_TITLE"), Localization.Localize("BREAK_ERROR_IS_LINEUP_CAR"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Only_PopupClose);
        }
        else
        {
            int expectExp = 0;

            if (mEngineerStateInfo != null)
            {
                expectExp = garageDataManager.GetExpectBreakExp(mSelectCarNo, mEngineerStateInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_BREAK_EXP));
            }
            else
            {
                expectExp = garageDataManager.GetExpectBreakExp(mSelectCarNo, 0);
            }

            popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_BREAK_TITLE"), string.Format(Localization.Localize("POPUP_BREAK_DESC"), expectExp), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Break_Car);
        }
    }

    /// <summary>
    /// 카드 해체 시작
    /// </summary>
    private void StartBreak()
    {
        // A second guard stops a repeated confirmation from sending the break request twice.
        if (mIsEnableKey == false)
        {
            return;
        }

        mIsEnableKey = false;
        if(mGarageState == GarageState.STATE_GARAGE_RACE)
        {
            CloseGarageMenuInRace();
        }

        garageDataManager.StartBreakCar(mSelectCarNo);
    }

    /// <summary>
    /// 카드 해체 결과
    /// </summary>
    /// <param name="cardDic"></param>
    private void ShowBreakResult(Dictionary<short, int> cardDic)
    {
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_SPLIT);
        UISoundEffectPlayer.PlayClip(EffectName.SPLIT_FINISH);

        // Result rows left over from an earlier break are destroyed before new ones are built.
        if (mTableList != null)
        {
            foreach (GameObject tableItem in mTableList)
            {
                if (tableItem != null)
                {
                    NGUITools.Destroy(tableItem);
                }
            }

            mTableList.Clear();
        }

        mTableList = null;

        mTableList = new List<GameObject>();

        NGUITools.SetActive(panelBreakResult.gameObject, true);

        float moveGapX = 0f;
        float moveGapY = 0f;

        int itemCount = cardDic.Count;

        // The table offset is chosen from the number of reward kinds. Four and five share the
        // two-row layout, and any other count leaves it at 0,0.
        switch (itemCount)
        {
            case 1:
                moveGapX = -150f;
                moveGapY = 88f;
                break;
            case 2:
                moveGapX = -300f;
                moveGapY = 88f;
                break;
            case 3:
                moveGapX = -450f;
                moveGapY = 88f;
                break;
            case 4:
            case 5:
                moveGapX = -450f;
                moveGapY = 196f;
                break;
        }

        tableBreakResult.transform.localPosition = new Vector3(moveGapX, moveGapY, 0f);

        foreach (KeyValuePair<short, int> cardData in cardDic)
        {
            GameObject createResultItem = GameObject.Instantiate(resultItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            createResultItem.transform.parent = tableBreakResult.transform;
            // The rows sit at z -20 so they draw in front of the result panel. Reposition below
            // lays them out afterwards.
            createResultItem.transform.localPosition = new Vector3(0f, 0f, -20f);
            createResultItem.transform.localScale = new Vector3(1f, 1f, 1f);

            UISprite bgType = createResultItem.transform.Find("BG1").GetComponent<UISprite>();
            UILabel typeText = bgType.gameObject.transform.Find("Label").GetComponent<UILabel>();
            UILabel labelCount = createResultItem.transform.Find("Label-Count").GetComponent<UILabel>();

            // Only these five card numbers get an amount label. Any other key keeps the prefab's
            // text.
            if (cardData.Key == 5998)
			{
				typeText.text = string.Format("{0}", 100);
			}
			else if (cardData.Key == 1998)
			{
				typeText.text = string.Format("{0}", 500);
			}
			else if (cardData.Key == 2998)
            {
                typeText.text = string.Format("{0}", 1000);
            }
            else if (cardData.Key == 3998)
            {
                typeText.text = string.Format("{0}", 5000);
            }
            else if (cardData.Key == 4998)
            {
                typeText.text = string.Format("{0}", 10000);
            }
            labelCount.text = string.Format("{0}", cardData.Value);

            mTableList.Add(createResultItem);
        }

        tableBreakResult.Reposition();

        // The selection is cleared because the broken card no longer exists, and then the list is
        // rebuilt.
        mSelectCarNo = 0;

        ResetList();
    }

    /// <summary>
    /// 해체 완료
    /// </summary>
    public void CloseBreakResult()
    {
        if (mTableList != null)
        {
            foreach (GameObject resultItem in mTableList)
            {
                if (resultItem != null)
                {
                    NGUITools.Destroy(resultItem);
                }
            }

            mTableList.Clear();
        }

        mTableList = null;
        NGUITools.SetActive(panelBreakResult.gameObject, false);
        // Input is unlocked only when the result panel closes, not when the break result arrives.
        mIsEnableKey = true;
    }
    #endregion

    #region 한계돌파 연출 로직

    /// <summary>
    /// 튜닝하기
    /// </summary>
    public void OverLimitCar()
    {
        if (mSelectCarNo == 0)
        {
            return;
        }

        if (mIsEnableKey == false)
        {
            return;
        }

        mIsEnableKey = false;
        // The same rule as in ShowCarInfo: car 1232 gives normal card 1231 and boss card 1232.
        int normalCardNo = (mSelectCarNo / 10 * 10) + 1;
        int inMineBossCardNo = (mSelectCarNo / 10 * 10) + 2;

        int normalCount = garageDataManager.GetCarCardCount((short)normalCardNo);
        int bossCount = garageDataManager.GetCarCardCount((short)inMineBossCardNo);
        int uniqueCount = garageDataManager.GetJokerCardCount(mSelectCarNo);

        int grade = GarageDataManager.GetCarGrade(mSelectCarNo);
        int enableOverLimit = garageDataManager.GetCarEnableOverLimit(mSelectCarNo);

        // Grade 1 cars can never have their limit raised. This returns with mIsEnableKey still
        // false, so the popup close has to restore input.
        if (grade == 1)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_GRADE_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Only_PopupClose);
            return;
        }

        // A value of 0 from GetCarEnableOverLimit lets only one path through: a normal car whose
        // family also holds a boss card. Every other car gets the max-disabled popup.
        if (enableOverLimit == 0)
        {
            if (mSelectCarNo == normalCardNo && bossCount > 0)
            {
                // The engineer bonus is applied only when engineer state has loaded. Otherwise the
                // price is computed with a bonus of 0.
                if (mEngineerStateInfo != null)
                {
                    mCost = garageDataManager.GetOverLimiteCost((short)inMineBossCardNo, mEngineerStateInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_MAX_LEVEL_EXPEND));
                }
                else
                {
                    mCost = garageDataManager.GetOverLimiteCost((short)inMineBossCardNo, 0);
                }
                
                string costMessage = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_MAX_DESC"), mCost);

                popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), costMessage, Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Change_Limit);
            }
            else
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_MAX_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Only_PopupClose);
            }
        }
        else
        {
            // The card used for pricing follows a fixed priority: boss card first, then normal
            // card, and the selected car only when just joker cards exist. mCost keeps that price
            // for StartOverLimit.
            if (normalCount > 0 || uniqueCount > 0 || bossCount > 0)
            {
                string costMessage = string.Empty;

                if (bossCount > 0)
                {
                    if (mEngineerStateInfo != null)
                    {
                        mCost = garageDataManager.GetOverLimiteCost((short)inMineBossCardNo, mEngineerStateInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_MAX_LEVEL_EXPEND));
                    }
                    else
                    {
                        mCost = garageDataManager.GetOverLimiteCost((short)inMineBossCardNo, 0);
                    }

                    if (mSelectCarNo == normalCardNo)
                    {
                        costMessage = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_DESC"), mCost);
                    }
                    else
                    {
                        costMessage = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), mCost);
                    }
                }
                else if (normalCount > 0)
                {
                    if (mEngineerStateInfo != null)
                    {
                        mCost = garageDataManager.GetOverLimiteCost((short)normalCardNo, mEngineerStateInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_MAX_LEVEL_EXPEND));
                    }
                    else
                    {
                        mCost = garageDataManager.GetOverLimiteCost((short)normalCardNo, 0);
                    }

                    costMessage = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), mCost);
                }
                else
                {
                    if (mEngineerStateInfo != null)
                    {
                        mCost = garageDataManager.GetOverLimiteCost(mSelectCarNo, mEngineerStateInfo.GetPropTable((short)tellalix.protocol.game_cmd.CAR_MAX_LEVEL_EXPEND));
                    }
                    else
                    {
                        mCost = garageDataManager.GetOverLimiteCost(mSelectCarNo, 0);
                    }

                    costMessage = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), mCost);
                }

                popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), costMessage, Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Change_Limit);
            }
            else
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupID.Only_PopupClose);
            }
        }
    }

    /// <summary>
    /// 튜닝
    /// </summary>
    private void StartOverLimit()
    {
        // The coin check comes before the key guard, so the insufficient-coin popup shows even
        // while input is locked. That branch locks input and leaves it to the popup flow to
        // release it.
        if (mCost > playerMgrInstance.GetPlayerCoin())
        {
            mIsEnableKey = false;
            popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), Localization.Localize("CSUI_TITLE_CREW_SYSTEM"), (int)PopupUIManager.PopupID.Move_Crew);
        }
        else
        {
            // The race-menu close runs before the key guard, so it happens even when the request
            // is then dropped.
            if (mGarageState == GarageState.STATE_GARAGE_RACE)
            {
                CloseGarageMenuInRace();
            }

            if (mIsEnableKey == false)
            {
                return;
            }

            mIsEnableKey = false;

            int normalCardNo = (mSelectCarNo / 10 * 10) + 1;
            int bossCardNo = (mSelectCarNo / 10 * 10) + 2;
            int normalCount = garageDataManager.GetCarCardCount((short)normalCardNo);
            int bossCount = garageDataManager.GetCarCardCount((short)bossCardNo);

            // When the selected car is itself the boss card, a normal card is spent first and the
            // boss card only as a fallback. For a normal car the order is reversed. The last
            // argument tells StartOverLimiteCar whether the boss card is the one being consumed.
            if (mSelectCarNo == bossCardNo)
            {
                if (normalCount > 0)
                {
                    garageDataManager.StartOverLimiteCar(mSelectCarNo, mCost, false, false);
                }
                else if (bossCount > 0)
                {
                    garageDataManager.StartOverLimiteCar(mSelectCarNo, mCost, false, true);
                }
            }
            else
            {
                if (bossCount > 0)
                {
                    garageDataManager.StartOverLimiteCar(mSelectCarNo, mCost, false, true);
                }
                else if (normalCount > 0)
                {
                    garageDataManager.StartOverLimiteCar(mSelectCarNo, mCost, false, false);
                }
            }
        }
    }


    /// <summary>
    /// 한계돌파 연출
    /// </summary>
    /// <param name="isUseUniqueCard"></param>
    private void ShowOverLimitResult(bool isUseUniqueCard)
    {
        particleObj.Stop();
        mIsUniqueCard = isUseUniqueCard;
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_LIMIT_BREAK);

        // The price is reset once the result comes back, so a stale cost cannot carry into the
        // next request.
        mCost = 0;
        mIsBuildEffect = false;

        if (mIsUniqueCard)
        {
            // When the server reports that the boss card of the family was used, the selection
            // moves to that boss number, e.g. 1231 becomes 1232. targetEffectCardNo and the icon
            // load below then show the boss car.
            mSelectCarNo = (short)((mSelectCarNo / 10 * 10) + 2);
        }

        targetEffectCardNo = mSelectCarNo;

        StartCoroutine(LoadCarIcon(effectCarTexture, targetEffectCardNo.ToString()));

        NGUITools.SetActive(panelEffect.gameObject, true);

        // Every effect object starts hidden, and ReverseWhiteEffect drives the sequence from
        // there.
        foreach (GameObject objEffect in uiEffectObj)
        {
            NGUITools.SetActive(objEffect, false);
        }

        ReverseWhiteEffect();
    }

    #endregion

    #region 차량진화
    public void EvolveCar()
    {
        if (mIsEnableKey == false || mSelectCarNo == 0)
        {
            return;
        }

        // The panels that are open differ by state, so each state tears down its own before the
        // switch to evolve.
        if (mGarageState == GarageState.STATE_GARAGE_MAIN)
        {
            NGUITools.SetActive(panelGarage.gameObject, false);
            garageScrollList.RemoveScrollList();
        }
        else if (mGarageState == GarageState.STATE_GARAGE_RACE)
        {
            CloseGarageMenuInRace();
            garageScrollList.RemoveScrollList();
            panelNoMatchCar.SetActive(false);
            NGUITools.SetActive(panelRaceCar.gameObject, false);
        }

        mGarageState = GarageState.STATE_GARAGE_EVOLVE;

        mCost = 0;
        // An mSelectEvolveBusterItem of -1 means no booster item is selected.
        mSelectEvolveBusterItem = -1;

        UILabel evolveText = ((UILabel)panelEvolve.gameObject.transform.Find("UI-Default/UI-EvolveItem/Label-Evolve").GetComponent<UILabel>());
        UILabel curGoldText = ((UILabel)panelEvolve.gameObject.transform.Find("UI-Default/UI-Gold/Label-Gold").GetComponent<UILabel>());

        // The evolve-item and coin labels are filled before SetEvolveCar and SetBusterItem run,
        // and the panel is shown last.
        evolveText.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerEvolve());
        curGoldText.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());

        SetEvolveCar();
        SetBusterItem();

        panelEvolve.gameObject.SetActive(true);
    }
    #endregion
}
