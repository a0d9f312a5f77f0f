/*
 * Runs a limited-offer purchase panel. OpenLimiteShop reads the item's count, bonus, id, name and
 * price from two protocol records, fills the labels and subscribes to back-key, popup-button and
 * in-app-purchase events. CloseLimiteShop removes those handlers, raises buyLimiteItemResult and
 * hides the panel. A purchase goes from BuyLimiteItem to IABManager; a store success is verified
 * through ShopDataManager, whose status reaches CheckBuyResult, and the finish event shows a
 * confirmation popup. The popup type passed to each popup later decides, in the button handlers,
 * whether to re-login, offer the login guide or close the shop.
 */
using UnityEngine;

public class LimitShopUIManager : MonoBehaviour
{
    public GameObject uiDefault;
    public UILabel labelItem1Count;
    public UILabel labelItem1Percent;
    public UILabel labelItemCost;
    public UIButton closeBtn;
    public UIButton buyBtn;

    tellalix.protocol.game_limited_item_info mLimitItemInfo;
    tellalix.protocol.game_item_info mLimitedItemDetailInfo;

    /// <summary>
    /// Set by CheckBuyResult and handed to IABManager.PurchaseFinish to mark the purchase as paid
    /// or unpaid.
    /// </summary>
    bool mIsPaidItem = true;
    /// <summary>
    /// Gate for both the back key and BuyLimiteItem: set only at the end of OpenLimiteShop and
    /// cleared when a purchase starts.
    /// </summary>
    bool mIsEnableKey;
    public bool isOpenShop;

    short mSelectItemNo;
    string mSelectItemID;
    int bonusCount;
    int itemCount1;
    string mSelectItemName;
    int mSelectItemCost;

    /// <summary>
    /// Static, so every instance shares the manager that the first Start finds; OpenLimiteShop
    /// needs a Start to have run first.
    /// </summary>
    static PopupUIManager popupUIManager = null;

    /// <summary>
    /// Raised on every CloseLimiteShop, whether or not anything was bought.
    /// </summary>
    public delegate void BuyLimiteItemResult();
    public event BuyLimiteItemResult buyLimiteItemResult;

    void Start()
    {
        UIPanel popup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        if (popupUIManager == null)
        {
            popupUIManager = popup.GetComponent<PopupUIManager>();
        }
    }

    void BackEvent()
    {
        if (mIsEnableKey == false)
        {
            return;
        }

        CloseLimiteShop();
    }

    public void OpenLimiteShop(tellalix.protocol.game_limited_item_info itemInfo, tellalix.protocol.game_item_info itemDetailInfo)
    {
        isOpenShop = true;
        // Each open adds these handlers and CloseLimiteShop removes them, so opens and closes must
        // pair or the handlers run more than once.
        BackKeyEventHandler.instance.onBackKeyEvent += new BackKeyEventHandler.OnBackKeyEvent(BackEvent);
        popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(PushSinglePopupBtn);
        popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(PushPopupCloseBtn);
        popupUIManager.pushChoosePopupLeftBtn += new PopupUIManager.PushChoosePopupLeftBtn(PushPopupLeftBtn);
        popupUIManager.pushChoosePopupRightBtn += new PopupUIManager.PushChoosePopupRightBtn(PushPopupRightBtn);
        IABManager.instance.purchaseItemSuccess += new IABManager.PurchaseItemSuccess(ShowProductItemSuccess);
        IABManager.instance.purchaseItemFail += new IABManager.PurchaseItemFail(ShowProductItemFail);
        IABManager.instance.purchaseItemFinish += new IABManager.PurchaseItemFinish(ShowProductItemFinish);
        IABManager.instance.purchaseItemCancel += new IABManager.PurchaseItemCancel(ShowProductItemCancel);
        mLimitItemInfo = itemInfo;
        mLimitedItemDetailInfo = itemDetailInfo;

        foreach (System.Collections.Generic.KeyValuePair<short, int> iter in mLimitItemInfo.GetPropTable())
        {
        }

        foreach (System.Collections.Generic.KeyValuePair<short, int> iter in mLimitedItemDetailInfo.GetItemTable())
        {
        }

        mSelectItemNo = (short)mLimitItemInfo.GetPropTable((short)511);
        bonusCount = mLimitItemInfo.GetPropTable((short)518);
        itemCount1 = mLimitedItemDetailInfo.GetItemTable((short)314);
        mSelectItemID = mLimitItemInfo.GetTextTable((short)521);
        mSelectItemName = mLimitItemInfo.GetTextTable((short)525);
        mSelectItemCost = mLimitItemInfo.GetPropTable((short)513);

        // Truncated to an int: bonus 20 on count 100 gives 20, and bonus 1 on count 3 gives 33.
        int percent = (int)(((float)(bonusCount) / (float)(itemCount1)) * 100);

        NGUITools.SetActive(uiDefault, true);
        NGUITools.SetActive(closeBtn.gameObject, true);
        NGUITools.SetActive(buyBtn.gameObject, true);

        // With a bonus the count label shows the sum, e.g. 100 + 20 shows "X 120"; without one the
        // percent label is blanked.
        if (bonusCount > 0)
        {
            labelItem1Count.text = string.Format("X {0:n0}", (itemCount1 + bonusCount));
            labelItem1Percent.text = string.Format("({0:n0}% Bonus)", percent);
        }
        else
        {
            labelItem1Count.text = string.Format("X {0:n0}", itemCount1);
            labelItem1Percent.text = string.Empty;
        }

        // The store's price for the item id is preferred when IABManager has one; otherwise the
        // price text from the record is shown.
        if (IABManager.instance.purchasePriceDic != null &&
            IABManager.instance.purchasePriceDic.ContainsKey(mLimitItemInfo.GetTextTable((short)521)))
        {
            labelItemCost.text = IABManager.instance.purchasePriceDic[mLimitItemInfo.GetTextTable((short)521)];
        }
        else
        {
            labelItemCost.text = mLimitItemInfo.GetTextTable((short)520);
        }

        // Enabled last, so the back key and the buy button do nothing until the labels are filled.
        mIsEnableKey = true;
    }

    public void CloseLimiteShop()
    {
        isOpenShop = false;
        BackKeyEventHandler.instance.onBackKeyEvent -= new BackKeyEventHandler.OnBackKeyEvent(BackEvent);
        IABManager.instance.purchaseItemSuccess -= new IABManager.PurchaseItemSuccess(ShowProductItemSuccess);
        IABManager.instance.purchaseItemFail -= new IABManager.PurchaseItemFail(ShowProductItemFail);
        IABManager.instance.purchaseItemFinish -= new IABManager.PurchaseItemFinish(ShowProductItemFinish);
        popupUIManager.pushSinglePopupBtn -= new PopupUIManager.PushSinglePopupBtn(PushSinglePopupBtn);
        popupUIManager.pushPopupCloseBtn -= new PopupUIManager.PushPopupCloseBtn(PushPopupCloseBtn);
        popupUIManager.pushChoosePopupLeftBtn -= new PopupUIManager.PushChoosePopupLeftBtn(PushPopupLeftBtn);
        popupUIManager.pushChoosePopupRightBtn -= new PopupUIManager.PushChoosePopupRightBtn(PushPopupRightBtn);
        IABManager.instance.purchaseItemCancel -= new IABManager.PurchaseItemCancel(ShowProductItemCancel);

        if (buyLimiteItemResult != null)
        {
            buyLimiteItemResult();
        }

        NGUITools.SetActive(closeBtn.gameObject, false);
        NGUITools.SetActive(buyBtn.gameObject, false);
        NGUITools.SetActive(uiDefault, false);
    }

    /// <summary>
    /// Popup types other than 56 and 0 close the shop, e.g. type 1 from the cancel or generic error
    /// popups.
    /// </summary>
    void PushSinglePopupBtn(int popupType)
    {
        // Type 56 comes from ShowProductItemFail for error "10000"; it clears the player id and
        // logs in again.
        if (popupType == 56)
        {
            GameManager.isDirectReLogin = false;
            AuthConnector.playerID = 0;
            GameManager.instance.ReLogin();
        }
        else if (popupType == 0)
        {
			// Type 0 comes from OpenShopResultPopup; only when the login type is 1 does it open a
			// choice popup, tagged 61.
			if(SelvasHubPlugin.GetLoginType() == 1) {
				popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_GOOGLEPLAY_TITLE"), Localization.Localize("POPUP_GOOGLEPLAY_DESC"), Localization.Localize("CANCEL"), Localization.Localize("OK"), 61);
			}
        }
        else
        {
            CloseLimiteShop();
        }
    }

    /// <summary>
    /// Same dispatch as PushSinglePopupBtn, applied to the popup's close button.
    /// </summary>
    void PushPopupCloseBtn(int popupType)
    {
        if (popupType == 56)
        {
            GameManager.isDirectReLogin = false;
            AuthConnector.playerID = 0;
            GameManager.instance.ReLogin();
        }
        else if (popupType == 0)
        {
			if(SelvasHubPlugin.GetLoginType() == 1) {
				popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_GOOGLEPLAY_TITLE"), Localization.Localize("POPUP_GOOGLEPLAY_DESC"), Localization.Localize("CANCEL"), Localization.Localize("OK"), 61);
			}
        }
        else
        {
            CloseLimiteShop();
        }
    }

    /// <summary>
    /// The left button of any choice popup closes the shop.
    /// </summary>
    private void PushPopupLeftBtn(int popupType)
    {
        CloseLimiteShop();
    }

    private void PushPopupRightBtn(int popupType)
    {
		// The right button acts only on the type 61 popup opened after a purchase and opens the
		// login guide.
		if(popupType == 61) {
			WRTSelvasHubListener.instance.ShowLogInGuidePage(false);
		}
    }

    public void BuyLimiteItem()
    {
        if (mIsEnableKey == false)
        {
            return;
        }

        // Cleared before the store call so repeated taps cannot start a second purchase; nothing
        // in this class sets it again until the next open.
        mIsEnableKey = false;

        IABManager.instance.PurchaseItem(mSelectItemID, mSelectItemNo, mSelectItemName, mSelectItemCost);
    }

    public void ShowProductItemSuccess(string receipt, string signature)
    {
        // The store receipt and signature go to the server, and the server's status comes back
        // through CheckBuyResult.
        ShopDataManager.instance.RequestBuyProductItem(mSelectItemNo, mSelectItemID, signature, receipt, CheckBuyResult);
    }

    public void ShowProductItemFail(string errorCode)
    {
        string topTitle = Localization.Localize("ERROR_POPUP_TITLE");
        string descTitle = string.Empty;

        // "10000" uses popup type 56, so OK leads to a re-login; any other code uses type 1, which
        // closes the shop.
        if (errorCode == "10000")
        {
            descTitle = Localization.Localize("ERROR_PAY_FAIL");
            popupUIManager.OpenSinglePopup(topTitle, descTitle, Localization.Localize("OK"), 56);
        }
        else
        {
            descTitle = string.Format(Localization.Localize("ERROR_CODE"), errorCode);
            popupUIManager.OpenSinglePopup(topTitle, descTitle, Localization.Localize("OK"), 1);
        }
    }

    public void ShowProductItemCancel()
    {
        string topTitle = Localization.Localize("PAY_TITLE_CANCEL");
        string bottomTitle = Localization.Localize("PAY_POPUP_CANCEL");
        // Type 1 makes the OK button close the shop.
        popupUIManager.OpenSinglePopup(topTitle, bottomTitle, Localization.Localize("OK"), 1);
    }

    public void CheckBuyResult(int buyStatus)
    {
        // Any nonzero status below 4 finishes the store purchase. Status 3 marks it unpaid; other
        // statuses in that range report a payment with the cost read from the record. Status 0 or
        // 4 and above goes to the failure popup, e.g. 5 shows the generic error code "5".
        if (buyStatus != 0 && buyStatus < 4)
        {
            if (buyStatus == 3)
            {
                mIsPaidItem = false;
            }
            else
            {
                mIsPaidItem = true;
                Partytrack.sendPayment(mSelectItemNo.ToString(), 1, "KRW", (double)mLimitItemInfo.GetPropTable((short)513));
            }

            IABManager.instance.PurchaseFinish(mSelectItemID, string.Empty, mIsPaidItem);
        }
        else
        {
            ShowProductItemFail(buyStatus.ToString());
        }
    }

    public void OpenShopResultPopup()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PAY);
        // The message receives the total amount, bonus plus count, and the number 1.
        string bottomTitle = string.Format(Localization.Localize("LIMITEDSHOP_CONFIRM"), (bonusCount + itemCount1), 1);
        popupUIManager.OpenSinglePopup(Localization.Localize("LIMITEDSHOP_TITLE"), bottomTitle, Localization.Localize("OK"), 0);
    }

    public void ShowProductItemFinish()
    {
        // The store's finish event ends in a type 0 popup, which PushSinglePopupBtn handles after
        // OK.
        OpenShopResultPopup();
    }
}
