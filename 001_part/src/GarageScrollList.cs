using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// The garage's car list and card list: one row per car, rent car or card under the grid this component sits
/// on, each row carrying a GarageScrollItemTrigger that hands a click back to the garage. scrollListComplete
/// fires once every row exists (also for an empty list, so the garage can unlock its input).
/// </summary>
public class GarageScrollList : MonoBehaviour {

    public delegate void ScrollListComplete();
    public event ScrollListComplete scrollListComplete;

    public delegate void SpendGasSuccess();
    public event SpendGasSuccess spendGasSuccess;

    public GameObject Item;
    private List<GameObject> mScrollList;

    /// <summary>
    /// Rows by car or card number (rent rows by the renting player's number).
    /// </summary>
    private Dictionary<long, GameObject> mItemDic;

    private GameObject mAttachItem;

    private static GarageDataManager garageDataManager = null;

    void InitInstance()
    {
        if (garageDataManager == null)
        {
            garageDataManager = GarageDataManager.instance;
        }

        if (mScrollList == null)
        {
            mScrollList = new List<GameObject>();
            mItemDic = new Dictionary<long, GameObject>();
        }
    }

    /// <summary>
    /// The garage screen this list belongs to: the first GarageUIManager above it.
    /// </summary>
    public GarageUIManager garageUIManager
    {
        get
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                GarageUIManager[] managers = t.GetComponents<GarageUIManager>();
                if (managers.Length > 0)
                {
                    return managers[0];
                }
            }
            return null;
        }
    }

    //--------------------------------------
    // car lists
    //--------------------------------------
    public void ShowCarScrollList(List<short> carList)
    {
        ShowRaceCarScrollList(carList, null);
    }

    /// <summary>
    /// Car rows; with track types, a car that runs on one of them shows the ok deco.
    /// </summary>
    public void ShowRaceCarScrollList(List<short> carList, List<int> trackTypeList)
    {
        InitInstance();
        RemoveScrollList();

        foreach (short carNo in carList)
        {
            GameObject go = AddItem(carNo, carNo.ToString());
            GarageScrollItemTrigger trigger = go.GetComponent<GarageScrollItemTrigger>();
            trigger.carNo = carNo;
            trigger.isEnableOverLimit = IsEnableOverLimit(carNo);

            SetCarItem(go, carNo, garageDataManager.GetCarLevel(carNo), trackTypeList);

            player_car_info carInfo = garageDataManager.GetPlayerCarInfo(carNo);
            if (carInfo != null)
            {
                SetGasBar(go, carInfo.GetPropTable(tellalix.prop.car_max_gasoline), carInfo.GetPropTable(tellalix.prop.car_gasoline));
            }
        }

        Complete();
    }

    /// <summary>
    /// The tuning tutorial's list: the listed cars at level 1, full of gasoline.
    /// </summary>
    public void ShowRaceCarDummyScollList(List<short> carList, List<int> trackTypeList)
    {
        InitInstance();
        RemoveScrollList();

        foreach (short carNo in carList)
        {
            GameObject go = AddItem(carNo, carNo.ToString());
            go.GetComponent<GarageScrollItemTrigger>().carNo = carNo;
            SetCarItem(go, carNo, 1, trackTypeList);
            SetGasBar(go, 1, 1);
        }

        Complete();
    }

    public void ShowRentCarScrollList(Dictionary<long, player_clan_rent_car_info> rentCarDic, List<int> trackTypeList)
    {
        InitInstance();
        RemoveScrollList();

        foreach (KeyValuePair<long, player_clan_rent_car_info> pair in rentCarDic)
        {
            short carNo = (short)pair.Value.GetPropTable(Common.Def.CLAN_RENT_CAR_INFO_CARNO);

            GameObject go = AddItem(pair.Key, pair.Key.ToString());
            GarageScrollItemTrigger trigger = go.GetComponent<GarageScrollItemTrigger>();
            trigger.carNo = carNo;
            trigger.userNo = pair.Key;

            SetCarItem(go, carNo, pair.Value.GetPropTable(Common.Def.PLAYER_CAR_INFO_LV), trackTypeList);
            SetText(go, "Label-User", pair.Value.GetTextTable(tellalix.prop.nickname));
        }

        Complete();
    }

    //--------------------------------------
    // card lists
    //--------------------------------------
    /// <summary>
    /// Card rows; each shows how many of the card are left once the selected ones (selectCountDic) are taken.
    /// </summary>
    public void ShowCardScrollList(List<short> cardList, Dictionary<int, int> selectCountDic)
    {
        InitInstance();
        RemoveScrollList();

        foreach (short cardNo in cardList)
        {
            GameObject go = AddItem(cardNo, cardNo.ToString());
            go.GetComponent<GarageScrollItemTrigger>().cardNo = cardNo;

            int selectCount = 0;
            if (selectCountDic != null)
            {
                selectCountDic.TryGetValue(cardNo, out selectCount);
            }

            SetCardItem(go, cardNo, garageDataManager.GetCardCount(cardNo) - selectCount);
        }

        Complete();
    }

    /// <summary>
    /// The tuning tutorial's card list: one of each listed card.
    /// </summary>
    public void ShowDummyCardScrollList(List<short> cardList)
    {
        InitInstance();
        RemoveScrollList();

        foreach (short cardNo in cardList)
        {
            GameObject go = AddItem(cardNo, cardNo.ToString());
            go.GetComponent<GarageScrollItemTrigger>().cardNo = cardNo;
            SetCardItem(go, cardNo, 1);
        }

        Complete();
    }

    /// <summary>
    /// Shows count as the number left of the card.
    /// </summary>
    public void ChangeItemCount(int cardNo, int count)
    {
        GameObject go;
        if (mItemDic != null && mItemDic.TryGetValue(cardNo, out go))
        {
            SetText(go, "Label-Count", string.Format("x{0}", count));
        }
    }

    /// <summary>
    /// The tutorial's dummy card has been picked: none is left.
    /// </summary>
    public void ChangeDummuCount()
    {
        if (mItemDic == null)
        {
            return;
        }

        foreach (KeyValuePair<long, GameObject> pair in mItemDic)
        {
            SetText(pair.Value, "Label-Count", string.Format("x{0}", 0));
        }
    }

    //--------------------------------------
    // selection
    //--------------------------------------
    /// <summary>
    /// Marks the car's row as selected; true when the car can be limit-broken now.
    /// </summary>
    public bool AttachCarItem(short carNo)
    {
        Attach(carNo);
        return IsEnableOverLimit(carNo);
    }

    /// <summary>
    /// Marks the card's row as selected; false when the list has no such card.
    /// </summary>
    public bool AttachCardItem(short cardNo, bool isNewCard)
    {
        if (!Attach(cardNo))
        {
            return false;
        }

        if (isNewCard)
        {
            NGUITools.SetActive(mAttachItem.transform.Find("NewIcon").gameObject, true);
        }
        return true;
    }

    public void AttachRentItem(long userNo)
    {
        Attach(userNo);
    }

    /// <summary>
    /// Clears the selection; isGarage: the garage's own list (the race list keeps its track decos).
    /// </summary>
    public void DetachCarItem(bool isGarage)
    {
        if (mAttachItem != null)
        {
            NGUITools.SetActive(mAttachItem.transform.Find("Select").gameObject, false);
        }
        mAttachItem = null;
    }

    /// <summary>
    /// Redraws the car's over-limit marks after a limit break; true when it can be limit-broken again.
    /// </summary>
    public bool ChangeOverLimitCount(short carNo)
    {
        bool isEnable = IsEnableOverLimit(carNo);

        GameObject go;
        if (mItemDic != null && mItemDic.TryGetValue(carNo, out go))
        {
            go.GetComponent<GarageScrollItemTrigger>().isEnableOverLimit = isEnable;
            SetCarItem(go, carNo, garageDataManager.GetCarLevel(carNo), null);
        }
        return isEnable;
    }

    /// <summary>
    /// The race start used the car's gasoline: its bar goes from what it had (remainGas) to what is left
    /// (curGas) of maxGas.
    /// </summary>
    public void SpendGasBar(int maxGas, int curGas, int remainGas, short carNo)
    {
        GameObject go;
        if (mItemDic != null && mItemDic.TryGetValue(carNo, out go))
        {
            SetGasBar(go, maxGas, curGas);
        }

        if (spendGasSuccess != null)
        {
            spendGasSuccess();
        }
    }

    public void RemoveScrollList()
    {
        if (mScrollList != null)
        {
            foreach (GameObject go in mScrollList)
            {
                NGUITools.Destroy(go);
            }
            mScrollList.Clear();
            mItemDic.Clear();
        }
        mAttachItem = null;
    }

    /// <summary>
    /// A row was clicked: the garage selects its car, rent car or card.
    /// </summary>
    public void SelectItem(GarageScrollItemTrigger trigger)
    {
        GarageUIManager manager = garageUIManager;
        if (manager == null)
        {
            return;
        }

        if (trigger.userNo != 0)
        {
            Attach(trigger.userNo);
            manager.SelectRentCar(trigger.userNo);
        }
        else if (trigger.cardNo != 0)
        {
            manager.SelectCardItem(trigger.cardNo);
        }
        else
        {
            Attach(trigger.carNo);
            manager.SelectCar(trigger.carNo, trigger.isEnableOverLimit);
        }
    }

    //--------------------------------------
    // rows
    //--------------------------------------
    private GameObject AddItem(long key, string name)
    {
        GameObject go = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        go.name = name;
        go.transform.parent = transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.SetActive(true);

        GarageScrollItemTrigger trigger = NGUITools.AddMissingComponent<GarageScrollItemTrigger>(go);
        trigger.scrollList = this;

        NGUITools.SetActive(go.transform.Find("Select").gameObject, false);

        mScrollList.Add(go);
        mItemDic[key] = go;
        return go;
    }

    private void Complete()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }

        if (scrollListComplete != null)
        {
            scrollListComplete();
        }
    }

    private bool Attach(long key)
    {
        GameObject go;
        if (mItemDic == null || !mItemDic.TryGetValue(key, out go))
        {
            return false;
        }

        if (mAttachItem != null)
        {
            NGUITools.SetActive(mAttachItem.transform.Find("Select").gameObject, false);
        }
        mAttachItem = go;
        NGUITools.SetActive(go.transform.Find("Select").gameObject, true);
        return true;
    }

    /// <summary>
    /// A car can be limit-broken when it has a limit step left and its normal or special card is owned.
    /// </summary>
    private bool IsEnableOverLimit(short carNo)
    {
        if (garageDataManager.GetCarEnableOverLimit(carNo) <= 0)
        {
            return false;
        }

        int normalCardNo = (carNo / 10 * 10) + Common.Def.CARD_TYPE_NORMAL;
        int uniqueCardNo = (carNo / 10 * 10) + Common.Def.CARD_TYPE_UNIQUE;
        return garageDataManager.GetCarCardCount((short)normalCardNo) > 0 || garageDataManager.GetCarCardCount((short)uniqueCardNo) > 0;
    }

    private void SetCarItem(GameObject go, short carNo, int level, List<int> trackTypeList)
    {
        SetText(go, "Label-Name", Localization.Localize(GarageDataManager.GetCarName(carNo)));
        SetText(go, "Label-Level", string.Format("{0}", level));

        UISprite grade = go.transform.Find("Grade").GetComponent<UISprite>();
        grade.spriteName = string.Format("popup_c{0}", GarageDataManager.GetCarGrade(carNo) - 1);

        UISprite uniqueIcon = go.transform.Find("UniqueIcon").GetComponent<UISprite>();
        uniqueIcon.spriteName = GarageDataManager.GetScrollCardIconName(carNo);

        game_car_info carInfo = garageDataManager.GetGameCarInfo(carNo);
        if (trackTypeList != null && carInfo != null)
        {
            UISprite deco = go.transform.Find("CarDecoIcon").GetComponent<UISprite>();
            deco.spriteName = "grge_sell_deco";
            foreach (int type in GarageDataManager.GetCarTypeList(carInfo))
            {
                if (trackTypeList.Contains(type))
                {
                    deco.spriteName = "grge_sell_ok";
                    break;
                }
            }
        }

        // Over-limit marks: one per limit step, filled up to the steps taken.
        if (carInfo != null)
        {
            int maxOverLimit = garageDataManager.GetCarMaxOverLimitCount(carNo);
            int overLimit = garageDataManager.GetCarOverLimitCount(carNo);
            for (int i = 0; i < 3; i++)
            {
                GameObject mark = go.transform.Find(string.Format("UI-OverLimit/OverLimit{0}", i + 1)).gameObject;
                NGUITools.SetActive(mark, maxOverLimit >= i + 1);
                if (maxOverLimit >= i + 1)
                {
                    UISprite check = mark.transform.Find("Checkmark").GetComponent<UISprite>();
                    check.spriteName = overLimit >= i + 1 ? "grge_sell_count_blue" : string.Empty;
                }
            }
        }
    }

    private void SetCardItem(GameObject go, short cardNo, int count)
    {
        if (GarageDataManager.IsExpCard(cardNo))
        {
            SetText(go, "Label-Name", GarageDataManager.GetExpName(cardNo));
        }
        else
        {
            SetText(go, "Label-Name", GarageDataManager.GetCardName(cardNo));
        }
        SetText(go, "Label-Count", string.Format("x{0}", count));

        UISprite cardType = go.transform.Find("CardType").GetComponent<UISprite>();
        cardType.spriteName = GarageDataManager.GetCardBGName(cardNo);

        UISprite grade = go.transform.Find("Grade").GetComponent<UISprite>();
        grade.spriteName = string.Format("popup_c{0}", GarageDataManager.GetCarGrade(cardNo) - 1);

        NGUITools.SetActive(go.transform.Find("NewIcon").gameObject, false);
    }

    private static void SetGasBar(GameObject go, int maxGas, int curGas)
    {
        UISlider slider = go.transform.Find("Gas-Bar").GetComponent<UISlider>();
        slider.value = maxGas > 0 ? (float)curGas / (float)maxGas : 0f;
    }

    private static void SetText(GameObject go, string path, string text)
    {
        go.transform.Find(path).GetComponent<UILabel>().text = text;
    }
}
