/*
 * Runs the garage's card build and evolve reveal sequence and keeps the tuning-card selection and
 * its experience preview up to date. A build goes StartBuild, then ShowBuildCarResult; the white
 * flash runs StartWhiteEffect, ReverseWhiteEffect, EndWhiteEffect in that order, since each hides
 * the overlay the previous one showed. The shine animation ends through the handler event or
 * SkipAnimation, and either way WaitDisable fills the detail panel. The flags mIsEvolveEffect and
 * mIsBuildEffect pick the branch at each step, targetEffectCardNo names the card on show, and
 * mIsEnableKey blocks input while steps are running. AddCard and RemoveCard keep
 * mSelectCardCountDic, mCost and mTuningExp in step, and UpdateTuningGage renders those totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// using PG;
using WrtSoundEffect;

public partial class GarageUIManager : MonoBehaviour
{
    #region Show Effect
    /// <summary>
    /// With false it fills the compact panel uiEffectObj[1] (grade, level, over-limit slots). With
    /// true it fills the detail panel uiEffectObj[3] with stats, run modes and buttons, then starts
    /// the particles.
    /// </summary>
    private void ShowEffectCarInfo(bool isShowDetail)
	{
		// This can be null for a card the player does not hold. The compact branch then only shows
		// its panel and leaves the old contents, while the detail branch falls back to the full
		// max level.
		tellalix.protocol.player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(targetEffectCardNo);

		if( !isShowDetail )
        {
            NGUITools.SetActive(uiEffectObj[1], true);
            if (playerCarInfo != null )
            {
                int carGrade = GarageDataManager.GetCarGrade(targetEffectCardNo);
                UISprite carGradeUISprite = uiEffectObj[1].transform.Find("Grade").GetComponent<UISprite>();
                // The sprite index is one below the grade, so grade 3 gives "popup_c2".
                carGradeUISprite.spriteName = string.Format("popup_c{0}", carGrade - 1);

				int playerCarLevel = playerCarInfo.GetPropTable( (short)tellalix.protocol.player_car_prop.PCP_CAR_LEVEL );

                // The last decimal digit of the card number picks the wing sprite: 1052 ends in 2
                // and gets the "_sp" sprite, while 1051 gets "_nm".
                if (targetEffectCardNo % 10 == 2)
                {
                    uniqueIconEffect[0].spriteName = "grge_sell_count_wing_sp";
                    uniqueIconEffect[1].spriteName = "grge_sell_count_wing_sp";
                }
                else
                {
                    uniqueIconEffect[0].spriteName = "grge_sell_count_wing_nm";
                    uniqueIconEffect[1].spriteName = "grge_sell_count_wing_nm";
                }

                UILabel labelLvl = uiEffectObj[1].transform.Find("Label-Lvl").GetComponent<UILabel>();
                labelLvl.text = string.Format("{0}", playerCarLevel);

                int CarMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(targetEffectCardNo);
                int CarOverLimitCount = garageDataManager.GetCarOverLimitCount(targetEffectCardNo);

                // Slot i+1 is shown only when the max count is at least i+1, and is checked only
                // when the current count is too. For example, max 2 and current 1 shows slots 1
                // and 2, checks only slot 1, and hides slot 3.
                for (int i = 0; i < 3; i++)
                {
                    string StrPath = string.Format("UI-OverLimit/OverLimit{0}", i + 1);
                    GameObject objOverLimit = uiEffectObj[1].transform.Find(StrPath).gameObject;
                    UISprite OverLimitCheck = objOverLimit.transform.Find("Checkmark").GetComponent<UISprite>();
                    if (CarMaxOverLimitCount >= i + 1)
                    {
                        NGUITools.SetActive(objOverLimit, true);
                        if (CarOverLimitCount >= i + 1)
                            NGUITools.SetActive(OverLimitCheck.gameObject, true);
                        else
                            NGUITools.SetActive(OverLimitCheck.gameObject, false);
                    }
                    else
                        NGUITools.SetActive(objOverLimit, false);
                }
            }
        }
        else
        {
            int playerCarLevel = 0;
            int playerCarMaxLevel = 0;
            string roadTypeString = string.Empty;

            UILabel labelCardName = uiEffectObj[3].transform.Find("Label-CardName").GetComponent<UILabel>();
			labelCardName.text = Localization.Localize( GarageDataManager.GetCarName( targetEffectCardNo ) );			

            tellalix.protocol.game_car_info carInfo = garageDataManager.GetGameCarInfo( targetEffectCardNo );

            // The stat table is keyed by Int16 level. The indexer below throws
            // KeyNotFoundException if the player's level has no entry.
            Dictionary<Int16, tellalix.protocol.game_car_level_stat_info> levelStat = carInfo.GetLevelStatTableInfo().GetLevelStatTable();
            int maxCarLevel = garageDataManager.GetFullMaxLevel(targetEffectCardNo);
            if(playerCarInfo != null)
            {
            	playerCarLevel = playerCarInfo.GetPropTable( (short)tellalix.protocol.player_car_prop.PCP_CAR_LEVEL );
                playerCarMaxLevel = playerCarInfo.GetPropTable( (short)tellalix.protocol.player_car_prop.PCP_CAR_LEVEL_MAX );
            }
            else
            {
                // For a card the player does not hold, stats show at the full max level and the
                // level slider comes out at 1.
                playerCarLevel = maxCarLevel;
                playerCarMaxLevel = maxCarLevel;
            }

            tellalix.protocol.game_car_level_stat_info levelInfo = levelStat[(Int16)playerCarLevel];
            
            NGUITools.SetActive(uiEffectObj[3], true);

            UIButton btnBuild = uiEffectObj[3].transform.Find("Button-Build").GetComponent<UIButton>();
            UIButton btnParts = uiEffectObj[3].transform.Find("Button-Parts").GetComponent<UIButton>();
			UIButton btnClose = uiEffectObj[3].transform.Find("Button-Close").GetComponent<UIButton>();

			// The parts button appears only in the evolve reveal and the close button only outside
			// it, so exactly one of them is visible.
			btnParts.gameObject.SetActive( mIsEvolveEffect );
			btnClose.gameObject.SetActive( !mIsEvolveEffect );

            if (mIsEvolveEffect)
            {
                int nextEvoCarNo;
                int nextEvoCarNoBackup;
                bool isBuilded = false;

                // Both candidates for the evolved card replace the last digit with 2 or 1, so card
                // 1050 checks 1052 and 1051. Holding either one hides the build button.
                nextEvoCarNo = (int)(targetEffectCardNo / 10 * 10) + 2;
                nextEvoCarNoBackup = (int)(targetEffectCardNo / 10 * 10) + 1;

				if ( garageDataManager.IsExistCar((short)nextEvoCarNo) || garageDataManager.IsExistCar((short)nextEvoCarNoBackup) )
                {
                    isBuilded = true;
                }

                btnBuild.gameObject.SetActive(!isBuilded);
            }
            else
            {
                btnBuild.gameObject.SetActive(false);
            }

            // Each slider takes a 0–1 fraction. Owned max level 30 out of a full 60 gives 0.5, and
            // a nitro stat of 50 gives 0.5. The speed stat is divided by 12 and then by the fixed
            // scale.
            sliderEffectCarInfo[0].value = (float)playerCarMaxLevel / (float)maxCarLevel;
            sliderEffectCarInfo[1].value = levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_SPEED_MAX) / 12.0f / 291.66666f;
            sliderEffectCarInfo[2].value = levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_TIME_NITRO_MAX) / 100.0f;

            labelEffectCarInfo[0].text = string.Format("{0:n0}", maxCarLevel);
			// The label converts the same per-12 speed with kpm_to_mph and prints it with no
			// decimals.
			labelEffectCarInfo[1].text = string.Format("{0:n0}", (levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_SPEED_MAX) * kpm_to_mph) / 12.0f);
			labelEffectCarInfo[2].text = string.Format("{0:n0}", levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_TIME_NITRO_MAX));

			// This averages the three accel props with integer division, which truncates. The
			// label and slider work from the average minus 100: props 130, 140 and 150 average to
			// 140, giving label 40 and slider 40/120 ≈ 0.33.
			int accelType = (levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_ACCEL_AT_LOW) + levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_ACCEL_AT_MID) + levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_ACCEL_AT_HIGH)) / 3;
			labelEffectCarInfo[3].text = string.Format("{0:n0}", accelType - 100);
            sliderEffectCarInfo[3].value = ( accelType - 100 ) / 120.0f;

			// Same scheme for stability, but the slider range is 150, so an average of 175 gives
			// label 75 and slider 0.5.
			int accelStable = (levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_ACCEL_ST_LOW) + levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_ACCEL_ST_MID) + levelInfo.GetPropTable((short)tellalix.protocol.game_car_prop.GPE_CAR_ACCEL_ST_HIGH)) / 3;
			labelEffectCarInfo[4].text = string.Format("{0:n0}", accelStable - 100);
			sliderEffectCarInfo[4].value = ( accelStable - 100 ) / 150.0f;

            // Run modes whose flag equals 1 are collected in a fixed order, 0 to 3, and that order
            // decides which icon each one lands in below.
            List<int> runList = new List<int>();
            if (carInfo.GetPropTable((Int16)tellalix.protocol.game_car_prop.GPE_CAR_RUNMODE_NORMAL) == 1)
                runList.Add(0);
            if (carInfo.GetPropTable((Int16)tellalix.protocol.game_car_prop.GPE_CAR_RUNMODE_RAIN) == 1)
                runList.Add(1);
            if (carInfo.GetPropTable((Int16)tellalix.protocol.game_car_prop.GPE_CAR_RUNMODE_OFFROAD) == 1)
                runList.Add(2);
            if (carInfo.GetPropTable((Int16)tellalix.protocol.game_car_prop.GPE_CAR_RUNMODE_OFFROAD_RAIN) == 1)
                runList.Add(3);

            // Both icons are reset to the -1 sprite first, so the second icon keeps it when the
            // car has only one mode.
            effectCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
            effectCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);

            // The first mode sets icon 0 and a single road type. Every later mode sets icon 1 and
            // a combined type, so with three or more flags the last one wins. For example, normal
            // plus offroad-rain gives {0,3} and "ON_OFF_ROAD_RAIN". With no flags the label
            // localizes an empty string.
            for (int i = 0; i < runList.Count; i++)
            {
                if (i == 0)
                {
                    effectCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(runList[i]);

                    switch (runList[i])
                    {
                        case 0:
                            roadTypeString = "ONROAD";
                            break;
                        case 1:
                            roadTypeString = "ONROAD_RAIN";
                            break;
                        case 2:
                            roadTypeString = "OFFROAD";
                            break;
                        case 3:
                            roadTypeString = "OFFROAD_RAIN";
                            break;
                    }
                }
                else
                {
                    effectCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(runList[i]);

                    if (runList[i] == 1 || runList[i] == 3)
                        roadTypeString = "ON_OFF_ROAD_RAIN";
                    else
                        roadTypeString = "ON_OFF_ROAD";
                }
            }

            UILabel labelCardType = uiEffectObj[3].transform.Find("Label-CardType").GetComponent<UILabel>();
            labelCardType.text = Localization.Localize(roadTypeString);

            UILabel labelCardAcceleType = uiEffectObj[3].transform.Find("Label-CardAcceleType").GetComponent<UILabel>();
            SetAccelType(labelCardAcceleType, levelInfo);

            NGUITools.SetActive(particleObj.gameObject, true);
            particleObj.Play();
        }
    }
    /// <summary>
    /// Lowering mIsEnableKey before the request keeps repeated taps from sending a second build
    /// request. StartShineEffect and WaitDisable raise it again later in the sequence.
    /// </summary>
    public void StartBuild()
    {
        if (!mIsEnableKey)
            return;
        mIsEnableKey = false;
        garageDataManager.RequestBuildCard( mSelectCardNo );
    }

    /// <summary>
    /// Setting build mode and leaving evolve mode here makes ReverseWhiteEffect, EndWhiteEffect and
    /// CloseEffectView take their build branches for the selected card.
    /// </summary>
    private void ShowBuildCarResult()
    {
        mIsBuildEffect = true;
        targetEffectCardNo = (short)mSelectCardNo;

        if( mIsEvolveEffect )
        {
            mIsEvolveEffect = false;
            panelEvolve.gameObject.SetActive( false );
        }

        SetEffectItem( true );
    }

    /// <summary>
    /// Both tweens are reset so a replay starts from the beginning. Only overlay 0 is shown and
    /// played here; overlay 1 is held at full alpha until ReverseWhiteEffect shows it.
    /// </summary>
    private void StartWhiteEffect()
    {
        mIsEnableKey = false;
        buildEffect[0].alpha = 0;
		buildEffect[1].alpha = 1;
        
        buildEffect[0].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        buildEffect[1].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

        NGUITools.SetActive(buildEffect[0].gameObject, true);
        buildEffect[0].gameObject.GetComponent<TweenAlpha>().Play(true);
            
        WrtSoundEffect.UISoundEffectPlayer.PlayClip( WrtSoundEffect.EffectName.CAR_BUY_LAYACC );
    }

    /// <summary>
    /// Hides the first overlay, fills the panel that sits behind the second overlay, then shows and
    /// plays that second overlay. All three paths end with those last two steps.
    /// </summary>
    public void ReverseWhiteEffect()
    {
        mIsEnableKey = false;
        NGUITools.SetActive(buildEffect[0].gameObject, false);

        if (mIsEvolveEffect)
        {
			NGUITools.SetActive(uiEffectObj[1], false);
	
            NGUITools.SetActive(uiEffectObj[0], true);

			{
				// The evolve path shows the card panel uiEffectObj[0]. Its icon loads
				// asynchronously, so the texture may appear a frame or more after the grade and
				// frame sprites.
				int carGrade = GarageDataManager.GetCarGrade( targetEffectCardNo );

				string strCardNo = string.Format( "{0}", targetEffectCardNo );
				StartCoroutine( LoadCarIcon( effectCarTexture
						, strCardNo
				) );

				UISprite carGradeUISprite = uiEffectObj[0].transform.Find("Grade").GetComponent<UISprite>();
				carGradeUISprite.spriteName = string.Format("popup_c{0}", carGrade - 1);

				UISprite cardType = uiEffectObj[0].transform.Find("CardType").GetComponent<UISprite>();
				// Same last-digit rule as the wing sprite: a 2 gives the "card_special" frame.
				if ( targetEffectCardNo % 10 == 2 )
					cardType.spriteName = "card_special";
				else
					cardType.spriteName = "card_normal";
			}
        }
        else
        {
            NGUITools.SetActive(uiEffectObj[0], false);
            // Outside an evolve, the compact panel is filled and the reveal icons are prepared for
            // EndWhiteEffect.
            ShowEffectCarInfo(false);
            // For a non-build reveal, icon 1 is hidden with its alpha and scale tweens reset, so
            // EndWhiteEffect can replay it from the start. A build shows icon 0 at once and keeps
            // icon 1 hidden.
            if (!mIsBuildEffect)
            {
                NGUITools.SetActive(uniqueIconEffect[0].gameObject, false);
                NGUITools.SetActive(uniqueIconEffect[1].gameObject, false);
                uniqueIconEffect[1].alpha = 1;
                uniqueIconEffect[1].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                uniqueIconEffect[1].gameObject.GetComponent<TweenScale>().ResetToBeginning();
            }
            else
            {
                NGUITools.SetActive(uniqueIconEffect[0].gameObject, true);
                NGUITools.SetActive(uniqueIconEffect[1].gameObject, false);
            }
        }
            NGUITools.SetActive(buildEffect[1].gameObject, true);
            buildEffect[1].gameObject.GetComponent<TweenAlpha>().Play(true);
    }

    /// <summary>
    /// Build and evolve reveals go on to the shine animation. Other reveals finish by fading and
    /// scaling in the second unique icon.
    /// </summary>
    public void EndWhiteEffect()
    {
        NGUITools.SetActive(buildEffect[1].gameObject, false);
        if (mIsBuildEffect || mIsEvolveEffect)
        {
            StartShineEffect();
        }
        else
        {
            NGUITools.SetActive(uniqueIconEffect[1].gameObject, true);
            uniqueIconEffect[1].gameObject.GetComponent<TweenAlpha>().Play(true);
            uniqueIconEffect[1].gameObject.GetComponent<TweenScale>().PlayForward();
        }
    }

    /// <summary>
    /// The handler is fetched once and cached until ShineCarAnimationFinish clears it. Each call
    /// adds one subscription, which the finish removes. Camera depth 1 puts the effect camera in
    /// front, and raising mIsEnableKey lets SkipAnimation-driven input through while isRunAnimation
    /// is true.
    /// </summary>
    public void StartShineEffect()
    {
        if (shineAniHandler == null)
        {
            shineAniHandler = shineAnimation.GetComponent<GachaAnimationHandler>();
        }

        shineAniHandler.stopAnimation += ShineCarAnimationFinish;

        effectCarmera.depth = 1;
        NGUITools.SetActive(uiEffectObj[2], true);
        
        WrtSoundEffect.UISoundEffectPlayer.PlayClip( WrtSoundEffect.EffectName.CAR_BUY_LAYSPR );

        mIsEnableKey = true;
        isRunAnimation = true;
    }
    
    /// <summary>
    /// Skip works only while the shine is running. It keeps input locked until WaitDisable unlocks
    /// it.
    /// </summary>
    public void SkipAnimation()
    {
		if ( isRunAnimation )
		{
			mIsEnableKey = false;
			ShineCarAnimationFinish();
		}
    }

    /// <summary>
    /// The isRunAnimation guard makes the finish run once, whether the handler event or
    /// SkipAnimation gets there first. A second call returns at once.
    /// </summary>
    private void ShineCarAnimationFinish()
	{
		if ( isRunAnimation == false )
		{
			return;
		}
		
		isRunAnimation = false;
		
		if ( shineAniHandler != null )
		{
			// Unsubscribing and clearing the cached handler makes the next StartShineEffect fetch
			// and subscribe afresh, so a finish is never delivered twice.
			shineAniHandler.stopAnimation -= ShineCarAnimationFinish;
		}

		effectCarmera.depth = -1;
		shineAniHandler = null;

		StartCoroutine( WaitDisable() );
	}
	
	private IEnumerator WaitDisable()
	{
		// Waiting until the end of the frame puts the detail panel swap after this frame's
		// rendering and finish handling, and input is re-enabled only after that.
		yield return new WaitForEndOfFrame();

		ShowEffectCarInfo( true );
		NGUITools.SetActive( uiEffectObj[2], false );
		
		mIsEnableKey = true;		
	}

	/// <summary>
	/// Takes the evolved card as the new selection, clears the effect views the same way
	/// CloseEffectView does, resets the selected car and cost, and then asks for a build. The flag
	/// set below sends the next CloseEffectView through its build branch's main-view reset.
	/// </summary>
	public void BuildAfterEvolve()
	{
		mSelectCardNo = targetEffectCardNo;
		targetEffectCardNo = 0;
	        effectCarmera.depth = -1;
	        foreach (GameObject Obj in uiEffectObj)
	        {
	            NGUITools.SetActive(Obj, false);
	        }
	        NGUITools.SetActive(panelEffect.gameObject, false);
	        particleObj.Stop();
	        NGUITools.SetActive(particleObj.gameObject, false);

	        mSelectCarNo = 0;
	        mCost = 0;

		ShowPlayerCoin();

        mIsBuildAfterEvolve = true;
		garageDataManager.RequestBuildCard( mSelectCardNo );
	}

    /// <summary>
    /// Every path first hides all effect panels, the effect camera and the particles, then restores
    /// the view for the mode that was shown: evolve, build, or plain.
    /// </summary>
    public void CloseEffectView()
    {
        effectCarmera.depth = -1;
        foreach (GameObject Obj in uiEffectObj)
        {
            NGUITools.SetActive(Obj, false);
        }
        NGUITools.SetActive(panelEffect.gameObject, false);
        particleObj.Stop();
        NGUITools.SetActive(particleObj.gameObject, false);

        short newSelectCarNo;

        if (mIsEvolveEffect)
        {
			newSelectCarNo = 0;
			mSelectCarNo = newSelectCarNo;
			targetEffectCardNo = newSelectCarNo;

            mIsEvolveEffect = false;
            mIsEnableKey = true;

            CloseEvolve();
            
        }
		else if( mIsBuildEffect )
		{
            // After a build, the tuning selection and cost are cleared and the coin label is
            // reread from the player manager.
            mSelectCardCountDic.Clear();
            labelCardListPlayerCoin.text = string.Format( "{0:n0}", playerMgrInstance.GetPlayerCoin() );
            mCost = 0;

			// Outside garage mode, or after a build started from an evolve, the selection is reset
			// to 0 and the main view rebuilt. Otherwise the card list is reopened.
			if(!GameManager.isGarageMode || mIsBuildAfterEvolve) {
				mIsBuildAfterEvolve = false;
				if( GameManager.isGarageMode ) 
					mSelectCarNo = targetEffectCardNo;
				else
					mSelectCarNo = 0;
				newSelectCarNo = 0;
				mSelectCarNo = newSelectCarNo;
				targetEffectCardNo = newSelectCarNo;

				InitMainView();
			} else {
				targetEffectCardNo = 0;
                OpenCardList( false );
			}
		}
        else
        {
			targetEffectCardNo = 0;

            // For the plain reveal, the over-limit state and the car info are recomputed for the
            // car that is still selected.
            mIsEnableOverLimit = garageScrollList.ChangeOverLimitCount(mSelectCarNo);
            ShowCarInfo(mSelectCarNo);
            ShowPlayerCoin();
            mIsEnableKey = true;
            
        }
    }
    #endregion


    #region select Cards
    /// <summary>
    /// Totals the copies across all selected card numbers, so {1051:2, 1032:1} gives 3.
    /// </summary>
    public int GetSelectCardCount()
    {
        int nCount = 0;

        foreach( KeyValuePair<int, int> pair in mSelectCardCountDic )
        {
            nCount += pair.Value;
        }

        return nCount;
    }

    /// <summary>
    /// Rejects new cards with a popup once the total reaches MAX_SELECT_TUNING_CARD_COUNT.
    /// Otherwise it adds one copy only if the player holds more copies than are already selected.
    /// </summary>
    public void AddCard( int cardNo )
    {
        int nAddCardCount = 0;

        if( GetSelectCardCount() >= MAX_SELECT_TUNING_CARD_COUNT )
        {
                popupUIManager.OpenSinglePopup( Localization.Localize("POPUP_TUNING_TITLE"),
                                                Localization.Localize( "DESC_SELECT_CARD_ERROR" ),
                                                Localization.Localize( "OK" ),
                                                (int)PopupUIManager.HelpIndex.HELP_TUNING_TITLE );

            return;
        }

        WrtSoundEffect.UISoundEffectPlayer.PlayClip( WrtSoundEffect.EffectName.ADD_PARTS );

        if( mSelectCardCountDic.ContainsKey( cardNo ) )
        {
            // The free count is copies held minus copies already selected. Holding 3 with 1
            // selected gives 2, the selection becomes 2, and the list then shows 2−1 = 1 left.
            nAddCardCount = garageDataManager.GetCarCardCount( ( short )cardNo ) - mSelectCardCountDic[cardNo];

            if( nAddCardCount <= 0 )
            {
                return;
            }

            mSelectCardCountDic[cardNo]++;
        }
        else
        {
            nAddCardCount = garageDataManager.GetCarCardCount( ( short )cardNo );

            if( nAddCardCount <= 0 )
            {
                return;
            }

            mSelectCardCountDic.Add( cardNo, 1 );
        }

        playerCardScrollList.ChangeItemCount( cardNo, nAddCardCount - 1 );

        // Cost and experience are added once per copy. When crew info exists, its price-reduction
        // and exp-increase props are passed in; otherwise 0 is passed.
        if( mEngineerStateInfo != null )
        {
            mCost += garageDataManager.CalculateTuningCost( mSelectCarNo, ( short )cardNo, mEngineerStateInfo.GetPropTable( ( Int16 )tellalix.protocol.game_crew_prop.GPE_CREW_PRICE_REDUCTION_CARD ) );
            mTuningExp += garageDataManager.CalculateTuningExp( ( short )cardNo, mEngineerStateInfo.GetPropTable( ( Int16 )tellalix.protocol.game_crew_prop.GPE_CREW_EXP_INCREASE_CARD ) );
        }
        else
        {
            mCost += garageDataManager.CalculateTuningCost( mSelectCarNo, ( short )cardNo, 0 );
            mTuningExp += garageDataManager.CalculateTuningExp( ( short )cardNo, 0 );
        }

        // Outside the tuning state, the chosen card is added to the detail slots one copy at a
        // time.
        if( mGarageState != GarageState.STATE_GARAGE_TUNING )
        {
            ShowSelectTuningCardList( cardNo ); 
        }
        
        UpdateTuningGage();
    }

    /// <summary>
    /// Undoes one AddCard. A card number that is not selected only plays the sound, and input is
    /// unlocked again at the end.
    /// </summary>
    public void RemoveCard(int cardNo)
    {
        if (!mIsEnableKey)
            return;

        mIsEnableKey = false;

        int nRemoveCardCount = 0;
        
        WrtSoundEffect.UISoundEffectPlayer.PlayClip( WrtSoundEffect.EffectName.DEL_PARTS );

        if ( mSelectCardCountDic.ContainsKey( cardNo ) )
        {
            mSelectCardCountDic[cardNo]--;

            if ( mSelectCardCountDic[cardNo] == 0 )
            {
                mSelectCardCountDic.Remove( cardNo );

                nRemoveCardCount = garageDataManager.GetCarCardCount((short)cardNo);
            }
            else
            {
                // The list count shows copies left unselected. Removing the last copy removes the
                // key and restores the full held count.
                nRemoveCardCount = garageDataManager.GetCarCardCount((short)cardNo) - mSelectCardCountDic[cardNo];
            }

            playerCardScrollList.ChangeItemCount(cardNo, nRemoveCardCount);

            // Subtracts the same crew-adjusted amounts AddCard added, so the totals return to
            // their earlier values as long as crew info has not changed in between.
            if (mEngineerStateInfo != null)
            {
                mCost -= garageDataManager.CalculateTuningCost(mSelectCarNo, (short)cardNo, mEngineerStateInfo.GetPropTable((Int16)tellalix.protocol.game_crew_prop.GPE_CREW_PRICE_REDUCTION_CARD));
                mTuningExp -= garageDataManager.CalculateTuningExp((short)cardNo, mEngineerStateInfo.GetPropTable((Int16)tellalix.protocol.game_crew_prop.GPE_CREW_EXP_INCREASE_CARD));
            }
            else
            {
                mCost -= garageDataManager.CalculateTuningCost((short)mSelectCarNo, (short)cardNo, 0);
                mTuningExp -= garageDataManager.CalculateTuningExp((short)cardNo, 0);
            }

            if ( mGarageState != GarageState.STATE_GARAGE_TUNING )
            {
                // The eight detail slots are all hidden and then refilled, one per selected copy,
                // because the slots cannot drop a single card.
                for( int nIndex = 0; nIndex < 8; ++nIndex ) 
    			{
    				NGUITools.SetActive( selectDetailCardList[nIndex], false );
                }

                foreach( KeyValuePair<int, int> pair in mSelectCardCountDic )
                {
                    for( int nIndex = 0; nIndex < pair.Value; ++nIndex )
                    {
                        ShowSelectTuningCardList( pair.Key );
                    } 
                }
            }

            UpdateTuningGage();
        }

        mIsEnableKey = true;
    }

    #endregion

	/// <summary>
	/// Loads the texture from the "CarIcon" bundle and applies it in the callback. If the target
	/// texture has been destroyed by then, the result is ignored. Each load gives the texture a new
	/// material.
	/// </summary>
	private IEnumerator LoadCarIcon(UITexture carTexture, string fileName)
	{
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", fileName, (Texture2D texture) =>
            {
                if (carTexture != null)
                {
                    carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    carTexture.mainTexture = texture;
                    NGUITools.SetActive(carTexture.gameObject, true);
                }
            }));
	}
	

    /// <summary>
    /// Refreshes both cost labels and both sets of experience bars and labels from mCost,
    /// mTuningExp and the selected car's level, exp and max level.
    /// </summary>
    public void UpdateTuningGage()
    {
        if( mCost == 0 )
        {
            string text = string.Format( "{0:n0}", mCost );

            labelTuningCost.text = text;
            labelTuningDetailCost.text = text;
        }
        else
        {
            string text = string.Format( "{0:n0}", mCost );

            labelTuningCost.text = text;
            labelTuningDetailCost.text = text;
        }

        tellalix.protocol.player_car_info myCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
        int CurrLvAtCalc = myCarInfo.GetPropTable( ( Int16 )tellalix.protocol.player_car_prop.PCP_CAR_LEVEL );
        int CurrExpAtCalc = myCarInfo.GetPropTable( ( Int16 )tellalix.protocol.player_car_prop.PCP_CAR_EXP );
        int MaxLvAtCalc = myCarInfo.GetPropTable( ( Int16 )tellalix.protocol.player_car_prop.PCP_CAR_LEVEL_MAX );
        // Exp values are cumulative: curMinExp is the total needed to reach the current level, and
        // curMaxExp the total for the next level. curMaxExp stays 0 when the car is already at its
        // cap.
        int curMinExp = garageDataManager.GetMinExpect(CurrLvAtCalc);
        int curMaxExp = 0;
        if( CurrLvAtCalc != MaxLvAtCalc )
            curMaxExp = garageDataManager.GetMinExpect(CurrLvAtCalc + 1);
        int tuningExp = mTuningExp;
        int afterTuningExp = tuningExp + CurrExpAtCalc;

        // The expected level is worked out from the combined exp. If it passes the cap, it is
        // clamped, and the gain shown becomes the minimum exp of the capped level.
        mExpectLevel = garageDataManager.GetExpectLevel( afterTuningExp );
        if( mExpectLevel > MaxLvAtCalc ) 
        {
            mExpectLevel = MaxLvAtCalc;
            tuningExp = garageDataManager.GetMinExpect( mExpectLevel );
            afterTuningExp = tuningExp + CurrExpAtCalc;
        }
        int afterMinExp = garageDataManager.GetMinExpect( mExpectLevel );
        int afterMaxExp = 0;

        // With no gain, only the current bar moves. At the cap the current bar shows 0.
        if( tuningExp == 0 )
        {
            if( CurrLvAtCalc != MaxLvAtCalc )
            {
                sliderCurExp.value = sliderDetailCurExp.value = (float)(CurrExpAtCalc - curMinExp) / (float)(curMaxExp - curMinExp);
            }
            else
            {
                sliderCurExp.value = sliderDetailCurExp.value = 0;
            }

            sliderNewExp.value = sliderDetailNewExp.value = 0;
            mAfterTuningSlideValue = 0;

            labelExpLvl.text = labelDetailExpLvl.text = string.Empty;
            labelExp.text = string.Format( "{0} / {1}", CurrExpAtCalc - curMinExp, ( curMaxExp - curMinExp ) );
            labelDetailExp.text = string.Format( "0" );
        }
        else
        {
            // At or past the cap, the level label shows the max level, both bars stay empty, and
            // the total shown is the span of the last level.
            if( MaxLvAtCalc <= mExpectLevel )
            {
                afterMaxExp = garageDataManager.GetMinExpect( MaxLvAtCalc );
                afterMinExp = garageDataManager.GetMinExpect( MaxLvAtCalc - 1 );

                labelExpLvl.text = labelDetailExpLvl.text = string.Format( "{0}", MaxLvAtCalc );
                labelExp.text = string.Format( "{0}/{1}[0099FF](+{2})[-]", 0, afterMaxExp - afterMinExp, tuningExp );
                labelDetailExp.text = string.Format( "+{0:n0}", tuningExp );

                sliderCurExp.value = sliderDetailCurExp.value = 0;
                sliderNewExp.value = sliderDetailNewExp.value = 0;
                mAfterTuningSlideValue = 0;
            }
            else
            {
                afterMaxExp = garageDataManager.GetMinExpect( mExpectLevel + 1 );

                labelExpLvl.text = labelDetailExpLvl.text = string.Format( "{0}", mExpectLevel );
                labelExp.text = string.Format( "{0}/{1}[0099FF](+{2})[-]", afterTuningExp - afterMinExp, afterMaxExp - afterMinExp, tuningExp );
                labelDetailExp.text = string.Format( "+{0:n0}", tuningExp );

                // When there is no level-up, both bars share the current level's span. With a min
                // of 100, a next level at 200, current exp 130 and a gain of 40, this gives a
                // current bar of 0.3 and a new bar of 0.7.
                if( mExpectLevel == CurrLvAtCalc )
                {
                    mAfterTuningSlideValue = (float)( CurrExpAtCalc + tuningExp - curMinExp) / (float)(afterMaxExp - curMinExp);

                    sliderCurExp.value = sliderDetailCurExp.value = (float)(CurrExpAtCalc - curMinExp) / (float)(afterMaxExp - curMinExp);
                    sliderNewExp.value = sliderDetailNewExp.value = mAfterTuningSlideValue;
                }
                else 
                {
                    // After a level-up, only the new bar is filled, measured within the expected
                    // level. With a level min of 200, a next level at 400 and a combined 260, this
                    // gives 0.3.
                    mAfterTuningSlideValue = (float)( CurrExpAtCalc + tuningExp - afterMinExp ) / (float)(afterMaxExp - afterMinExp);

                    sliderCurExp.value = sliderDetailCurExp.value = 0;
                    sliderNewExp.value = sliderDetailNewExp.value = mAfterTuningSlideValue;
                }
            }
        }

        // In the tuning state, the tuning card list is redrawn after every change.
        if (mGarageState == GarageState.STATE_GARAGE_TUNING)
        {
            ShowTuningCardList();
        }
    }
    
    /// <summary>
    /// Calls the stage setup for GameManager.raceMode. Any mode not tested here, league included
    /// only if listed, falls through to the clan match setup.
    /// </summary>
    private void InitRaceData()
    {
        if (GameManager.raceMode == GameManager.RaceMode.RACE_MISSION)
        {
            InitMissionStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION)
        {
            InitSpecialMissionStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION)
        {
            InitClanMissionStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE)
        {
            InitChallengeStage();
        }
		else if( GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE )
		{
			InitExpertChallengeStage();
		}
        else if( GameManager.raceMode == GameManager.RaceMode.RACE_LEAGUE )
        {
            InitLeagueStage();
        }
        else
        {
            InitClanMatchStage();
        }
    }
}
