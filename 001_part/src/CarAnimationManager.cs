/*
 * Plays the garage reveal effect for one target car and then shows its stats. The flow is driven
 * by the static GarageDataManager.carAnimationEffectType (1 plays the exchange effect, 2 the build
 * effect, 0 nothing) and targetEffectCarNo. Once the atlas texture loads, popup and build-success
 * handlers are hooked and a white fade on whiteEffect[0] starts. Its finish callbacks hand over to
 * whiteEffect[1], then to the shine animation, and a frame after that to the result view in
 * resultObj[3]. mIsEnableKey gates the build button and is reopened by popup buttons and by the
 * result view. A successful build sets the type to 2 and replays the sequence, and CloseUI clears
 * the statics and tears everything down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using WrtSoundEffect;
using tellalix.protocol;

public class CarAnimationManager : MonoBehaviour
{
	public UIAtlas atlasGarageV2 = null;
	public UIPanel panelEffect = null;
	public GameObject[] resultObj = null;
	public UISprite[] whiteEffect = null;
	public UITexture texCarIcon = null;
	public UIButton[] btnResult = null;
	public Animation shineAnimation = null;
	public Camera effectCarmera = null;
	public ParticleSystem particleObj = null;

	/// <summary>
	/// Shared by every instance: it is looked up once in InitInstnace and reused afterwards, as is
	/// popupUIManager below.
	/// </summary>
	static GarageDataManager garageDataManager = null;
	GachaAnimationHandler shineAniHandler = null;

	/// <summary>
	/// True only while the shine stage runs; it guards ShineCarAnimationFinish so that skipping and
	/// the animation's own stop event finish the stage just once.
	/// </summary>
	bool isRunAnimation = false;
	bool isEnableBuild = false;
	bool isEnableOverLimit = false;
	
	/// <summary>
	/// Starts false, so BuildCar does nothing until a popup button or ShowResultInfoView sets it
	/// true; each build step clears it again so repeated taps are ignored.
	/// </summary>
	bool mIsEnableKey = false;
	static PopupUIManager popupUIManager = null;

	/// <summary>
	/// Copy of carAnimationEffectType taken in PlayEffect; the later stages read the static value
	/// instead.
	/// </summary>
	int effectType = 0;

	public UISprite[] carTypeIcon;
	public UILabel[] labelCarInfo;
	public UISlider[] sliderCarInfo;
	/// <summary>
	/// Multiplier for the speed label in ShowResultInfoView: 1 by default, and 0.62137 when Start
	/// sees the MPH setting on.
	/// </summary>
	float kpm_to_mph = 1.0f;

	void Start()
	{
		if (GameSettings.instance.MPH)
		{
			kpm_to_mph = 0.62137f;
		}
		StartCoroutine(LoadAtlas());
	}

	/// <summary>
	/// Initialisation waits until the atlas texture has finished loading and been assigned.
	/// </summary>
	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtalsTexture(atlasGarageV2, "DualGarageV2Atlas"));
		
		// 인스턴스를 초기화한다. 이 부분은 카드/차량 정보를 로드하고나서부터 진행되어야 한다.
		InitInstnace();

		InitCarAnimationManager();

		yield return null;
	}

	IEnumerator LoadAtalsTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName,
			(Texture2D texture) =>
			{
				atlas.spriteMaterial.mainTexture = texture;
			}));
	}

	void InitInstnace()
	{
		UIPanel uiPanel	   = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();

		if (popupUIManager == null) 
		{
			popupUIManager = uiPanel.GetComponent<PopupUIManager>();
		}

		if (garageDataManager == null)
		{
			garageDataManager = GarageDataManager.instance;
		}		
		// Subscribed here and removed only in CloseUI through RemoveDelegate, so the two lists
		// must stay paired.
		AddDelegate();
	}	

	void AddDelegate()
	{
		popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;
		garageDataManager.buildCardSuccess += ResultBuildCar;
	}

	void RemoveDelegate()
	{
		popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
		garageDataManager.buildCardSuccess -= ResultBuildCar;
	}

	void PushSinglePopupBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	void PushChoosePopupLeftBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	/// <summary>
	/// Popup type 13 is the build confirmation opened by BuildCar. The key flag is set true first
	/// because StartBuildCar returns early while it is false.
	/// </summary>
	void PushChoosePopupRightBtn(int popupType)
	{
		mIsEnableKey = true;

		if (popupType == 13)
		{
			StartBuildCar();
		}
	}

	void PushPopupCloseBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	void InitCarAnimationManager()
	{
        // Hides every stage and sets the first white sprite transparent and the second opaque so
        // the sequence can start over; ResultBuildCar relies on this to replay after a build.
        particleObj.gameObject.SetActive(false);
        particleObj.Stop();
        foreach(GameObject obj in resultObj)
        {
            obj.SetActive(false);
        }
		whiteEffect[0].alpha = 0;
		whiteEffect[1].alpha = 1;

		whiteEffect[0].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		whiteEffect[1].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

		PlayEffect();
	}

	void PlayEffect()
	{
		// 0 means no effect was requested; values other than 1 and 2 also fall through the switch
		// without playing anything.
		if (GarageDataManager.carAnimationEffectType == 0)
		{
			return;
		}

		effectType = GarageDataManager.carAnimationEffectType;

		switch (effectType)
		{
		case 1:
			PlayExchangeEffect();
			break;
		case 2:
			PlayBuildEffect();
			break;
		}
	}

	public void BuildCar()
	{
		if (mIsEnableKey == false)
		{
			return;
		}
		mIsEnableKey = false;

		string desc = string.Format(Localization.Localize("POPUP_BUILD_DESC"), Localization.Localize(GarageDataManager.GetCarName(GarageDataManager.targetEffectCarNo)));
		// The final argument 13 tags the popup so that PushChoosePopupRightBtn can recognise it
		// and start the build.
		popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_BUILD_TITLE"), desc, Localization.Localize("CANCEL"), Localization.Localize("OK"), 13);
	}

	void StartBuildCar()
	{
		if (mIsEnableKey == false)
		{
			return;
		}
		mIsEnableKey = false;

		// The reveal replays only when the data manager raises buildCardSuccess, which calls
		// ResultBuildCar.
		garageDataManager.RequestBuildCard(GarageDataManager.targetEffectCarNo);
	}

	void ResultBuildCar()
	{
		// Switches to the build effect and rebuilds the sequence from InitCarAnimationManager.
		GarageDataManager.carAnimationEffectType = 2;
		InitCarAnimationManager();
	}

	void SetCardInfo(short cardNo)
	{
		// The card view lives in resultObj[0]; its CardType and Grade children are looked up by
		// name on each call.
		UISprite cardType = resultObj[0].transform.Find("CardType").GetComponent<UISprite>();
		UISprite cardGrade = resultObj[0].transform.Find("Grade").GetComponent<UISprite>();

		// Card 0 shows a blank normal card with no grade or icon; PlayExchangeEffect uses this
		// before the real card is revealed.
		if (cardNo == 0)
		{
			cardType.spriteName = "card_normal";
			cardGrade.spriteName = string.Empty;
			texCarIcon.mainTexture = null;
		}
		else 
		{
			// Numbers ending in 2 get the special frame, e.g. 1232; any other last digit gets the
			// normal one.
			if (cardNo % 10 == 2)
			{
				cardType.spriteName = "card_special";
			}
			else
			{
				cardType.spriteName = "card_normal";
			}

			int grade = GarageDataManager.GetCarGrade(cardNo);
			// Grade sprites are zero-based: grade 3 maps to popup_c2.
			cardGrade.spriteName = string.Format("popup_c{0}", grade-1);
			
			// The icon loads asynchronously and is named after the card number.
			StartCoroutine(LoadCarIcon(cardNo.ToString()));	
		}
	}

	void SetCarInfo(short carNo)
	{
		UISprite wingIcon = resultObj[1].transform.Find("UniqueIcon").GetComponent<UISprite>();
		UISprite grade = resultObj[1].transform.Find("Grade").GetComponent<UISprite>();
		UILabel lvl = resultObj[1].transform.Find("Label-Lvl").GetComponent<UILabel>();

		wingIcon.gameObject.SetActive(true);
		lvl.text = "1";

		// The same last-digit rule as SetCardInfo picks the wing sprite.
		if (carNo % 10 == 2)
		{
			wingIcon.spriteName = "grge_sell_count_wing_sp";
		}
		else
		{
			wingIcon.spriteName = "grge_sell_count_wing_nm";

		}

		int gradeNum = GarageDataManager.GetCarGrade(carNo);
		int ovlMaxCount = garageDataManager.GetCarMaxOverLimitCount(carNo);
		int ovlCurCount = garageDataManager.GetCarOverLimitCount(carNo);
		grade.spriteName = string.Format("popup_c{0}", gradeNum-1);

		// Three slots: slot i+1 is shown only when the maximum count reaches it, and is blue when
		// the current count reaches it too. With max 2 and current 1, slot 1 is blue, slot 2 empty
		// and slot 3 hidden.
		for (int i=0; i<3; i++)
		{
			string path = string.Format("UI-OverLimit/OverLimit{0}", i+1);
			UISprite ovlCount = resultObj[1].transform.Find(path).GetComponent<UISprite>();

			if (ovlMaxCount >= i+1)
			{
				ovlCount.gameObject.SetActive(true);
				if (ovlCurCount >= i+1)
				{
					ovlCount.spriteName = "grge_sell_count_blue";
				}
				else
				{
					ovlCount.spriteName = "grge_sell_count_non";
				}
			}
			else
			{
				ovlCount.gameObject.SetActive(false);
			}
		}
	}

	IEnumerator LoadCarIcon(string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", fileName,
			(Texture2D texture) =>
			{
				// Skips the assignment if the texture component is gone by the time loading
				// finishes.
				if (texCarIcon != null)
				{
					texCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					texCarIcon.mainTexture = texture;
					texCarIcon.gameObject.SetActive(true);
				}
			}));
	}

	void PlayExchangeEffect()
	{
		// Exchange starts from the blank card; WhiteEffectFinish swaps in the real card once the
		// first fade ends.
		SetCardInfo(0);
		resultObj[0].SetActive(true);
        whiteEffect[0].gameObject.SetActive(true);
		whiteEffect[0].gameObject.GetComponent<TweenAlpha>().Play(true);
	}

	void PlayBuildEffect()
	{
		SetCardInfo(GarageDataManager.targetEffectCarNo);
		SetCarInfo(GarageDataManager.targetEffectCarNo);
		resultObj[0].SetActive(true);
		whiteEffect[0].gameObject.SetActive(true);
		whiteEffect[0].gameObject.GetComponent<TweenAlpha>().Play(true);
	}	

	/// <summary>
	/// Public so the first tween can call it when it finishes: hides the first white layer, starts
	/// the second, and updates the view underneath according to the effect type.
	/// </summary>
	public void WhiteEffectFinish()
	{
		whiteEffect[0].gameObject.SetActive(false);		
		whiteEffect[1].gameObject.SetActive(true);		
		whiteEffect[1].gameObject.GetComponent<TweenAlpha>().Play(true);	

		if (GarageDataManager.carAnimationEffectType == 1)
		{
			SetCardInfo(GarageDataManager.targetEffectCarNo);
		}

		else if (GarageDataManager.carAnimationEffectType == 2)
		{
			// Build swaps the card view for the car view.
			resultObj[0].SetActive(false);
			resultObj[1].SetActive(true);
		}
	}

	/// <summary>
	/// Ends the second white fade and moves on to the shine stage.
	/// </summary>
	public void WhiteEffectReverseFinish()
	{
		whiteEffect[1].gameObject.SetActive(false);
		StartShineEffect();
	}

	public void StartShineEffect()
	{
		if (shineAniHandler == null)
		{
			shineAniHandler = shineAnimation.GetComponent<GachaAnimationHandler>();
		}
		// Subscribes on each run; ShineCarAnimationFinish unsubscribes and drops the handler, so
		// the next run looks it up again.
		shineAniHandler.stopAnimation += ShineCarAnimationFinish;
		// The effect camera sits at depth 1 during the shine and is set back to -1 when it ends.
		effectCarmera.depth = 1;
		resultObj[2].SetActive(true);		
		UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYSPR);	
		isRunAnimation = true;
	}

	public void SkipAnimation()
	{
		if (isRunAnimation == false)
		{
			return;
		}

		ShineCarAnimationFinish();
	}

	/// <summary>
	/// Reached from the animation's stop event or from SkipAnimation; the flag check turns the
	/// second arrival into a no-op.
	/// </summary>
	void ShineCarAnimationFinish()
	{
		if (isRunAnimation == false)
		{
			return;
		}
		isRunAnimation = false;

		if (shineAniHandler != null)
		{
			shineAniHandler.stopAnimation -= ShineCarAnimationFinish;
		}
		effectCarmera.depth = -1;
		shineAniHandler = null;
		StartCoroutine(WaitDisable());
	}
	
	IEnumerator WaitDisable()
	{
		// Waits for the end of the frame before switching to the result view and hiding the shine
		// object.
		yield return new WaitForEndOfFrame();

		if (GarageDataManager.carAnimationEffectType == 1)
		{
			ShowResult(false);
		}

		else if (GarageDataManager.carAnimationEffectType == 2)
		{
			ShowResult(true);
		}
		resultObj[2].SetActive(false);
	}

	void ShowResult(bool isCar)
	{
		ShowResultInfoView(isCar);

		resultObj[3].SetActive(true);

        particleObj.gameObject.SetActive(true);
        particleObj.Play();
	}

	void ShowResultInfoView(bool isCar)
	{
		short carNo = GarageDataManager.targetEffectCarNo;
		// Both card variants share the car number's tens: car 1234 gives card 1231 and special
		// card 1232.
		short cardNo = (short)((carNo/10*10)+1);
		short cardSpecialNo = (short)((carNo/10*10)+2);
		
		player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(GarageDataManager.targetEffectCarNo);
		game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(GarageDataManager.targetEffectCarNo);
		
		if (isCar == false)
		{
			btnResult[0].gameObject.SetActive(false);

			// The exchange result shows button 1 only when the player owns neither variant.
			if (garageDataManager.IsExistCar(cardNo) == false && garageDataManager.IsExistCar(cardSpecialNo) == false)
			{
				btnResult[1].gameObject.SetActive(true);
			}
			else
			{
				btnResult[1].gameObject.SetActive(false);
			}
			btnResult[2].gameObject.SetActive(true);

		}
		else 
		{
			btnResult[0].gameObject.SetActive(true);
			btnResult[1].gameObject.SetActive(false);
			btnResult[2].gameObject.SetActive(false);
		}

		string typeIcon = string.Empty;

		UILabel labelCarName = resultObj[3].transform.Find("Label-CardName").GetComponent<UILabel>();
		labelCarName.text = Localization.Localize(GarageDataManager.GetCarName(carNo));

		int level = 0;
		int targetMaxLevel = 0;

		Dictionary<short, game_car_level_stat_info> InfoTable = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();

		int maxLevel = garageDataManager.GetFullMaxLevel(carNo);

		if (playerCarInfo != null)
		{
			// With player data, property 324 picks the stat row and property 325 fills the first
			// slider and label; without player data, both use the full max level.
			level = playerCarInfo.GetPropTable(324);
			targetMaxLevel = playerCarInfo.GetPropTable(325);			
		}
		else
		{
			level = maxLevel;
			targetMaxLevel = maxLevel;
		}

		game_car_level_stat_info info;
		// The Dictionary indexer throws if the level has no row in the table.
		info = InfoTable[(short)level];
		sliderCarInfo[0].value = (float)targetMaxLevel / maxLevel;
		sliderCarInfo[1].value = info.GetPropTable(449) / 3500.0f;
		sliderCarInfo[2].value = info.GetPropTable(450) / 100.0f;
		labelCarInfo[0].text = string.Format("{0:n0}", targetMaxLevel);
		labelCarInfo[1].text = string.Format("{0:n0}", info.GetPropTable(449) * kpm_to_mph / 12);
		labelCarInfo[2].text = string.Format("{0:n0}", info.GetPropTable(450));

		// Each figure averages three properties with integer division and is shown minus 100: 150,
		// 160 and 170 average to 160, giving 60 and a slider value of 60/120 = 0.5.
		int accelType = (info.GetPropTable(441)
		                 + info.GetPropTable(442)
		                 + info.GetPropTable(443)) / 3;
		int onOffAccel = (info.GetPropTable(444)
		                  + info.GetPropTable(445)
			              + info.GetPropTable(446)) / 3;

		labelCarInfo[3].text = string.Format("{0:n0}", accelType - 100);
		sliderCarInfo[3].value = (accelType - 100) / 120.0f;
		labelCarInfo[4].text = string.Format("{0:n0}", onOffAccel - 100);
		sliderCarInfo[4].value = (onOffAccel - 100) / 150.0f;

		// Codes 0, 1, 2 and 3 are collected in the order of properties 472, 474, 473 and 475.
		List<int> typeInfo = new List<int>();
		if (gameCarInfo.GetPropTable(472) == 1)
		{
			typeInfo.Add(0);
		}
		if (gameCarInfo.GetPropTable(474) == 1)
		{
			typeInfo.Add(1);
		}
		if (gameCarInfo.GetPropTable(473) == 1)
		{
			typeInfo.Add(2);
		}
		if (gameCarInfo.GetPropTable(475) == 1)
		{
			typeInfo.Add(3);
		}

		// Both icons default to the -1 sprite, which stays when the car has fewer types.
		carTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
		carTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);

		for (int i=0; i<typeInfo.Count; i++)
		{
			// The first type sets icon 0 and its own label. Each later type overwrites icon 1 and
			// switches to a combined label, the rain one when that type is 1 or 3. With no types,
			// typeIcon stays string.Empty.
			if (i == 0)
			{
				carTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeInfo[i]);

				switch (typeInfo[i])
				{
				case 0:
					typeIcon = "ONROAD";
					break;
				case 1:
					typeIcon = "ONROAD_RAIN";
					break;
				case 2:
					typeIcon = "OFFROAD";
					break;
				case 3:
					typeIcon = "OFFROAD_RAIN";
					break;
				}
			}
			else 
			{
				carTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeInfo[i]);
				if (typeInfo[i] == 1 || typeInfo[i] == 3)
				{
					typeIcon = "ON_OFF_ROAD_RAIN";
				}
				else 
				{
					typeIcon = "ON_OFF_ROAD";
				}
			}
		}

		UILabel labelCarType = resultObj[3].transform.Find("Label-CardType").GetComponent<UILabel>();
		labelCarType.text = Localization.Localize(typeIcon);

		UILabel labelCarAcceleType = resultObj[3].transform.Find("Label-CardAcceleType").GetComponent<UILabel>();
		SetAccelType(labelCarAcceleType, info);

		// Opens the key gate so BuildCar responds once the result is shown.
		mIsEnableKey = true;
	}


	void SetAccelType(UILabel label, game_car_level_stat_info info)
	{
		List<int> sort = new List<int>();

		int onroad = info.GetPropTable(444);
		int offroad = info.GetPropTable(445);
		int rain = info.GetPropTable(446);

		sort.Add(onroad);
		sort.Add(offroad);
		sort.Add(rain);

		// Sorting finds the largest of the three values; on ties property 445 wins, then 444, then
		// 446. For 150, 150 and 120 the label is ACCELTYPE_INFO2.
		sort.Sort();

		int maxValue = sort[2];

		string accelType = string.Empty;

		if (maxValue == offroad)
		{
			accelType = "ACCELTYPE_INFO2";
		}
		else if (maxValue == onroad)
		{
			accelType = "ACCELTYPE_INFO1";
		}
		else 
		{
			accelType = "ACCELTYPE_INFO3";
		}

		label.text = Localization.Localize(accelType);
	}

	public void CloseUI()
	{
		// Clearing the statics stops a later instance from replaying this effect.
		GarageDataManager.carAnimationEffectType = 0;
		GarageDataManager.targetEffectCarNo = 0;

		RemoveDelegate();
		if (GameObject.Find("Message(Clone)") != null)
		{
			GameObject.Find("Message(Clone)").GetComponent<MessageUIManager>().CloseCarEffect();
		}
		NGUITools.Destroy(gameObject);
		// Releases the shared atlas texture and clears the reference so the next load starts from
		// an empty material.
		Resources.UnloadAsset(atlasGarageV2.spriteMaterial.mainTexture);
		atlasGarageV2.spriteMaterial.mainTexture = null;
	}
}
