using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
#if false // GarageState: the copy in GarageUIManager.RaceInit.cs is built
	/// <summary>
	/// Screen states. Tab toggles, scroll-list reuse and which compound view is shown all depend on
	/// the current value.
	/// </summary>
	enum GarageState
	{
		STATE_GARAGE_MAIN,        
		STATE_GARAGE_CARD_LIST,		
		STATE_GARAGE_COMPOUND,
		STATE_GARAGE_COMPOUND_DETAIL,		
	};
#endif
	
	public void StartTuning()
	{
		// mIsEnableKey is the input lock shared by tuning and compound. It is cleared here and set
		// again only when the slide effect finishes or is skipped, so a second press cannot send a
		// second request.
		if( !mIsEnableKey )
			return;
		
		mIsEnableKey = false;	
		
		// In the tuning tutorial no request is sent. The fixed dummy result plays instead, and the
		// empty-selection and coin checks are not applied.
		if( GarageDataManager.isStartTuningTutorial )
		{
			NGUITools.SetActive( panelTutorial.gameObject, false );	
			DummyTuningResult();
		}
		else
		{
			// These early returns leave mIsEnableKey false; the popup's buttons set it again.
			if( mSelectCardCountDic.Count == 0 )
			{
				popupUIManager.OpenSinglePopup( Localization.Localize("POPUP_TUNING_TITLE") ,	Localization.Localize("POPUP_TUNING_EMPTY_DISABLE_DESC"), Localization.Localize("OK"), 1 );
				return;
			}
		
			if(  mCost > playerMgrInstance.GetPlayerCoin() )
			{
				popupUIManager.OpenChoosePopup( Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"),Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"),Localization.Localize("OK"), Localization.Localize("CSUI_TITLE_CREW_SYSTEM"), 3);		
				return;
			}
			
			// The level before tuning is read here, before the request. ShowTuningResult reads the
			// level after it, and the bar animates from one to the other.
			oldCarInfo = garageDataManager.GetPlayerCarInfo( mSelectCarNo );
			mBeforeLvl = oldCarInfo.GetPropTable( (short)PropType.CAR_PT_LEVEL );	
 			garageDataManager.RequestTuning( mSelectCarNo, mSelectCardCountDic, mCost );
		}
	}
	
	public void DummyTuningResult()
	{	
		// Fixed tutorial values: the bar animates two level-ups, from 1 to 3.
		mBeforeLvl = 1;
		mAfterLvl = 3;

		mSelectCardCountDic.Clear();
		mExpectLevel = 0;
		sliderNewExp.value = 0f;
		
		StartTuningSlideEffect();
	}
	
	public void ShowTuningResult()
	{
		// ShowTuningResult runs once the tuning response has updated the car info. The new level
		// is read back from garageDataManager, not computed here.
		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_TUNE);
		
		// UI 갱신.	
		labelTuningPlayerCoin.text = String.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		newCarInfo = garageDataManager.GetPlayerCarInfo( mSelectCarNo );
		mAfterLvl = newCarInfo.GetPropTable( (short)PropType.CAR_PT_LEVEL );

		// The selection is cleared before the animation, so the card list starts empty the next
		// time it opens.
		mSelectCardCountDic.Clear();
		
		mExpectLevel = 0;
		sliderNewExp.value = 0;
		
		StartTuningSlideEffect();
	}
	
	public void StartTuningSlideEffect()
	{
		// 스킵버튼.
		NGUITools.SetActive( panelSkip.gameObject, true );
					
		// Trigger. Effect플레이. 인터벌로 소리.
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_START);
		// The first step runs after 1 second. The gauge loop sound starts at the same moment and
		// repeats every 0.289 seconds until it is cancelled.
		Invoke( "RunTuningTimer", 1f );
		InvokeRepeating("PlayTuningGageSound", 1f, 0.289f);
		
	}
	
	void PlayTuningGageSound()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_LOOP);		
	}
	
	void RunTuningTimer()
	{	
		// Each step schedules the next one with Invoke. Cancelling any pending call first keeps
		// only one timer chain alive.
		CancelInvoke("RunTuningTimer");
				
		// 현재 레벨.		
		labelTuningCurLvl.text = String.Format("{0}",mBeforeLvl);
		// Experience needed inside the current level is GetMinExpect(level+1) -
		// GetMinExpect(level). For example, bounds of 100 and 340 with the bar at 0.5 show
		// "120/240".
		int reqMaxExp = garageDataManager.GetMinExpect( mBeforeLvl + 1 );			
		int reqMinExp = garageDataManager.GetMinExpect( mBeforeLvl );
		labelExp.text = String.Format("{0}/{1}", (int)((reqMaxExp - reqMinExp) * mBeforeTuningSlideValue ) , (reqMaxExp - reqMinExp) );
			
		// 레벨이 오를 때	
		if(mBeforeLvl < mAfterLvl)
		{
			// While levels remain, the bar fills to 1 in steps of 0.05 every 0.02 seconds, about
			// 0.4 seconds per level. It then resets to 0, mBeforeLvl goes up by one, and the loop
			// sound restarts after the level-up clip.
			if( mBeforeTuningSlideValue >= 1f )
			{
				// 슬라이더 초기화.
				CancelInvoke("PlayTuningGageSound");
				WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TUNE_LEVELUP);
				mBeforeTuningSlideValue = 0f;
				sliderCurExp.value = mBeforeTuningSlideValue;
				mBeforeLvl++;
				Invoke( "RunTuningTimer", 0.1f );
				InvokeRepeating("PlayTuningGageSound", 0.1f, 0.289f);
			}
			else
			{
				sliderCurExp.value = mBeforeTuningSlideValue;
				// The bar value is set before the increment, so the slider always lags one step
				// behind mBeforeTuningSlideValue.
				mBeforeTuningSlideValue += 0.05f;
				Invoke( "RunTuningTimer", 0.02f );
			}
		}
		// 레벨업 더 이상 없을 때.
		else
		{
			// 증가했다면.			
			if( mBeforeTuningSlideValue >=  mAfterTuningSlideValue )
			{
				CancelInvoke("PlayTuningGageSound");
				WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_END);
				mBeforeTuningSlideValue = mAfterTuningSlideValue;
				sliderCurExp.value = mBeforeTuningSlideValue;
				StopTuningSlideEffect();
			}
			else
			{
				sliderCurExp.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.05f;
				Invoke( "RunTuningTimer", 0.02f );
			}
		}
	}
	
	/// <summary>
	/// Skip jumps straight to the same end state as StopTuningSlideEffect. Both timers must be
	/// cancelled first, or a pending RunTuningTimer would keep moving the bar after the skip.
	/// </summary>
	public void SkipTuningSlideEffect()
	{
		CancelInvoke("RunTuningTimer");
		
		CancelInvoke("PlayTuningGageSound");
		
		// 스킵버튼.
		NGUITools.SetActive( panelSkip.gameObject, false );
		
		mBeforeTuningSlideValue = mAfterTuningSlideValue;
		sliderCurExp.value = mBeforeTuningSlideValue;
		mBeforeLvl = mAfterLvl;
		labelTuningCurLvl.text = String.Format("{0}",mBeforeLvl);
		
		mCost = 0;
		mTuningExp = 0;	
		// Input is unlocked here too, because skipping bypasses StopTuningSlideEffect.
		mIsEnableKey = true;
		
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TUNE_FINISH);
						
		// 다음 패널 처리.
		if(GarageDataManager.isStartTuningTutorial)
		{
			// The tutorial continues with fixed values: level 3 and 240 experience.
			dummyLevel = 3;
			dummyExp = 240;
			OpenDummyTuning();
		}
		else
		{
			TuningCarInfo();
		}
		
	}
		
	public void StopTuningSlideEffect()
	{
		// 스킵버튼.
		NGUITools.SetActive( panelSkip.gameObject, false );
		
		mCost = 0;
		mTuningExp = 0;
		
		mIsEnableKey = true;
		
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TUNE_FINISH);
		
		
		
		if (GarageDataManager.isStartTuningTutorial)
		{
			dummyLevel = 3;
			dummyExp = 240;
			OpenDummyTuning();
		}
		else
		{	
			TuningCarInfo();
		}
				
	}	
	
	#region Garage Main	
	/// <summary>
	/// On press, the tab that is currently active is switched off. On release it is switched back
	/// on, which keeps the toggles matching mGarageState.
	/// </summary>
	public void PressGarageTabList()
	{
		if( mGarageState == GarageState.STATE_GARAGE_MAIN )
			toggleGarage[0].value = false;
		else
			toggleGarage[1].value = false;
	}
	
	public void ReleaseGarageTabList()
	{
		if( mGarageState == GarageState.STATE_GARAGE_MAIN )
			toggleGarage[1].value = true;
		else
			toggleGarage[0].value = true;
	}
	
	public void InitCardList()
	{
		OpenCardList( false );

	}
			
	/// <summary>
	/// Card
	/// </summary>
	private void OpenCardList( bool isNewCard )
	{	
		mIsNewCard = isNewCard;
		mGarageState = GarageState.STATE_GARAGE_CARD_LIST;
		toggleGarage[1].value = true;	// 카드 리스트 탭.
		NGUITools.SetActive(panelGarage.gameObject, false);

		garageScrollList.RemoveScrollList();
		
		NGUITools.SetActive(panelBottom.gameObject, true);
		
		// "UI-Default" and "UI-CarType" are child names under panelBottom. Transform.Find returns
		// null if they are renamed, and the .gameObject access then throws.
		GameObject bottomDefaultGO = panelBottom.gameObject.transform.Find("UI-Default").gameObject;	
		NGUITools.SetActive(bottomDefaultGO, false);
		
		GameObject bottomCarTypeGO = panelBottom.gameObject.transform.Find("UI-CarType").gameObject;
		bottomCarTypeGO.transform.localPosition = new Vector3(72f, 20f,0f);
		
		NGUITools.SetActive(panelCardList.gameObject, true);
		
		NGUITools.SetActive(uiHaveCard, true);
		NGUITools.SetActive(uiTuningCardInfo, false);
		
		labelCardListPlayerCoin.text = String.Format("{0:n0}", playerMgrInstance.GetPlayerCoin() );
			
		List<short> cardNoList = garageDataManager.GetPlayerCardList( cardFilterList, cardSpecList );
		
		// The first card is selected by default only when nothing is selected yet and the list is
		// not empty. An empty list leaves mSelectCardNo at 0, and OpenCompoundCard then does
		// nothing.
		if( mSelectCardNo == 0 && cardNoList.Count != 0 )
			mSelectCardNo = cardNoList[0];
		
		// The handler is added on every open. The completion handler is expected to remove itself,
		// the same way CompoundScrollListComplete does, or it would run more than once.
		playerCardScrollList.scrollListComplete += CardScrollListComplete; 
		playerCardScrollList.ShowCardScrollList( cardNoList, mSelectCardCountDic );
	}
	
	public void CloseCardList()
	{
		// 선택 초기화.
		mCost = 0;
		mSelectCardNo = 0;
		mSelectCardCountDic.Clear();
		
		playerCardScrollList.RemoveScrollList();		
		NGUITools.SetActive(panelCardList.gameObject, false);
		
		InitMainView();
	}	
	#endregion
	
	#region Compound Function
	/// <summary>
	/// 합성 화면으로 이동
	/// </summary>
	public void OpenCompoundCard()
	{
		if (mSelectCardNo == 0)
		{
			return;
		}

		//복합, 신차, 일반 카드는 합성 불가.
		if (mSelectCardNo == 4998 || mSelectCardNo == 3998 || mSelectCardNo == 2998 || mSelectCardNo == 1998 || mSelectCardNo == 5998)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("DESC_COMPOSE_NC_TITLE"),	Localization.Localize("DESC_COMPOSE_NC_DESC"), Localization.Localize("OK"), 1 );
			return;
		}
		
		//레전더리 카드는 합성 불가.
		if (GarageDataManager.GetCarGrade((short)mSelectCardNo) >= Common.Def.MAX_CAR_GRADE)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("DESC_COMPOSE_NC_TITLE"),	Localization.Localize("DESC_COMPOSE_NC_DESC"), Localization.Localize("OK"), 1 );
			return;
		}

		// The key check comes after the popups, so a rejected card shows its popup even while
		// input is locked.
		if (!mIsEnableKey)
		{
			return;
		}

		mIsEnableKey = false;
		
		mGarageState = GarageState.STATE_GARAGE_COMPOUND;
		NGUITools.SetActive(panelBottom.gameObject, false);
		
		mCost = 0;
		
		// Slot 0 is the base card and slots 1 and 2 hold materials. A value of 0 marks an empty
		// slot.
		compoundCardNoArray[0] = mSelectCardNo;
		compoundCardNoArray[1] = 0;
		compoundCardNoArray[2] = 0;
		
		//카드 타입 정보를 가져 옴.
		game_car_info gameCarInfo = garageDataManager.GetGameCarInfo((short)mSelectCardNo);
		List<int> cardType = GarageDataManager.GetCarTypeList(gameCarInfo);
		
		// A card with two types counts as hybrid and is stored as type 4. Otherwise it takes its
		// single type, 0 to 3.
		if (cardType.Count == 2)
		{
			compoundDefaultCarType = 4;
		}
		else
		{
			compoundDefaultCarType = cardType[0];
		}
		// The base card also counts in mCompoundCardDic, so a count of 1 means only the base card
		// is placed. Add throws if this key is still present from an earlier session that was not
		// cleared.
		mCompoundCardDic.Add(compoundCardNoArray[0], 1);
		 

		playerCardScrollList.RemoveScrollList();
		NGUITools.SetActive(panelCardList.gameObject, false);
			
		NGUITools.SetActive(panelCompound.gameObject, true);
		
		UILabel playPlayerCoin = panelCompound.gameObject.transform.Find("UI-Default/UI-Gold/Label-Gold").GetComponent<UILabel>();
		playPlayerCoin.text = String.Format("{0:n0}", playerMgrInstance.GetPlayerCoin() );
		
		UILabel cost = compoundViewObj[0].transform.Find("Label-Cost").GetComponent<UILabel>();
		cost.text = String.Format("{0:n0}", mCost );

		
		// The loop runs to compoundCardTypeObj.Length. compoundObj, compoundTypeArray and
		// compoundCardNoArray must be at least that long, and 3 is the size the other loops use.
		for (int i = 0; i < compoundCardTypeObj.Length; i++)
		{
			NGUITools.SetActive(compoundCardTypeObj[i], false);
			compoundTypeArray[i] = -1;
			ShowCompoundCard(compoundObj[i], i ,(short)compoundCardNoArray[i]);
		}
		

		mIsEnableKey = true;
	}



	/// <summary>
	/// 합성 화면에 카드 정보를 보여줌.
	/// </summary>
	private void ShowCompoundCard(GameObject obj, int index, short carNo)
	{
		GameObject carInfo = obj.transform.Find("UI-CardInfo").gameObject;

		if (carNo != 0)
		{
			NGUITools.SetActive(carInfo, true);
			
			//장착한 카드 정보.
			game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(carNo);
			
			//타입 정보.
			List<int> cardType = GarageDataManager.GetCarTypeList(gameCarInfo);
			
			//하이브리드 일때.
			if (cardType.Count == 2)
			{
				compoundTypeArray[index] = 4;
				NGUITools.SetActive(compoundCardTypeObj[index], false);
			}
			else
			{
				compoundTypeArray[index] = cardType[0];
				NGUITools.SetActive(compoundCardTypeObj[index], true);
				
				// Only the icon "Icon{type}" is shown among Icon0 to Icon3. The checkmark is
				// turned off here; ShowCompoundTypeIconEffect decides whether it comes back on.
				for (int i = 0; i < 4; i++)
				{
					UISprite checkmark = compoundCardTypeObj[index].transform.Find("Checkmark").GetComponent<UISprite>();
					NGUITools.SetActive(checkmark.gameObject, false);
					string str = string.Format("Icon{0}",i);
					UISprite tempCardType = compoundCardTypeObj[index].transform.Find(str).GetComponent<UISprite>();
					
					if (i == cardType[0])
					{
						NGUITools.SetActive(tempCardType.gameObject, true);
					}
					else
					{
						NGUITools.SetActive(tempCardType.gameObject, false);
					}
				}
				
			}
			
			int grade = GarageDataManager.GetCarGrade(carNo);
			
			//카드 이미지
			UITexture icon = obj.transform.Find("UI-CardInfo/Texture_Icon").GetComponent<UITexture>();
			
			StartCoroutine(LoadCarIcon(icon, carNo.ToString()));
			
			//카드 이름
			UILabel carName = obj.transform.Find("UI-CardInfo/Label-Name").GetComponent<UILabel>();
			carName.text = Localization.Localize(GarageDataManager.GetCarName(carNo));
			
			//등급
			UISprite carGrade = obj.transform.Find("UI-CardInfo/Grade").GetComponent<UISprite>();
			// Grade sprites are numbered from 0, so grade 3 uses "popup_c2".
			carGrade.spriteName = String.Format("popup_c{0}", grade - 1);
			
			//카드종류
			UISprite cardType2 = obj.transform.Find("UI-CardInfo/CardType").GetComponent<UISprite>();
			cardType2.spriteName = GarageDataManager.GetCardBGName(carNo);

			// Slot 0 is the fixed base card and has no select or cancel buttons.
			if (index != 0)
			{
				UIButton select = obj.transform.Find("Btn-Select").GetComponent<UIButton>();
				NGUITools.SetActive(select.gameObject, false);
			
				UIButton delButton = obj.transform.Find("Btn-Cancel").GetComponent<UIButton>();
				NGUITools.SetActive(delButton.gameObject, true);
			}
		}
		else
		{
			NGUITools.SetActive(carInfo, false);
			NGUITools.SetActive(compoundCardTypeObj[index], false);

			//선택하기 버튼을 보여줌.
			if (index != 0)
			{
				UIButton select = obj.transform.Find("Btn-Select").GetComponent<UIButton>();
				select.gameObject.SetActive(true);
			
				UIButton delButton = obj.transform.Find("Btn-Cancel").GetComponent<UIButton>();
				delButton.gameObject.SetActive(false);
			}
		}
		
		// The hints and odds are recalculated every time a slot changes.
		ShowCompoundTypeIconEffect();
		SetCompoundPercent(true);
	}
	
	private int GetBaseCarNo(int cardNo)
	{
		// Cards share a model when they differ only in the last digit. For example, 2431 and 2437
		// both give 2430.
		int baseNo		= (cardNo / 10) * 10 ;
		
		return baseNo;
	}
	
	/// <summary>
	/// 합성재료에 쓰일 카드의 타입을 보여줌.
	/// </summary>
	private void ShowCompoundTypeIconEffect()
	{
		bool bOnOffMatch = true;
		//이펙트 끔.
		for (int i = 0; i< 3; i++)
		{
			UISprite blinkBG = compoundObj[i].transform.Find("BlinkBG").GetComponent<UISprite>();
			UISprite checkmark = compoundCardTypeObj[i].transform.Find("Checkmark").GetComponent<UISprite>();
			
			blinkBG.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			checkmark.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

			NGUITools.SetActive(blinkBG.gameObject, false);
			NGUITools.SetActive(checkmark.gameObject, false);
		}
		
		// An empty slot gives base number 0, so this match can be true only when all three slots
		// hold cards of the same model.
		if( GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1]) &&
			GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2]))
		{
			bOnOffMatch = true;
		}
		else
		{
			bOnOffMatch = false;
		}
		
		
		int totalCardCnt = 0;
		foreach(KeyValuePair<int, int> cardInfo in mCompoundCardDic)
		{
			totalCardCnt += cardInfo.Value;
		}
		

		// Hints appear only once a material has been placed. With just the base card, all effects
		// stay off.
		if (totalCardCnt != 1) //재료 카드가 선택된 경우
		{
			bool bTypeMatch = true;
			int tempValue = -1; //재료카드 타입중 비교할 값을 넣음.
			
			for (int i = 0; i < 3; i++)
			{
				if (i == 0) //베이스 카드는 계산하지 않음.
				{
					tempValue = compoundTypeArray[i];
					continue;
				}
				
				//재료카드 타입 비교.
				//하나라도 다르면 타입보너스 계산식을 적용하지 않음.
				if (compoundTypeArray[i] != -1 && tempValue != compoundTypeArray[i])
				{
					bTypeMatch = false;
					break;
				}
			}
			
			//하이브리드 카드가 하나라도 있으면 타입 보너스 계산식을 적용하지 않음.
			if (compoundTypeArray[1] == 4 ||
				compoundTypeArray[2] == 4)
			{
				bTypeMatch = false;
			}
			
			//동일 기종 보너스가 우선 적용 됨.
			if (bOnOffMatch ||
				(GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1]) &&
			   	 GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2])) )
			{
				bTypeMatch = false;
			}
						
			//타입보너스
			for (int i = 0; i < 3; i++)
			{
				UISprite blinkBG = compoundObj[i].transform.Find("BlinkBG").GetComponent<UISprite>();
				UISprite checkmark = compoundCardTypeObj[i].transform.Find("Checkmark").GetComponent<UISprite>();
				
				//on/off이 일치
				if (bOnOffMatch)
				{
					NGUITools.SetActive(blinkBG.gameObject, true);
				}
				
				if (bTypeMatch) //타입보너스 처리
				{
					if (compoundTypeArray[i] == -1)
					{
						NGUITools.SetActive(checkmark.gameObject, false);
					}
					else
					{
						NGUITools.SetActive(checkmark.gameObject, true);
					}
				}
				else	//타입보너스가 표시 안됨.
				{
					NGUITools.SetActive(checkmark.gameObject, false);
				}
			}					
		}
	}
	
	/// <summary>
	/// 합성 어빌리티 정보를 가져옴.
	/// </summary>
	/// <param name="isFirstCard">연료생성기로 선택한 카드(isFirstCard : true)인지, 아니면 카드정보 리스트에서 선택한 카드(isFirstCard : false)인지 여부를 넘김.</param>
	private void SetCompoundPercent(bool isFirstCard)
	{
		int grade = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);
		
		int materialCardCnt = 0;
		int specialOptCnt = 0;
		int typeValue = -1;
		bool bOnOffMatch = false;
		
		//선택된 카드 카운팅.
		foreach (KeyValuePair<int, int> cardInfo in mCompoundCardDic)
		{
			materialCardCnt += cardInfo.Value;
		}
		
		// The same-model match needs three counted cards as well as equal base numbers, so a hint
		// cannot appear while a slot is empty.
		if (materialCardCnt == 3 &&
			GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1]) &&
			GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2]))
		{
			bOnOffMatch = true;
		}
		
		//기본 카드가 선택된 경우는 계산하지 않음.
		if (materialCardCnt != 1 && !bOnOffMatch)
		{
			if (isFirstCard)
			{
				for (int i = 0; i < 3; i++)
				{
					if (i == 0)
					{
						continue;
					}
					
					// typeValue is reset on every pass and becomes -1 at the first mismatch. If
					// both slots are empty, the base type is still reported.
					typeValue = compoundDefaultCarType;
					//하이브리드 카드가 아니고, 선택된 카드 타입이 있는경우에만 타입 비교
					if (compoundTypeArray[i] != -1 && compoundDefaultCarType != compoundTypeArray[i])
					{
						typeValue = -1;
						break;
					}
				}
			}
			else
			{
				int cardNo = compoundCardNoArray[mSelectCardIndex];
				
				//선택된 카드에 데이터가 없으면 패스.
				if (cardNo != 0)
				{
					//카드 정보.
					game_car_info gameCarInfo = garageDataManager.GetGameCarInfo((short)cardNo);
					
					//타입 정보.
					List<int> cardType = GarageDataManager.GetCarTypeList(gameCarInfo);
					
					//하이브리드 일때.
					if (cardType.Count != 2)
					{
						if (compoundDefaultCarType == cardType[0])
						{
							typeValue = cardType[0];
						}
					}
					else
					{
						typeValue = 4;
					}
				}
			}
			
			// A hybrid material (type 4) cancels the type hint. Types outside 0 to 3 fall to the
			// default case and show no text.
			if (compoundTypeArray[1] == 4 ||
				compoundTypeArray[2] == 4 )
			{
				typeValue = -1;
			}
			
			//동일 기종 보너스가 우선 적용 됨.
			if (bOnOffMatch)
			{
				typeValue = -1;
			}
			
			//어빌리티 값.
			switch (typeValue)
			{
			case 0:
				strCompoundAdventige = Localization.Localize("COMPOSE_DESC_ON");
				break;
			case 1:
				strCompoundAdventige = Localization.Localize("COMPOSE_DESC_ONR");
				break;
			case 2:
				strCompoundAdventige = Localization.Localize("COMPOSE_DESC_OFF");
				break;
			case 3:
				strCompoundAdventige = Localization.Localize("COMPOSE_DESC_OFFR");
				break;
			default:
				strCompoundAdventige = String.Empty;
				break;
			}
		}
		else
		{
			strCompoundAdventige = String.Empty;
		}
			
		UILabel adventageLabel = percentObj.transform.Find("Label-Adventage").GetComponent<UILabel>();
		adventageLabel.text = strCompoundAdventige;
		
		
		//2개째 부터 선택된 카드가 동일 카드인지 확인.
		for (int i = 0; i < compoundCardNoArray.Length; i++)
		{
			if (compoundCardNoArray[i] != 0)
			{
				// specialOptCnt counts the unique cards among the filled slots, including the base
				// card.
				if (GarageDataManager.IsUniqueCard((short)compoundCardNoArray[i]))
				{
					specialOptCnt++;
				}
			}
		}
		
		//확률
		int[] percent	= GarageDataManager.GetCompoundPercent(materialCardCnt, specialOptCnt, bOnOffMatch, grade);
		int plusPercent	= GarageDataManager.GetCompoundPlusPercent(materialCardCnt, specialOptCnt, bOnOffMatch, grade);

		// Row 0 shows the odds for the current grade and row 1 the odds for the next grade.
		// percent must have at least two entries. The "+" bonus appears only on row 1, when there
		// is a same-model match or a unique card and plusPercent is positive.
		for (int i = 0; i < 2; i++)
		{
			string strName = string.Format("Label-{0}",i);
			
			UILabel probabilityLabel = percentObj.transform.Find(strName).GetComponent<UILabel>();
			
			string strDesc = string.Format("COMPOSE_DESC_{0}G",grade + i);
			
			if (i == 0 || materialCardCnt == 1)
			{
				probabilityLabel.text = String.Format("{0} [FFCE00]{1}%[-]", Localization.Localize(strDesc), percent[i] );
			}
			else
			{
				if (bOnOffMatch || specialOptCnt > 0)
				{
					if (plusPercent > 0)
					{
						probabilityLabel.text = String.Format("{0} [FFCE00]{1}% (+{2}%)[-]", Localization.Localize(strDesc), percent[i], plusPercent );
						continue;
					}
				}
				
				probabilityLabel.text = String.Format("{0} [FFCE00]{1}%[-]", Localization.Localize(strDesc), percent[i] );
			}
		}
	}
	
	public void SelectCompoundCardList1()
	{
		mSelectCardIndex = 1;
		
		SelectCompoundCardList();
	}
	
	public void SelectCompoundCardList2()
	{
		mSelectCardIndex = 2;
		
		SelectCompoundCardList();
	}

	private void SelectCompoundCardList()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		//합성 화면.
		NGUITools.SetActive(compoundViewObj[0], false);
		
		//카드 리스트 화면.
		NGUITools.SetActive(compoundViewObj[1], true);
		
		GameObject moveCardObj = compoundViewObj[1].transform.Find("CardItem").gameObject;
		NGUITools.SetActive(moveCardObj, false);
		
		DrawCarTypeIcon(this.spriteCompoundCardTypeIcon[0], this.spriteCompoundCardTypeIcon[1], null);

		mGarageState = GarageState.STATE_GARAGE_COMPOUND_DETAIL;
		
		
		//선택한 재료 카드에 따라서, 카드 정보를 가져옴.
		int grade = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);
		
		//합성재료로 쓰일 수 있는 카드와 갯수를 가져옴.
		List<short> cardNoList = garageDataManager.GetCompoundCardList(grade);
		
		// The handler removes itself in CompoundScrollListComplete, and input stays locked until
		// the list has finished building.
		playerCardScrollList.scrollListComplete += CompoundScrollListComplete; 
		playerCardScrollList.ShowCardScrollList( cardNoList, mCompoundCardDic );

		SetCompoundPercent(false);
	}
	
	private void CompoundScrollListComplete()
	{
		playerCardScrollList.scrollListComplete -= CompoundScrollListComplete;
		
		mIsEnableKey = true;
	}
	
	/// <summary>
	/// 리스트에서 선택한 카드번호와, 참조갯수를 담아서 보냄.
	/// </summary>
	private void SelectCompoundCard(short cardNo)
	{
		if (cardNo == 0)
		{
			return;
		}
		
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		//기존 카드가 선택상태일 경우.
		if (mSelectedCompoundCard != 0)
		{
			// The lock is lifted briefly so that RemoveCompoundCardFromList, which checks it, can
			// give back the card picked earlier before the new one is taken.
			mIsEnableKey = true;
			RemoveCompoundCardFromList();
			mIsEnableKey = false;
		}
		
		//선택할 수 있는 카드 갯수.
		int cardCount = 0;
		if (mCompoundCardDic.ContainsKey((int)cardNo) )
		{
			// The number still available is the owned count minus the copies already placed in any
			// slot, including the base card. For example, owning 3 with 2 placed leaves 1.
			cardCount = garageDataManager.GetCarCardCount(cardNo) -  mCompoundCardDic[(int)cardNo];
			
			//선택할 수 있는 카드가 없다면.
			if (cardCount <= 0)
			{
				mIsEnableKey = true;
				return;
			}
			
			mCompoundCardDic[(int)cardNo]++;
		}
		else
		{
			cardCount = garageDataManager.GetCarCardCount(cardNo);
			if (cardCount <= 0)
			{
				mIsEnableKey = true;
				return;
			}
			
			mCompoundCardDic.Add((int)cardNo, 1);
		}
		
		mSelectedCompoundCard = cardNo;
		
		//카드 정보.
		game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(cardNo);
		
		DrawCarTypeIcon(this.spriteCompoundCardTypeIcon[0], this.spriteCompoundCardTypeIcon[1], gameCarInfo);
		
		// The list shows the count after this copy is taken.
		playerCardScrollList.ChangeItemCount(cardNo, cardCount - 1);
		
		//선택한 카드를 보내줌.
		GameObject cardItem = compoundViewObj[1].transform.Find("CardItem").gameObject;
		NGUITools.SetActive(cardItem, true);
		
		int IGrade = GarageDataManager.GetCarGrade(cardNo);
		
		UITexture icon = cardItem.transform.Find("Texture_Icon").GetComponent<UITexture>();
		
		StartCoroutine(LoadCarIcon(icon, cardNo.ToString()));

		UILabel label = cardItem.transform.Find("Label-Name").GetComponent<UILabel>();
		label.text = Localization.Localize(GarageDataManager.GetCarName(cardNo));
			
		UISprite cardType = cardItem.transform.Find("CardType").GetComponent<UISprite>();
		cardType.spriteName = GarageDataManager.GetCardBGName(cardNo);
			
		UISprite grade = cardItem.transform.Find("Grade").GetComponent<UISprite>();
		grade.spriteName = String.Format("popup_c{0}", IGrade - 1);
			
		// This writes to the slot array during the detail view, so SetCompoundPercent(false) can
		// read the new card's type. The slot itself is redrawn only in SelectCompoundCardComplete.
		compoundCardNoArray[mSelectCardIndex] = mSelectedCompoundCard;

		SetCompoundPercent(false);
		
		mIsEnableKey = true;
	}



	public void RemoveCompoundCardFromList()
	{
		if (mSelectedCompoundCard == 0)
		{
			return;
		}
		
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		if (mCompoundCardDic.ContainsKey((int)mSelectedCompoundCard))
		{
			mCompoundCardDic[(int)mSelectedCompoundCard]--;
			
			int cardCount = 0;
			if (mCompoundCardDic[(int)mSelectedCompoundCard] == 0)
			{
				mCompoundCardDic.Remove((int)mSelectedCompoundCard);
				
				cardCount = garageDataManager.GetCarCardCount(mSelectedCompoundCard);
			}
			else
			{
				cardCount = garageDataManager.GetCarCardCount(mSelectedCompoundCard) - mCompoundCardDic[(int)mSelectedCompoundCard];
			}
			
			GameObject cardItem = compoundViewObj[1].transform.Find("CardItem").gameObject;
			NGUITools.SetActive(cardItem, false);
			DrawCarTypeIcon(this.spriteCompoundCardTypeIcon[0], this.spriteCompoundCardTypeIcon[1], null);
			
			playerCardScrollList.ChangeItemCount(mSelectedCompoundCard, cardCount);
			compoundCardNoArray[mSelectCardIndex] = 0;
			
			mSelectedCompoundCard = 0;
		}
		
		SetCompoundPercent(false);
		
		mIsEnableKey = true;
	}


	public void RemoveCompoundCard1()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		// An empty slot holds 0, and 0 is never a key, so removing an empty slot changes nothing.
		if (mCompoundCardDic.ContainsKey(compoundCardNoArray[1]))
		{
			mCompoundCardDic[compoundCardNoArray[1]]--;
			
			if (mCompoundCardDic[compoundCardNoArray[1]] == 0)
			{
				mCompoundCardDic.Remove(compoundCardNoArray[1]);
			}
			
			compoundCardNoArray[1] = 0;
			compoundTypeArray[1] = -1;
			
			ShowCompoundCard(compoundObj[1], 1, 0);
		}

		
		mIsEnableKey = true;
	}
	
	public void RemoveCompoundCard2()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		if (mCompoundCardDic.ContainsKey(compoundCardNoArray[2]))
		{
			mCompoundCardDic[compoundCardNoArray[2]]--;
			
			if (mCompoundCardDic[compoundCardNoArray[2]] == 0)
			{
				mCompoundCardDic.Remove(compoundCardNoArray[2]);
			}
			
			compoundCardNoArray[2] = 0;
			compoundTypeArray[2] = -1;
            ShowCompoundCard(compoundObj[2], 2, 0);
		}
		
		mIsEnableKey = true;
	}
	
	/// <summary>
	/// 합성 카드 선택 패널 -> 합성 패널로 전환하기 전 처리.
	/// </summary>
	public void SelectCompoundCardComplete()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		mGarageState = GarageState.STATE_GARAGE_COMPOUND;
		
        playerCardScrollList.RemoveScrollList();
		
		NGUITools.SetActive(compoundViewObj[0], true);
		NGUITools.SetActive(compoundViewObj[1], false);
		
		// Returning with nothing picked leaves the earlier slot contents and the cost as they
		// were.
		if (mSelectedCompoundCard == 0)
		{
			mIsEnableKey = true;
			return;
		}
		
		if (mSelectCardIndex == 1)
		{
			ShowCompoundCard(compoundObj[1], 1, mSelectedCompoundCard);
		}
		else if (mSelectCardIndex == 2)
		{
			ShowCompoundCard(compoundObj[2], 2, mSelectedCompoundCard);
		}
		
		mSelectedCompoundCard = 0;
		
		//합성등급
		int grade = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);

		//비용.
		switch (grade)
		{
			case 1:
				mCost = DataManager.instance.gameConfigInfo.GetPropTable((short)PropType.AP_COMPOUND_P1_COST); break;
			case 2:
				mCost = DataManager.instance.gameConfigInfo.GetPropTable((short)PropType.AP_COMPOUND_P2_COST); break;
			case 3:
				mCost = DataManager.instance.gameConfigInfo.GetPropTable((short)PropType.AP_COMPOUND_P3_COST); break;
			case 4:
				mCost = DataManager.instance.gameConfigInfo.GetPropTable((short)PropType.AP_COMPOUND_P4_COST); break;
			case 5:
				mCost = DataManager.instance.gameConfigInfo.GetPropTable((short)PropType.AP_COMPOUND_P5_COST); break;
		}
		UILabel cost = compoundViewObj[0].transform.Find("Label-Cost").GetComponent<UILabel>();
		cost.text = String.Format("{0:n0}", mCost );
		
		mIsEnableKey = true;
	}

	
	public void StartCompound()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		
		mIsEnableKey = false;

		
		int materialCardCnt = 0;
		
		//선택된 카드 카운팅.
		foreach (KeyValuePair<int, int> cardInfo in mCompoundCardDic)
		{
			materialCardCnt += cardInfo.Value;
		}

		//기본카드밖에 선택이 안된 경우
		if (materialCardCnt == 1)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("DESC_COMPOSE_NE_TITLE"),	Localization.Localize("DESC_COMPOSE_NE_DESC"), Localization.Localize("OK"), 1 );
			return;
		}


		
		// 비용이 부족할 시,
		if(  mCost > playerMgrInstance.GetPlayerCoin() )
		{
			popupUIManager.OpenChoosePopup( Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"),Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"),Localization.Localize("OK"), Localization.Localize("CSUI_TITLE_CREW_SYSTEM"), 3);		
			return;
		}

		// The process display starts before the request is sent. ShowCompoundResult handles the
		// reply.
		SetCompoundProcess(materialCardCnt);
		
		//합성 요청.
		garageDataManager.RequestCompound(mCompoundCardDic, mCost);
	}

    public void ShowCompoundResult(short cardNo)
    {
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_COMPOUND);

        //선택된 카드 초기화.
        mSelectedCompoundCard = 0;
        mSelectCardNo = 0;
        // Both selection dictionaries are cleared, so the next OpenCompoundCard can Add the base
        // card again without a duplicate key.
        mCompoundCardDic.Clear();
        mSelectCardCountDic.Clear();
        mCost = 0;

        mCompoundResultCardNo = cardNo;

        NGUITools.SetActive(panelCompound.gameObject, false);
        NGUITools.SetActive(panelCompound.gameObject, false);
        NGUITools.SetActive(panelCompoundResult.gameObject, true);

        ShowCompoundEffect();
    }
    #endregion

}
