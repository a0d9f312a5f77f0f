/*
 * Runs the garage screen's evolve, gasoline-charge and tuning panels for the car in mSelectCarNo.
 * SetEvolveCar fills the evolve panel from garageDataManager and playerMgrInstance. The booster
 * slot handlers keep one slot index (or -1) in mSelectEvolveBusterItem, which SelectBusterItem and
 * SetBusterItem redraw and StartEvolveCar sends with the evolve request. ChargeGasoline works out
 * the gas shortfall and its coin cost into mMaxGas, mCurGas and mCost, and StartChargeGasoline
 * sends the request. ShowChargeGasolineResult then animates the bar through a chain of Invoke
 * calls to RunGasolineTimer until the tank is full. Many handlers clear mIsEnableKey to block
 * input, and the bar animation's finishing step sets it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour 
{
#region EVOLVE
	private void SetEvolveCar()
	{
		GameObject objCarTarget = panelEvolve.gameObject.transform.Find("UI-EvolveMain/CarItem").gameObject;
		GameObject objCardTraget = panelEvolve.gameObject.transform.Find("UI-EvolveMain/CardItem").gameObject;
		UILabel labelNCost = panelEvolve.gameObject.transform.Find("UI-EvolveMain/Label-Cost").GetComponent<UILabel>();
		UILabel labelLevel = objCarTarget.transform.Find("UI-CarInfo/Label-Level").GetComponent<UILabel>();
		UILabel labelItemCount = panelEvolve.gameObject.transform.Find("UI-EvolveMain/EvolveItem/Label-Count").GetComponent<UILabel>();
		UITexture CarIconTexture = objCarTarget.transform.Find("Texture_Icon").GetComponent<UITexture>();
		UISprite spriteUniqueCarIcon = objCarTarget.transform.Find("UI-CarInfo/UniqueCarIcon").GetComponent<UISprite>();
        UISprite spriteGrade = objCarTarget.transform.Find("UI-CarInfo/Grade").GetComponent<UISprite>();
		
		// count is how many evolve items the car needs. The owned amount is clamped only for
		// display, so 7 owned against 5 needed reads "5/5".
		int count = garageDataManager.GetEvolveItemCount(mSelectCarNo);
		int playerEvolveCount = playerMgrInstance.GetPlayerEvolve();
		
		if(playerEvolveCount > count)
		{
			playerEvolveCount = count;
		}
		int rank = GarageDataManager.GetCarGrade(mSelectCarNo);
		
		labelItemCount.text = string.Format("{0}/{1}", playerEvolveCount, count);
		// The count turns red once the car is already at Def.MAX_CAR_GRADE and stays white
		// otherwise.
		if(rank == Def.MAX_CAR_GRADE)
		{
			labelItemCount.color = new Color(1.0f,0.0f,0.0f);
		}
		else
		{
			labelItemCount.color = new Color(1.0f ,1.0f ,1.0f);
		}
		
		// mCost is kept in a field because StartEvolveCar compares it with the player's coins and
		// sends it in the request. CloseEvolve sets it back to 0.
		mCost = garageDataManager.GetEvolveCost(mSelectCarNo);
		labelNCost.text = string.Format("{0:n0}", mCost);
		
		string iconName = string.Format("{0}",mSelectCarNo);
		StartCoroutine(LoadCarIcon(CarIconTexture,iconName));

        tellalix.protocol.player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
        int level = playerCarInfo.GetPropTable((Int16)ePlayerCarInfo.PLAYER_CAR_INFO_LEVEL);
        int grade = GarageDataManager.GetCarGrade(mSelectCarNo);
        int overLimitCount = garageDataManager.GetCarOverLimitCount(mSelectCarNo);
        int maxOverLimitCoount = garageDataManager.GetCarMaxOverLimitCount(mSelectCarNo);
        int enableOverLimit = garageDataManager.GetCarEnableOverLimit(mSelectCarNo);

        // Both card numbers replace the last decimal digit of the car number, so car 345 gives a
        // KIA card of 342 and a Choroq card of 341. Their owned counts decide how the first open
        // over-limit slot is drawn.
        int KIACardNo = (mSelectCarNo / 10) * 10 + 2; 
        int ChoroqCardNo = (mSelectCarNo / 10) * 10 + 1;
        int KIACardCount = garageDataManager.GetCarCardCount((Int16)KIACardNo);
        int ChoroqCardCount = garageDataManager.GetCarCardCount((Int16)ChoroqCardNo);

        // The effect object's level label gets the same text as the car panel's level label.
        UILabel labelCarLvl = uiEffectObj[1].transform.Find("Label-Lvl").GetComponent<UILabel>();
        labelLevel.text = labelCarLvl.text = string.Format("{0}", level);

        // A car number ending in 2 gets the other wing sprite. The same test picks the card
        // preference in the over-limit loop below.
        if ((mSelectCarNo % 10) == 2)
        {
            spriteUniqueCarIcon.spriteName = "grge_sell_count_wing_sp";          
        }
        else
        {
            spriteUniqueCarIcon.spriteName = "grge_sell_count_wing_nm";
        } 
        
        // The car shows the sprite for grade-1, while the card item below uses grade, so the card
        // shows the sprite one step above the car's own.
        spriteGrade.spriteName = string.Format("popup_c{0}", grade-1);
                
		// Over Limit
        bool isButtonCheck = false;
        // Three over-limit slots. Slot n (counted from 1) shows only when the car's maximum is at
        // least n, and it is filled blue when n is at most the used count. The first remaining
        // slot, when enableOverLimit is positive, gets a preview colour from the cards owned. For
        // example, with maximum 3, used 1 and enable 1: slot 1 is blue, slot 2 is previewed, and
        // slot 3 shows an empty border.
        for (int cnt = 0; cnt < 3; cnt++)
        {
            string strPath = string.Format("UI-CarInfo/UI-OverLimit/OverLimit{0}",cnt+1);
            GameObject overLimit = objCarTarget.transform.Find(strPath).gameObject;
            // Each slot is reactivated on every pass, so a slot hidden for one car comes back when
            // another car is selected.
            overLimit.SetActive(true);
            UISprite spriteBorder = overLimit.gameObject.transform.Find("Background").GetComponent<UISprite>();
            UISprite spriteButton = overLimit.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();

            if (maxOverLimitCoount >= (cnt + 1))
            {
                NGUITools.SetActive(spriteBorder.gameObject, true);
                // The checkmark is cleared first because the same slot objects are reused for
                // every selected car.
                spriteButton.spriteName = string.Empty;

                if (overLimitCount >= (cnt + 1))
                {
                    spriteButton.spriteName = "grge_sell_count_blue";
                    // NGUI's Play(false) runs the alpha tween in reverse on the filled mark.
                    spriteButton.gameObject.GetComponent<TweenAlpha>().Play(false);
                }
                else if (enableOverLimit > 0 && !isButtonCheck)
                {

                    // A car ending in 2 prefers the Choroq card (blue) and falls back to the KIA
                    // card (orange). Other cars prefer KIA, then Choroq. If neither card is owned,
                    // the slot stays blank, but isButtonCheck is still set, so no later slot gets
                    // the preview.
                    if ((mSelectCarNo % 10) == 2)
                    {
                        if (ChoroqCardCount > 0)
                        {
                            spriteButton.spriteName = "grge_sell_count_blue";
                        }
                        else if (KIACardCount > 0)
                        {                            
                            spriteButton.spriteName = "grge_sell_count_orange";
                        }
                    }
                    else
                    {
                        if (KIACardCount > 0)
                        {
                            spriteButton.spriteName = "grge_sell_count_orange";
                        }
                        else if (ChoroqCardCount > 0)
                        {
                            spriteButton.spriteName = "grge_sell_count_blue";
                        }
                    }

                    isButtonCheck = true;
                }
            }
            else
            {
                // Slots above the car's maximum over-limit count are hidden as a whole.
                NGUITools.SetActive(overLimit, false);
            }
        }


        

        UISprite SpriteCardGrade = objCardTraget.transform.Find("Grade").GetComponent<UISprite>();
        UISprite SpriteCardType1 = objCardTraget.transform.Find("Icon1").GetComponent<UISprite>();
        UISprite SpriteCardType2 = objCardTraget.transform.Find("Icon2").GetComponent<UISprite>();

        SpriteCardGrade.spriteName = string.Format("popup_c{0}", grade);

        game_car_info carInfo = garageDataManager.GetGameCarInfo(mSelectCarNo);
        List<int> evolveCarType = GarageDataManager.GetEvolveCarType(carInfo);
        List<int> carTypeList = GarageDataManager.GetCarTypeList(carInfo);
        // Type icons fill from the right. One type goes in Icon2 and leaves Icon1 blank. With more
        // than two types, only the first two are shown.
        if (evolveCarType.Count <= 0)
        {
            SpriteCardType1.spriteName = string.Empty;
            SpriteCardType2.spriteName = string.Empty;
        }
        else if (evolveCarType.Count == 1)
        {
            SpriteCardType1.spriteName = string.Empty;
            SpriteCardType2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(evolveCarType[0]);
        }
        else
        {
            SpriteCardType1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(evolveCarType[0]);
            SpriteCardType2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(evolveCarType[1]);
        }

        // With several car types, the first entry picks the dry pair (ONROAD/OFFROAD) or the rain
        // pair for the first two lines. With one type, that type is listed, the Choroq/KIA line
        // moves up, and the third line is cleared. Indexing [0] needs carTypeList to hold at least
        // one entry.
        if (carTypeList.Count > 1)
        {
            if (carTypeList[0] == (int)eCarType.ONROAD || carTypeList[0] == (int)eCarType.OFFROAD)
            {
                labelEvolveType[0].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("ONROAD"));
                labelEvolveType[1].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("OFFROAD"));
                labelEvolveType[2].text = Localization.Localize("LABEL_GET_EVOLVE_CHOROQ_KIA");
            }
            else
            {
                labelEvolveType[0].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("ONROAD_RAIN"));
                labelEvolveType[1].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("OFFROAD_RAIN"));
                labelEvolveType[2].text = Localization.Localize("LABEL_GET_EVOLVE_CHOROQ_KIA");
            }
        }
        else
        {
            if (carTypeList[0] == (int)eCarType.ONROAD)
            {
                labelEvolveType[0].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("ONROAD"));
                labelEvolveType[1].text = Localization.Localize("LABEL_GET_EVOLVE_CHOROQ_KIA");
                labelEvolveType[2].text = string.Empty;
            }
            else if (carTypeList[0] == (int)eCarType.OFFROAD)
            {
                labelEvolveType[0].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("OFFROAD"));
                labelEvolveType[1].text = Localization.Localize("LABEL_GET_EVOLVE_CHOROQ_KIA");
                labelEvolveType[2].text = string.Empty;
            }
            else if (carTypeList[0] == (int)eCarType.ONROAD_RAIN)
            {
                labelEvolveType[0].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("ONROAD_RAIN"));
                labelEvolveType[1].text = Localization.Localize("LABEL_GET_EVOLVE_CHOROQ_KIA");
                labelEvolveType[2].text = string.Empty;
            }
            else
            {
                labelEvolveType[0].text = string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("OFFROAD_RAIN"));
                labelEvolveType[1].text = Localization.Localize("LABEL_GET_EVOLVE_CHOROQ_KIA");
                labelEvolveType[2].text = string.Empty;
            }
        }
                
	}

    /// <summary>
    /// Mirrors the current booster selection on the evolve panel. Index -1 clears the icon and
    /// text, and indexes 0 to 3 each map to one localization key and one sprite name.
    /// </summary>
    private void SetBusterItem()
    {
        UISprite buterItemSprite = panelEvolve.gameObject.transform.Find("UI-EvolveMain/BusterItem/Icon").GetComponent<UISprite>();
        UILabel buterItemLabel = panelEvolve.gameObject.transform.Find("UI-EvolveMain/BusterItem/Label-Desc").GetComponent<UILabel>();

        if (mSelectEvolveBusterItem == -1)
        {
            buterItemSprite.spriteName = string.Empty;
            buterItemLabel.text = string.Empty;
        }
        else
        {
            string LevelText = string.Empty;
            string ItemName = string.Empty;

            switch (mSelectEvolveBusterItem)
            {
                case 0:
                    LevelText = "TITLE_KIA";
                    ItemName = "booster_kia";
                    break;
                case 1:
                    LevelText = "TITLE_CHOROQ";
                    ItemName = "booster_choroQ";
                    break;
                case 2:
                    LevelText = "LABEL_UNIQUE";
                    ItemName = "booster_unique";
                    break;
                case 3:
                    LevelText = "LABEL_SPECIAL";
                    ItemName = "booster_type";
                    break;
            }

            buterItemSprite.spriteName = ItemName;
            buterItemLabel.text = string.Format(Localization.Localize("LABEL_PERCENT_UP_EVOLVE_ITEM"), Localization.Localize(LevelText));
        }
    }


    /// <summary>
    /// Clears mIsEnableKey before opening the tip so repeated taps do nothing. This method does not
    /// set it back.
    /// </summary>
    public void ShowEvolveItemTip()
    {
        if (mIsEnableKey == false)
            return;

        mIsEnableKey = false;
        popupUIManager.OpenSinglePopup(Localization.Localize("LABEL_EVOLVE_ITEM"),
            Localization.Localize("LABEL_GET_EVOLVE_ITEM_TIP"),
            Localization.Localize("OK"), 0x01);
    }

    public void OpenEvolveBusterPopup()
    {
        // The grade is stored before SelectBusterItem, which reads tagetCarGrade to enable the KIA
        // and Choroq slots.
        tagetCarGrade = GarageDataManager.GetCarGrade(mSelectCarNo);
        SelectBusterItem();
        panelEvolveBusterPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Redraws the booster popup from mSelectEvolveBusterItem. KIA and Choroq slots are disabled at
    /// grade 2 or below, and the special slot (index 3) is disabled for cars with no brand or the
    /// unique brand. The unique slot at index 2 is not enabled or disabled here.
    /// </summary>
    private void SelectBusterItem()
    {
        UIButton KiaButton = objBusterSlot[0].GetComponent<UIButton>();
        UIButton ChoroqButton = objBusterSlot[1].GetComponent<UIButton>();
        UIButton SpecialButton = objBusterSlot[3].GetComponent<UIButton>();

        if (tagetCarGrade <= 2)
        {
            KiaButton.isEnabled = ChoroqButton.isEnabled = false;
        }
        else            
        {
            KiaButton.isEnabled = ChoroqButton.isEnabled = true;
        }

        int carBrand = GarageDataManager.GetCarBrand(mSelectCarNo);
        if (carBrand == (int)eCarBrand.CAR_BRAND_NONE || carBrand == (int)eCarBrand.CAR_BRAND_UNIQUE)
        {
            SpecialButton.isEnabled = false;
        }
        else
        {
            SpecialButton.isEnabled = true;
        }
        

        UILabel LabelBusterTitle = panelEvolveBusterPopup.gameObject.transform.Find("UI-Evolve/BusterTypeBG/Label-BusterType").GetComponent<UILabel>();
        if (mSelectEvolveBusterItem == -1)
        {
            LabelBusterTitle.text = string.Empty;
        }
        else
        {
            string LevelText = string.Empty;

            switch (mSelectEvolveBusterItem)
            {
                case 0:
                    LevelText = "TITLE_KIA";
                    break;
                case 1:
                    LevelText = "TITLE_CHOROQ";
                    break;
                case 2:
                    LevelText = "LABEL_UNIQUE";
                    break;
                case 3:
                    LevelText = "LABEL_SPECIAL";
                    break;
            }
            LabelBusterTitle.text = string.Format(Localization.Localize("LABEL_PERCENT_UP_EVOLVE_ITEM"), Localization.Localize(LevelText));
        }

        // The selected slot shows one fewer than owned, to preview using it, so 3 owned reads
        // "X2". If the selected slot has none, the selection drops back to -1 and the slot reads
        // "X0". SetBusterItem runs last so it sees that reset.
        for (int cnt = 0; cnt < objBusterSlot.Length; cnt++)
        {
            UISprite sprite = objBusterSlot[cnt].transform.Find("Select").GetComponent<UISprite>();
            UILabel labelCount = objBusterSlot[cnt].transform.Find("Label-Count").GetComponent<UILabel>();
            if (mSelectEvolveBusterItem == cnt)
            {
                sprite.spriteName = "lque_select";

                if (garageDataManager.GetEvolveBusterItemCount(cnt) > 0)
                {
                    labelCount.text = string.Format("X{0}", garageDataManager.GetEvolveBusterItemCount(cnt) - 1);
                }
                else
                {
                    labelCount.text = string.Format("X{0}", garageDataManager.GetEvolveBusterItemCount(cnt));
                    mSelectEvolveBusterItem = -1;
                }
            }
            else
            {
                sprite.spriteName = string.Empty;
                labelCount.text = string.Format("X{0}", garageDataManager.GetEvolveBusterItemCount(cnt));
            }
        }

        SetBusterItem();
    }

    /// <summary>
    /// Tapping the slot that is already selected clears the selection, and tapping any other slot
    /// selects it. The Choroq, unique and special handlers below follow the same pattern with
    /// indexes 1, 2 and 3.
    /// </summary>
    public void SelectBusterKia()
    {
        if (mSelectEvolveBusterItem == 0)
            mSelectEvolveBusterItem = -1;
        else
            mSelectEvolveBusterItem = 0;

        SelectBusterItem();
    }

    public void SelectBusterChoroq()
    {
        if (mSelectEvolveBusterItem == 1)
            mSelectEvolveBusterItem = -1;
        else
            mSelectEvolveBusterItem = 1;

        SelectBusterItem();
    }

    public void SelectBusterUnique()
    {
        if (mSelectEvolveBusterItem == 2)
            mSelectEvolveBusterItem = -1;
        else
            mSelectEvolveBusterItem = 2;

        SelectBusterItem();
    }

    public void SelectBusterSpecial()
    {
        if (mSelectEvolveBusterItem == 3)
            mSelectEvolveBusterItem = -1;
        else
            mSelectEvolveBusterItem = 3;

        SelectBusterItem();
    }

    /// <summary>
    /// Closing the popup keeps mSelectEvolveBusterItem, so the choice carries into StartEvolveCar.
    /// </summary>
    public void CloseEvolveBusterPopup()
    {    
        panelEvolveBusterPopup.gameObject.SetActive(false);
    }

	/// <summary>
	/// Checks run in this order: title car, lineup car, evolve allowed, enough evolve items, enough
	/// coins. Each failure opens a popup and returns with mIsEnableKey still cleared. When every
	/// check passes, the request goes out with OnEvolveResult as its callback.
	/// </summary>
	public void StartEvolveCar()
	{
        if (mIsEnableKey == false)
            return;
		mIsEnableKey = false;
		
		int count = garageDataManager.GetEvolveItemCount(mSelectCarNo);
		int playerEvolveCount = playerMgrInstance.GetPlayerEvolve();
		
		// 타이틀 카
		if(mSelectCarNo == DataManager.instance.titleCarNo)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("LABEL_BUTTON_EVOLVE"), 
										   Localization.Localize("POPUP_EVOLVE_TITLE_CAR_DESC"),
										   Localization.Localize("OK") , 0x01);
			return;
		}

        if (LineupManager.instance.IsLineupCars(mSelectCarNo) == true)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("LABEL_BUTTON_EVOLVE"), 
                                           Localization.Localize("EVOLVE_ERROR_IS_LINEUP_CAR"),
                                           Localization.Localize("OK"), 0x01);
            return;
        }

        if (garageDataManager.IsEnableEvolveCar(mSelectCarNo) == false)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("LABEL_BUTTON_EVOLVE"),
                Localization.Localize("POPUP_EVOLVE_DISABLE_DESC"),
                Localization.Localize("OK"), 0x01);
            return;
        }

        if (playerEvolveCount < count)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_EVOLVE_TITLE"), 
                                           Localization.Localize("ERROR_INSUFFICENT_EVOLVE_ITEM"),
                                           Localization.Localize("OK"), 0x01);
            return;
		}		
		
		if(mCost > playerMgrInstance.GetPlayerCoin())
		{
			popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), 
										   Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), 
										   Localization.Localize("OK"), Localization.Localize("CSUI_TITLE_CREW_SYSTEM"), 0x03);
			return;
		}

        // GetBoosterItem turns the slot index, which may be -1 for none, into the booster type the
        // request expects.
        int busterType = garageDataManager.GetBoosterItem(mSelectEvolveBusterItem);
        garageDataManager.RequestEvolveCar(mSelectCarNo, mCost, count, busterType, OnEvolveResult);
	}

    public void OnEvolveResult(int cardNo)
    {
        // The effect flag and the resulting card number are stored first, so they are already in
        // place when SetEffectItem runs.
        mIsEvolveEffect = true;
        targetEffectCardNo = (Int16)cardNo;

        SetEffectItem(false);
    }

	/// <summary>
	/// Ignored while input is locked. Resetting mCost keeps the evolve price from showing up in the
	/// coin display or in later panels.
	/// </summary>
	public void CloseEvolve()
	{
        if (mIsEnableKey == false)
            return;

		mCost = 0;
		ShowPlayerCoin();
		panelEvolve.gameObject.SetActive(false);
		InitMainView();
	}
#endregion		
		
#region GASOLINE
    /// <summary>
    /// A car number of 0 means no car is selected. The gas help tip is shown once, and RankData
    /// records that it was shown. The tank's maximum and current values go into fields that the bar
    /// animation uses later.
    /// </summary>
    public void ChargeGasoline()
    {
		if (mSelectCarNo == 0)
			return;

		if (mIsEnableKey == false)
			return;

        labelGasSkip.gameObject.SetActive(false);

		if (RankData.instance.IsToolTipShow(RankData.ToolTipShow.TIP.CHARGE_GAS) == false)
		{
		 	GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.Show(UIHelp.HELP_TITLE.GASOLINE_CHARGE);
			RankData.instance.SetToolTipShow(RankData.ToolTipShow.TIP.CHARGE_GAS);
		}
		
        player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
        mMaxGas = playerCarInfo.GetPropTable((Int16)ePlayerCarInfo.PLAYER_CAR_INFO_MAX_GASOLINE);
        mCurGas = playerCarInfo.GetPropTable((Int16)ePlayerCarInfo.PLAYER_CAR_INFO_CUR_GASOLINE);
		
		if(mMaxGas == mCurGas)
		{
			btnStartCharge.isEnabled = false;
		}
		else
		{
			btnStartCharge.isEnabled = true;
		}


        mCost = 0;
        NGUITools.SetActive(panelGasoline.gameObject, true);
        int playerGasolineTank = playerMgrInstance.GetPlayerGasolineTank();
        int gasLack = mMaxGas - mCurGas;

        // Float division gives the fill fraction, so 30 of 120 gives 0.25.
        sliderGasolineBar.value = (float)mCurGas / (float)mMaxGas;
        labelCurGasolineValue.text = string.Format("{0}/{1}", mCurGas, mMaxGas);

		// Every gauge digit is reset to "0", then the tank amount is written least significant
		// digit first, so 407 gives [0]=7, [1]=0, [2]=4. spriteTangGage needs at least as many
		// entries as the amount has digits.
		string strGas = playerGasolineTank.ToString();
		for(int cnt = 0; cnt <spriteTangGage.Length; cnt++)
		{
			UILabel label = spriteTangGage[cnt].gameObject.transform.Find("Label").GetComponent<UILabel>();
			label.text = "0";
		}

		for(int cnt = 0; cnt < strGas.Length; cnt++)
		{
			NGUITools.SetActive(spriteTangGage[cnt].gameObject, true);
			
			UILabel label = spriteTangGage[cnt].gameObject.transform.Find("Label").GetComponent<UILabel>();
			label.text= string.Format("{0}",strGas.Substring(strGas.Length - (cnt + 1), 1));
		}
		
		if(gasLack == 0)
		{
			labelSpendValue.text = string.Format("{0:n0}", gasLack);
		}
		else
		{
			labelSpendValue.text = string.Format("{0:n0}", gasLack);
		}

        // When the tank holds less than the shortfall, coins pay for the rest. The manager's
        // remuneration value, read as parts per 10000, reduces that cost. A shortfall of 100 with
        // 40 in the tank costs 60, and a remuneration of 2500 takes off 15, giving 45 (the cast
        // truncates). When the tank covers the shortfall, mCost stays at the 0 set above.
        if (playerGasolineTank < gasLack)
        {
            toggleGasolineTankStatus.value = false;
            labelGasolineTankStatus.text = Localization.Localize("GASOLINE_POPUP_DESC2");
            mCost = gasLack - playerGasolineTank;
            if (mManagerStateInfo != null)
                mCost = (int)(mCost - mCost * ((mManagerStateInfo.GetPropTable((Int16)eGameManagerInpo.MANAGER_GAS_COIN_REMUNERATION)) / 10000.0f )); 
        }
        else
        {
            toggleGasolineTankStatus.value = true;
            labelGasolineTankStatus.text = Localization.Localize("GASOLINE_POPUP_DESC1");
        }
		
		if(mCost == 0)
		{
			labelSpendCoin.text = string.Format("{0:n0}", mCost);
		}
		else
		{
			labelSpendCoin.text = string.Format("{0:n0}", mCost);
		}
    }

    /// <summary>
    /// A full tank restores input and returns at once. Too few coins disables the button and leaves
    /// input locked behind the popup. Otherwise the whole tank amount is sent with the cost, and
    /// input stays locked until the bar animation finishes.
    /// </summary>
    public void StartChargeGasoline()
    {
        if (mIsEnableKey == false)
            return;
        mIsEnableKey = false;
        
		if(mCurGas == mMaxGas)
		{
			mIsEnableKey = true;
			return;
		}		

		if(mCost > playerMgrInstance.GetPlayerCoin())
		{
			btnStartCharge.isEnabled = false;
			popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), 
										   Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), 
										   Localization.Localize("OK"), Localization.Localize("CSUI_TITLE_CREW_SYSTEM"), 0x03);
			return;
		}

        garageDataManager.RequestChargeGasoline(mSelectCarNo, mCost, playerMgrInstance.GetPlayerGasolineTank());
		btnStartCharge.isEnabled = false;
    }

    /// <summary>
    /// Clears the cost, redraws the tank digits from the updated tank amount, and starts the fill
    /// animation. The first RunGasolineTimer tick comes after 0.166 s, and the loop sound repeats
    /// every 1.426 s until RunGasolineTimer cancels it.
    /// </summary>
    private void ShowChargeGasolineResult()
    {
        mCost = 0;
        ShowPlayerCoin();
		
		labelSpendCoin.text = string.Format("{0:n0}", mCost);
       
        string strGas = playerMgrInstance.GetPlayerGasolineTank().ToString();
		for(int cnt = 0; cnt <spriteTangGage.Length; cnt++)
		{
			UILabel label = spriteTangGage[cnt].gameObject.transform.Find("Label").GetComponent<UILabel>();
			label.text = "0";
		}

		for(int cnt = 0; cnt < strGas.Length; cnt++)
		{
			NGUITools.SetActive(spriteTangGage[cnt].gameObject, true);
			
			UILabel label = spriteTangGage[cnt].gameObject.transform.Find("Label").GetComponent<UILabel>();
			label.text= string.Format("{0}",strGas.Substring(strGas.Length - (cnt + 1), 1));
		}

        ResetList();

        // Input stays locked for the whole animation. RunGasolineTimer's finishing branch unlocks
        // it.
        mIsEnableKey = false;
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.GAS_CHARGE_START);
        labelGasSkip.gameObject.SetActive(true);
        Invoke("RunGasolineTimer", 0.166f);
        InvokeRepeating("PlayGasChargeSound", 0.166f, 1.426f);
    }
    private void PlayGasChargeSound()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.GAS_CHARGE_LOOP);
    }
    /// <summary>
    /// Jumping mCurGas to the maximum makes the next RunGasolineTimer tick take the finishing
    /// branch.
    /// </summary>
    public void ChargeGasEffectSkip()
    {
        mCurGas = mMaxGas;
        labelGasSkip.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each tick redraws the bar, adds 5 and schedules itself again after 0.01 s, so filling from
    /// 30 to 120 takes 18 steps before the finishing tick. mCurGas can overshoot (118 becomes 123),
    /// which is why the finishing branch sets it back to mMaxGas.
    /// </summary>
    private void RunGasolineTimer()
    {
        labelCurGasolineValue.text = string.Format("{0}/{1}", mCurGas, mMaxGas);
        sliderGasolineBar.value = (float)mCurGas / (float)mMaxGas;
        if (mCurGas < mMaxGas)
        {
            mCurGas += 5;
            Invoke("RunGasolineTimer", 0.01f);
        }
        else
        {
            CancelInvoke("RunGasolineTimer");
            WrtSoundEffect.UISoundEffectPlayer.StopClip(WrtSoundEffect.EffectName.GAS_CHARGE_LOOP);
            CancelInvoke("PlayGasChargeSound");
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.GAS_CHARGE_END);
            // Input must be unlocked before CloseChargeGasoline, which returns without doing
            // anything while mIsEnableKey is false.
            mIsEnableKey = true;
            mCurGas = mMaxGas;
            labelCurGasolineValue.text = string.Format("{0}/{1}", mCurGas, mMaxGas);
            CloseChargeGasoline();

            // In the race garage state, the garage menu reopens unless the panel was force-opened.
            // The force flag is cleared either way.
            if (mGarageState == GarageState.STATE_GARAGE_RACE && isForceOpenGas == false)
            {
                OpenGarageMenuInRace();
            }
            isForceOpenGas = false;
        }
    }

    /// <summary>
    /// Closing is ignored while input is locked. It drops the cost, hides the panel and skip label,
    /// and redraws the selected car's info.
    /// </summary>
    public void CloseChargeGasoline()
    {
        if (mIsEnableKey == false)
            return;

        mCost = 0;
        NGUITools.SetActive(panelGasoline.gameObject, false);
        labelGasSkip.gameObject.SetActive(false);
        ShowCarInfo(mSelectCarNo);
    }
#endregion
	
#region TUNING
	/// <summary>
	/// Needs a selected car and unlocked input. It hides the no-match panel before asking for
	/// tuning data.
	/// </summary>
	public void TuningCar()
	{
		if(mSelectCarNo == 0)
			return;

        if (mIsEnableKey == false)
            return;

        panelNoMatchCar.SetActive(false);

		RequestTuningCarInfo();
	}
#endregion
}
