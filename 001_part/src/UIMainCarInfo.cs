/*
 * Fills an info panel for one car number and runs the over-limit flow for that car. ShowInfo reads
 * player and game tables from GarageDataManager and sets the level, speed, horse power, cornering
 * and acceleration labels and sliders, the trait icons and up to three over-limit slots. The
 * number last passed to ShowInfo is kept in m_carNo, and OpenTuningCar, OpenLimitOverPopup and
 * StartOverLimit all act on it. OpenLimitOverPopup works out the cost and which card is spent and
 * stores them in m_cost and m_useUniqueCard, which StartOverLimit then sends. EndOverLimit takes
 * the result, moves lineup slots to the unique number when needed and redraws through ShowInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMainCarInfo : MonoBehaviour
{

    public UILabel labelCarLv;				// KMH, Lv.

	/// <summary>
	/// ShowInfo indexes this array by grade minus one and hides its first six entries, so it needs
	/// at least six elements.
	/// </summary>
	public UISprite[] spriteGrade;			// S, A, B, C, D
    public UISprite spriteCarAttribLeft;	// one , two side
    public UISprite spriteCarAttribRight;	// front, rear head

    public UILabel labelCarName;			// Card name

    /// <summary>
    /// ShowInfo fills index 0 with max level, 1 with top speed, 2 with horse power, 3 with
    /// cornering and 4 with accelerate.
    /// </summary>
    public UILabel[] labelCarSpec;
    public UISlider sliderAccelerate;				// accelerate  rare label
    public UISlider sliderCornering;				// cornering
    /// <summary>
    /// Index 0 is level, 1 is top speed and 2 is horse power.
    /// </summary>
    public UISlider[] sliderCarInfo;				// labelCarSpec
    
	public GameObject m_goLimitOverBtn;
	
    /// <summary>
    /// Set by ShowInfo, and replaced by the unique number in EndOverLimit when a unique card was
    /// spent.
    /// </summary>
    private short    m_carNo;
    /// <summary>
    /// Set only by OpenLimitOverPopup and read by StartOverLimit, so it stays 0 until that popup
    /// has computed a cost.
    /// </summary>
    private int      m_cost;
    /// <summary>
    /// Chosen in OpenLimitOverPopup; EndOverLimit also reads it to decide whether the car number
    /// changes.
    /// </summary>
    private bool     m_useUniqueCard;
    /// <summary>
    /// Null until Start runs, so the popup handlers below need Start to have run first.
    /// </summary>
    private PopupUIManager popupUIManager;

    // Use this for initialization
    void Start () 
    {
        // An object named "Panel-Popup" must exist when Start runs.
        UIPanel myPopupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = myPopupPanel.GetComponent<PopupUIManager>();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Shows the info.
    /// </summary>
    /// <param name="carNo">Car no.</param>
    public void ShowInfo(short carNo)
    {
        // The number is stored before the ownership check, so the tuning and over-limit handlers
        // still see it for a car that is not owned (and then return early).
        m_carNo = carNo;
        // For a car that is not owned, both halves are hidden, every slider is emptied and every
        // spec label is hidden, and the method stops before any table lookup.
        if (!GarageDataManager.instance.IsExistCar(carNo))
        {
            transform.Find("CarInfo_top").gameObject.SetActive(false);
            transform.Find("CarInfo_bot").gameObject.SetActive(false);

            sliderAccelerate.value  = 0;
            sliderCornering.value   = 0;

            for (int i = 0; i < sliderCarInfo.Length; i++)
            {
                sliderCarInfo[i].value = 0;
            }

            for (int i = 0; i < labelCarSpec.Length; i++)
            {
                labelCarSpec[i].gameObject.SetActive(false);
            }

            return;
        }

        transform.Find("CarInfo_top").gameObject.SetActive(true);
        // Labels from index 1 on are shown again; index 0 only gets new text further down.
        for (int i = 1; i < labelCarSpec.Length; i++)
        {
            labelCarSpec[i].gameObject.SetActive(true);
        }
        transform.Find("CarInfo_bot").gameObject.SetActive(true);

        
        // All grade sprites are hidden first, so only the one for this car is left on.
        for (int i = 0 ; i < 6 ; i++)
        {
            spriteGrade[i].gameObject.SetActive(false);
        }
        
        int curLevelDecimal = GarageDataManager.instance.GetPlayerCarInfo(carNo).GetPropTable(tellalix.protocol.player_car_info.info.level_decimal);
		// Integer division by 1000 gives the grade; for example, 3042 gives 3, which turns on
		// spriteGrade[2].
		int cardGrade = carNo / 1000;			// 등급
        spriteGrade[cardGrade-1].gameObject.SetActive(true);

		// 차량 레벨 항목들
        tellalix.protocol.game_car_info ginfo = GarageDataManager.instance.GetGameCarInfo(carNo);
        int curLevelLimit = 0;

        Dictionary<short, tellalix.protocol.game_car_level_limit_info> levelLimitTable = ginfo.GetLevelLimitTableInfo().GetLevelLimitTable();
        tellalix.protocol.game_car_level_limit_info linfo = null;
        // The limit ends up as the value of the last pair the enumeration visits. An empty table
        // leaves linfo null and the limit at 0.
        foreach (KeyValuePair<short, tellalix.protocol.game_car_level_limit_info> lit in levelLimitTable)
        {
            linfo = lit.Value;
            curLevelLimit = linfo.GetPropTable(tellalix.protocol.game_car_level_limit_info.info.level_limit);
        }

        // A stored level of 0 is shown as the limit level, and that level is also the key for the
        // stat row below.
        if (curLevelDecimal == 0)
        {
            curLevelDecimal = (short)curLevelLimit;
        }
        labelCarLv.text = curLevelDecimal.ToString();           // Lv

        Dictionary<short, tellalix.protocol.game_car_level_stat_info> levelStatTable = ginfo.GetLevelStatTableInfo().GetLevelStatTable();
        // The dictionary indexer throws KeyNotFoundException if the table has no row for this
        // level.
        tellalix.protocol.game_car_level_stat_info stat_info = levelStatTable[(short)curLevelDecimal];

        // MAX Lv
        if (linfo != null)
        {
            // The MAX Lv label is blank only when the limit table was empty.
            labelCarSpec[0].text = string.Format("{0:n0}", curLevelLimit);       // MAX Lv	
        }
        else
        {
            labelCarSpec[0].text = string.Empty;         // MAX Lv
        }


        // Only the speed label is converted to miles; the top speed slider below is not. For
        // example, speed_max 3000 shows 250 in km/h mode, and in MPH mode 3000 * 0.62137 / 12 =
        // 155.3, shown as 155.
        float convertUnit = 1.0f;
		if(GameSettings.instance.MPH)
		{
			convertUnit = 0.62137f;
		}
		labelCarSpec[1].text = string.Format("{0:n0}", (int)((float)stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.speed_max) * convertUnit / 12.0f));										// MAX  KMH
		
        labelCarSpec[2].text = string.Format("{0:n0}", stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.horse_power));		        // Horse Power

		// This is the ratio of level to limit; for example, level 30 of 40 gives 0.75.
		sliderCarInfo[0].value = (float)curLevelDecimal / (float)curLevelLimit;											// Lv. slider
		// The slider reaches 1.0 when speed_max / 12 equals 291.67, that is at speed_max 3500; a
		// speed_max of 3000 gives 250 / 291.67 = 0.857.
		sliderCarInfo[1].value = ((float)stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.speed_max) / 12.0f) / 291.666666666667f;		// Top Speed slider
		// A horse power of 100 gives 1.0, and 50 gives 0.5.
		sliderCarInfo[2].value = (float)stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.horse_power) / 100.0f;			// Horse Power slider

        // This is the integer average of three stats, with 100 taken off for display. For example,
        // 160, 170 and 181 give 511 / 3 = 170, so the label shows 70 and the slider 70 / 120 =
        // 0.583.
        int corneringValue = (stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.cornering_speed)
                + stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.steadiness)
                + stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.straight_line)) / 3;

		labelCarSpec[3].text = string.Format("{0:n0}", corneringValue - 100);												// Cornering
        sliderCornering.value = (float)(corneringValue - 100) / 120.0f;														// Cornering Slider = 마지막숫자


		// Same scheme as cornering, but the slider divides by 150; for example, an average of 175
		// shows 75 and a slider of 0.5.
		int accelerateValue = (stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.coming_out)
				+ stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.uphill_gradient)
				+ stat_info.GetPropTable(tellalix.protocol.game_car_level_stat_info.info.robust)) / 3;

		labelCarSpec[4].text = string.Format("{0:n0}", accelerateValue - 100);												// Accelerate
        sliderAccelerate.value =  (float)(accelerateValue - 100) / 150.0f;													// Accelerate Slider = 마지막 숫자

        labelCarName.text = GarageDataManager.GetCardName(carNo);												// CarName

        // Trait codes are added in a fixed order: 0 urban, 1 highway, 2 mountain, 3 four-wheel.
        List<int> speacialCarType = new List<int> { };

        if (ginfo.GetPropTable(tellalix.protocol.game_car_info.info.only_urban) == 1)
            speacialCarType.Add(0);
        if (ginfo.GetPropTable(tellalix.protocol.game_car_info.info.only_highway) == 1)
            speacialCarType.Add(1);
        if (ginfo.GetPropTable(tellalix.protocol.game_car_info.info.only_mountain) == 1)
            speacialCarType.Add(2);
        if (ginfo.GetPropTable(tellalix.protocol.game_car_info.info.four_wheel) == 1)
            speacialCarType.Add(3);	

        spriteCarAttribRight.gameObject.SetActive(false);
        spriteCarAttribLeft.gameObject.SetActive(false);

        // The first trait sets the left icon by its code and the right icon to the special-car
        // image; each later trait overwrites both, so the last trait decides. For example, urban
        // plus mountain ends with urban on the left and mountain on the right, and highway plus
        // four-wheel ends with highway and join.
        for (int i = 0; i < speacialCarType.Count; i++)
        {
           
            // If the car has no traits, the icons stay hidden.
            if (i == 0)
            {
                spriteCarAttribRight.gameObject.SetActive(true);
                spriteCarAttribLeft.gameObject.SetActive(true);

                switch (speacialCarType[i])
                {
                case 0:
                    spriteCarAttribLeft.spriteName = "comm_trac_m_info3";	// Urban image
                    break;
                case 1:
                    spriteCarAttribLeft.spriteName = "comm_trac_m_info1";   // Highway image
                    break;
                case 2:
                    spriteCarAttribLeft.spriteName = "comm_trac_m_info2";   // Mountain image
                    break;
                case 3:
                    spriteCarAttribLeft.spriteName = "comm_trac_m_info0";   // Join
                    break;
                }
                
                spriteCarAttribRight.spriteName = "comm_trac_m_info6";        // Speacial Car image			
            }
            else
            {
                spriteCarAttribRight.gameObject.SetActive(true);
                spriteCarAttribLeft.gameObject.SetActive(true);
                if (speacialCarType[i] == 1 || speacialCarType[i] == 3)
                {
                    spriteCarAttribLeft.spriteName = "comm_trac_m_info1";		// Highway image
                    spriteCarAttribRight.spriteName = "comm_trac_m_info0";      // Join
                }
                else
                {
                    spriteCarAttribLeft.spriteName = "comm_trac_m_info3";       // Urban image
                    spriteCarAttribRight.spriteName = "comm_trac_m_info2";      // Mountain image
                }
            }
        }

        // The icon name comes from the car number; the check below compares it with the winged
        // name to decide whether the extra unique marker shows.
        UISprite overlimitIcon = transform.Find("CarInfo_top/UI-CarInfo/UniqueCarIcon").GetComponent<UISprite>();
        overlimitIcon.spriteName = GarageDataManager.GetScrollCardIconName(carNo);

		int maxOverLimitCnt      = GarageDataManager.instance.GetCarMaxOverLimitCount(carNo);
		int curOverLimitCnt      = GarageDataManager.instance.GetCarOverLimitCount(carNo);

        // Both numbers of a series map to the same pair; for example, 3041 and 3042 both give
        // normal 3041 and unique 3042.
        int normalCarNo          = (carNo / 10 * 10) + 1;
        int uniqueCarNo          = (carNo / 10 * 10) + 2;

        int normalCarCardCnt     = GarageDataManager.instance.GetCarCardCount((short)normalCarNo);
        int uniqueCarCardCnt     = GarageDataManager.instance.GetCarCardCount((short)uniqueCarNo);

        int enableOverLimitCount = GarageDataManager.instance.GetCarEnableOverLimit(carNo);

        GameObject uniqueMax = transform.Find("CarInfo_top/UI-CarInfo/UniqueCarIconEx").gameObject;
        // Hidden on every call, and turned on again only by the full-slots check in the loop.
        NGUITools.SetActive(uniqueMax, false);

        bool isShowEnableEffect = false;
        // The loop goes over three slot objects, OverLimit1 to OverLimit3. Slots past the card's
        // max are hidden. Slots up to the current count are filled blue, with their tween reset
        // and stopped. The first open slot, only when an over-limit is currently possible, gets a
        // coloured mark and a pulsing alpha tween, and isShowEnableEffect limits that to one slot.
        // For example, with max 3, current 1 and enable above 0, slot 1 is blue, slot 2 pulses and
        // slot 3 shows only its background.
        for (int i = 0 ; i < 3 ; i++)
        {
            string binimageName = string.Format("CarInfo_top/UI-CarInfo/UI-OverLimit/OverLimit{0}", (i + 1));
            GameObject overLimitImage = transform.Find(binimageName).gameObject;
            overLimitImage.SetActive(true);

            UISprite background = overLimitImage.gameObject.transform.Find("Background").GetComponent<UISprite>();
            UISprite checkMark  = overLimitImage.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();

			if (maxOverLimitCnt >= (i+1))
			{
                NGUITools.SetActive(background.gameObject, true);
                // Cleared on each pass, so an open slot without a mark shows only its background.
                checkMark.spriteName = string.Empty;
                if (curOverLimitCnt >= (i + 1))
                {
                    checkMark.spriteName = "grge_sell_count_blue";
                    checkMark.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    checkMark.gameObject.GetComponent<TweenAlpha>().enabled = false;

                    // This passes only on the last filled slot when all available slots are
                    // filled, the icon is the winged one and a unique card is held.
                    if (maxOverLimitCnt == curOverLimitCnt && curOverLimitCnt == (i + 1) && overlimitIcon.spriteName == "grge_sell_count_wing_nm")
                    {
                        if (uniqueCarCardCnt > 0)
                        {
                            NGUITools.SetActive(uniqueMax, true);
                        }
                    }
                }
                else if ((enableOverLimitCount > 0) && (!isShowEnableEffect))
                {
                    // On the unique car (number ending in 2) a held normal card is shown in blue
                    // first, otherwise a unique card in orange; the normal car prefers orange.
                    // This is the same preference OpenLimitOverPopup uses to pick the card.
                    if ((carNo % 10) == 2)
                    {
                        if (normalCarCardCnt > 0)
                        {
                            checkMark.spriteName = "grge_sell_count_blue";
                        }
                        else if (uniqueCarCardCnt > 0)
                        {
                            checkMark.spriteName = "grge_sell_count_orange";
                        }
                    }
                    else
                    {
                        if (uniqueCarCardCnt > 0)
                        {
                            checkMark.spriteName = "grge_sell_count_orange";
                        }
                        else if (normalCarCardCnt >0)
                        {
                            checkMark.spriteName = "grge_sell_count_blue";
                        }
                    }

                    isShowEnableEffect = true;
                    checkMark.gameObject.GetComponent<TweenAlpha>().enabled = true;
                    checkMark.gameObject.GetComponent<TweenAlpha>().PlayForward();
                }
			}
			else
			{
                // Slots beyond the card's max over-limit count are hidden as a whole.
                NGUITools.SetActive(overLimitImage, false);
			}
		}
    }

	/// <summary>
	/// Opens the tuning menu for m_carNo unless the car is not owned or is already at its max
	/// level.
	/// </summary>
	public void OpenTuningCar()
    {
        if (!GarageDataManager.instance.IsExistCar(m_carNo))
        {
            return;
        }

        tellalix.protocol.player_car_info pInfo	= GarageDataManager.instance.GetPlayerCarInfo(m_carNo);
        int playerCarLv  = pInfo.GetPropTable(tellalix.protocol.player_car_info.info.level_decimal);
		int playerCarMaxLv = pInfo.GetPropTable(tellalix.protocol.player_car_info.info.level_max_decimal);
		int cardMaxOverLimitCount = GarageDataManager.instance.GetCarMaxOverLimitCount(m_carNo);
		int carOverLimitCount = GarageDataManager.instance.GetCarOverLimitCount(m_carNo);
		int cardGrade     		= GarageDataManager.GetCarGrade(m_carNo);				// 등급
		
		// At max level the menu is not opened. Message 2 is shown when over-limits remain (a
		// non-zero max above the current count), and message 1 otherwise.
		if (playerCarLv >= playerCarMaxLv)
		{
			if (cardMaxOverLimitCount != 0 && cardMaxOverLimitCount > carOverLimitCount)
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);
			}
			else
			{
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC1"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);
			}
			return;
		}

        // The car number is written to the static field before the menu is opened from the main UI
        // object found by name.
        GarageDataManager.tuningCarNoFromMain = m_carNo;

		UIMain mainUI = GameObject.Find("Main(Clone)").GetComponent<UIMain>();
        mainUI.OpenGarageTuningMenu();
    }

    /// <summary>
    /// Decides whether an over-limit can run and shows either a refusal or a confirm popup with the
    /// cost. It also leaves m_cost and m_useUniqueCard set for StartOverLimit.
    /// </summary>
    public void OpenLimitOverPopup()
    {
        if (!GarageDataManager.instance.IsExistCar(m_carNo))
        {
            return;
        }

        int normalCarNo             = (m_carNo / 10 * 10) + 1;
        int uniqueCarNo             = (m_carNo / 10 * 10) + 2;

        int normalCarCardCnt        = GarageDataManager.instance.GetCarCardCount((short)normalCarNo);
        int uniqueCarCardCnt        = GarageDataManager.instance.GetCarCardCount((short)uniqueCarNo);
        int jokerCardCnt            = GarageDataManager.instance.GetJokerCardCount(m_carNo);

        // 승급 감소량 검사(크루)
        int curActiveSlotIdx        = 0;
        int cardCrewId              = 0;
        tellalix.protocol.game_crew_level_stat_info crewInfo = null;
        // Key 690 is the engineer (a crew number); the row of his level in his level stat table
        // gives the reduction. With no engineer, crewInfo stays null and the reduction is 0.
        foreach (KeyValuePair<short, int> kit in CrewDataManager.instance.playerCrewSetInfo.GetPropTable())
        {
            if (kit.Key == 690 && kit.Value != 0)
            {
                curActiveSlotIdx = kit.Value;
                // The crew_lv value read from the player crew is used as the key into the level
                // stat table; a missing key there throws.
                tellalix.protocol.player_crew_info pcInfo = CrewDataManager.instance.playerCrewInfo[(short)curActiveSlotIdx];
                cardCrewId = pcInfo.GetPropTable(tellalix.prop.crew_lv);
                tellalix.protocol.game_crew_info gcInfo = CrewDataManager.instance.gameCrewInfo[(short)curActiveSlotIdx];
                tellalix.protocol.game_crew_level_stat_table_info lsInfo = gcInfo.GetLevelStatTableInfo();
                crewInfo =  lsInfo.GetLevelStatTable()[(short)cardCrewId];
            }
        }

        int cardGrade       = GarageDataManager.GetCarGrade(m_carNo);				// 등급
        int enableOverLimitCount = GarageDataManager.instance.GetCarEnableOverLimit(m_carNo);

        // Grade 1 cards are refused before any cost is computed.
        if (cardGrade == 1)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_GRADE_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);
            return;
        }

        // Picks which card is used up. If neither card is held, no unique card is used.
        m_useUniqueCard = false;
        // On the unique car a normal card is preferred; on the normal car a unique card is
        // preferred.
        if (m_carNo == uniqueCarNo)
        {
            if (normalCarCardCnt > 0)
            {
                m_useUniqueCard = false;
            }
            else if (uniqueCarCardCnt > 0)
            {
                m_useUniqueCard = true;
            }
        }
        else
        {
            if (uniqueCarCardCnt > 0)
            {
                m_useUniqueCard = true;
            }
            else if (normalCarCardCnt > 0)
            {
                m_useUniqueCard = false;
            }
        }

        // 승급 가능 카드가 없을 때
        if (enableOverLimitCount == 0)
        {
            // 유니크가 최대 카드 이면서 일반카드를 보유 하고 있을 때
            if (m_carNo == normalCarNo && uniqueCarCardCnt > 0)
            {
                // The crew reduction is passed as the second argument, and is 0 without an
                // engineer. The cost here is priced on the unique number.
                if (crewInfo != null)
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost((short)uniqueCarNo, crewInfo.GetPropTable(tellalix.protocol.game_crew_level_stat_info.info.over_limit_cost));
                }
                else
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost((short)uniqueCarNo, 0);
                }

                string confirmMsg2 = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_MAX_DESC"), m_cost);
                popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), confirmMsg2, Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OverLimitUsingJokerOrNormal);
            }
            else
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_MAX_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);
            }
            return;
        }

        // At least one normal, joker or unique card is needed. The cost is priced on the unique
        // number if a unique card is held, otherwise on the normal number, otherwise on m_carNo
        // when only jokers are held.
        if (normalCarCardCnt > 0 || jokerCardCnt > 0 || uniqueCarCardCnt > 0)
        {
            string confirmMsg1 = string.Empty;
            if (uniqueCarCardCnt > 0)
            {
                if (crewInfo != null)
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost((short)uniqueCarNo, crewInfo.GetPropTable(tellalix.protocol.game_crew_level_stat_info.info.over_limit_cost));
                }
                else
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost((short)uniqueCarNo, 0);
                }

                // A different text is used when a unique card would be spent on the normal car.
                if (m_carNo == normalCarNo)
                {
                    confirmMsg1 = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_DESC"), m_cost);
                }
                else
                {
                    confirmMsg1 = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), m_cost);
                }
            }
            else if (normalCarCardCnt > 0)
            {
                if (crewInfo != null)
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost((short)normalCarNo, crewInfo.GetPropTable(tellalix.protocol.game_crew_level_stat_info.info.over_limit_cost));
                }
                else
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost((short)normalCarNo, 0);
                }

                confirmMsg1 = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), m_cost);
            }
            else
            {
                if (crewInfo != null)
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost(m_carNo, crewInfo.GetPropTable(tellalix.protocol.game_crew_level_stat_info.info.over_limit_cost));
                }
                else
                {
                    m_cost = GarageDataManager.instance.GetOverLimiteCost(m_carNo, 0);
                }

                confirmMsg1 = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), m_cost);
            }

            popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), confirmMsg1, Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OverLimitUsingJokerOrNormal);
        }
        else
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_DISABLE_DESC"), Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);
        }
    }

    public void StartOverLimit()
    {
        // The handler is subscribed before the request is sent, and EndOverLimit removes it
        // itself, so each request gets one handling.
        GarageDataManager.instance.overLimitResultSuccess += EndOverLimit;
        GarageDataManager.instance.StartOverLimiteCar(m_carNo, m_cost, false, m_useUniqueCard);
    }

    void EndOverLimit(bool isUnique)
    {
        // When a unique card was spent, every lineup slot holding this car (normal and rain,
        // on-load and off-load) moves to the unique number, for example 3041 to 3042. m_carNo
        // follows, so the redraw shows the unique car.
        if (m_useUniqueCard)
        {
            if (LineupManager.instance.onload_carNo == m_carNo)
            {
                LineupManager.instance.onload_carNo = (m_carNo/10*10) + 2;
            }

            if (LineupManager.instance.offload_carNo == m_carNo)
            {
                LineupManager.instance.offload_carNo = (m_carNo/10*10) + 2;
            }

            if (LineupManager.instance.onload_rain_carNo == m_carNo)
            {
                LineupManager.instance.onload_rain_carNo = (m_carNo/10*10) + 2;
            }

            if (LineupManager.instance.offload_rain_carNo == m_carNo)
            {
                LineupManager.instance.offload_rain_carNo = (m_carNo/10*10) + 2;
            }

            m_carNo =  (short)((m_carNo/10*10) + 2);
        }


        // ShowInfo redraws with the possibly new number before the handler is removed and the icon
        // effect starts.
        ShowInfo(m_carNo);
        GarageDataManager.instance.overLimitResultSuccess -= EndOverLimit;

        // AddMissingComponent reuses a tween already on the icon; the icon shrinks from 12 times
        // its size to normal over half a second.
        TweenScale tween = NGUITools.AddMissingComponent<TweenScale>(transform.Find("CarInfo_top/UI-CarInfo/UniqueCarIcon").gameObject);
		tween.from = new Vector3(12.0f, 12.0f, 12.0f);
        tween.to = new Vector3(1.0f, 1.0f, 1.0f);
        tween.duration = 0.5f;
        EventDelegate.Add(tween.onFinished, EndOverLimitScaleEffect);
    }

    void EndOverLimitScaleEffect()
    {
        // Removing the tween when it finishes lets the next over-limit add a fresh one.
        Destroy(transform.Find("CarInfo_top/UI-CarInfo/UniqueCarIcon").gameObject.GetComponent<TweenScale>());
    }
}
