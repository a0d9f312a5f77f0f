/*
 * Runs the shop screen: the gem product list with its monthly pack row, the starter and monthly
 * pack panels, and the purchase flow behind them. Opening the gem shop requests the monthly pack
 * item, then the product table; ShopDataManager answers through events, and ShowShopList builds
 * rows with store prices from IABManager. A purchase goes through a confirmation popup, the store
 * purchase, server certification in OnCertificateResult, and completion popups whose buttons are
 * routed by popup type number. mIsEnable acts as a busy gate that most entry points close and
 * later callbacks reopen. ClearItemList and CloseShop undo the subscriptions, rows, clock and
 * panels that the open paths create.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;
using Party;

/// <summary>
/// The three manager references are static, so every instance shares the ones cached by the first
/// Start that finds them null.
/// </summary>
public class ShopUIManager : MonoBehaviour {
    /// <summary>
    /// Raised by CheckLoginStatue and the type 61 popup handlers after a purchase is confirmed;
    /// those callers raise it without a null check, so a subscriber must be attached before any
    /// purchase completes.
    /// </summary>
    public delegate void ShopBuyItemResult();
    public event ShopBuyItemResult shopBuyItemResult;

    /// <summary>
    /// Raised only by CloseShop, after handlers and rows are cleared and before the panels are
    /// hidden; it is null-checked there, so it may have no subscribers.
    /// </summary>
    public delegate void ShopCloseButtnClicked();
    public event ShopCloseButtnClicked shopCloseButtnClicked;

    // Instance (Manager) 
    static ShopDataManager shopMgrInstance;
    static PlayerDataManager playerMgrInstance;
    /// <summary>
    /// Every popup below opens through this manager, and its button events drive the rest of the
    /// purchase flow by popup type number.
    /// </summary>
    static PopupUIManager popupUIManager = null;

    // GameObject(UI)
    public GameObject uiDefault;
    public GameObject uiStarterPack;
    public GameObject uiMonthlyPack;
    public GameObject uiMonthlyPackInfo;
    /// <summary>
    /// Parent of all instantiated rows; ShowShopList calls Reposition after adding them, and
    /// RefreshMontlyPackButton searches its children for the monthly row.
    /// </summary>
    public UITable uiTableView;
    public GameObject shopItem;
    /// <summary>
    /// RefreshMontlyPackButton looks for a copy named ItemMonthly(Clone), the name Instantiate
    /// gives a copy of a prefab named ItemMonthly, so this prefab's name must match.
    /// </summary>
    public GameObject shopMonthlyItem;

    // Data
    List<short> itemList;
    /// <summary>
    /// The current selection, used by BuyItem, the store success handler and certification;
    /// SelectShopItem sets it for list rows and OnPackInfo sets it for packs, so whichever ran last
    /// decides what is bought.
    /// </summary>
    short mSelectItemNo;
    string mSelectItemID;
    string mSelectItemName;
    int mSelectItemCost;
    /// <summary>
    /// Set by OpenTrophyShop and cleared by CloseShop; nothing in this class reads it.
    /// </summary>
    public bool isOpenShop = false;

    // SandClock
    RemainTimeClockManager m_scmSandClock = null;

    /// <summary>
    /// Busy gate: entry points return early while it is false, close it, and wait for a later
    /// callback (OnPackInfo, ShowShopList, a popup button handler or the cancel handler) to reopen
    /// it; until then input, including the back key, is ignored.
    /// </summary>
    bool mIsEnable = true;

    /// <summary>
    /// 0 for gem list purchases, 1001 for the starter pack and 1010 for the monthly pack; it picks
    /// the payment amount logged in OnCertificateResult and what happens after the completion
    /// popup.
    /// </summary>
    short mShopItemType = 0;

    // MonthlyPack
    string mMonthlyPackItemID = string.Empty;    // ItemID
    /// <summary>
    /// Filled by OnMonthlyPackInfo and read by AddMonthlyPackItem and OpenMonthlyPackShopInfo, so
    /// it holds the monthly pack only after OpenTrophyShop's pack request has answered.
    /// </summary>
    int mMonthlyPackItemNo = 0;      // ItemNo
    /// <summary>
    /// Set by RequestShopInfo and reset by ClearItemList, so repeated list requests do not stack
    /// duplicate handlers.
    /// </summary>
    bool isAddedDelegate = false;    // delegate 추가 여부

    /// <summary>
    /// Managers are cached only while null. An object named Panel-Popup must exist at Start,
    /// because the GetComponent call on the Find result runs unconditionally.
    /// </summary>
    void Start () {
        // Init
        if( shopMgrInstance == null ) {
            shopMgrInstance = ShopDataManager.instance;
        }
        if( playerMgrInstance == null ) {
            playerMgrInstance = DataManager.instance.playerManager;
        }

        var _prefab = GameObject.Find( "Panel-Popup" ).GetComponent<UIPanel>();
        if( popupUIManager == null ) {
            popupUIManager = _prefab.GetComponent<PopupUIManager>();
        }
    }
    /// <summary>
    /// Runs after the completion popup is confirmed. When the hub login type is 1, it only opens
    /// choice popup 61 and leaves the result event and the pack handling to that popup's handlers;
    /// otherwise it does them at once.
    /// </summary>
    private void CheckLoginStatue( ) {
        if( SelvasHubPlugin.GetLoginType( ) == 1 ) {
            string _title = string.Empty;
            string _desc = string.Empty;

            _title = Localization.Localize( "POPUP_GOOGLEPLAY_TITLE" );
            _desc = Localization.Localize( "POPUP_GOOGLEPLAY_DESC" );

            popupUIManager.OpenChoosePopup( _title, _desc, Localization.Localize( "CANCEL" ), Localization.Localize( "OK" ), 61 );
        }
        else {
            shopBuyItemResult();

            // A monthly purchase keeps the shop open and dims the monthly row, a starter purchase
            // closes the whole shop, and a gem purchase (type 0) only raises the event.
            if (mShopItemType == 1010) {
                RefreshMontlyPackButton();

            } else if (mShopItemType == 1001) {
                CloseShop();
            }
        }

    }
    /// <summary>
    /// Handles the close button of any popup, and it reopens the gate before branching.
    /// </summary>
    private void PushPopupCloseBtn( int popupType ) {
        mIsEnable = true;

        // Popup 56 comes from ShowProductItemFail on code 10000: handlers and rows are torn down,
        // the player ID is zeroed and a full re-login starts.
        if( popupType == 56 ) {
            ClearItemList( );

            GameManager.isDirectReLogin = false;
			AuthConnector.playerID = 0;

			GameManager.instance.ReLogin( );
        }
        else if( popupType == 48 ) {
            // Closing the completion popup counts as confirming it.
            CheckLoginStatue( );
        }
        else if (popupType == 61)
		{
            // Closing choice popup 61 finishes the purchase the same way its left button does.
            shopBuyItemResult();

            if (mShopItemType == 1010)
            {
                RefreshMontlyPackButton();

            }
            else if (mShopItemType == 1001)
            {
                CloseShop();
            }
        }
    }
    /// <summary>
    /// Undoes the subscriptions made by RequestShopInfo and OpenStarterPopup. Removing a delegate
    /// that was never added is a no-op in C#, so calling this with nothing subscribed is harmless.
    /// </summary>
    private void ClearItemList( ) {
        popupUIManager.pushSinglePopupBtn   -= new PopupUIManager.PushSinglePopupBtn( PushSinglePopupBtn );
        popupUIManager.pushPopupCloseBtn    -= new PopupUIManager.PushPopupCloseBtn( PushPopupCloseBtn );
        popupUIManager.pushChoosePopupLeftBtn -= PushPopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -=PushPopupRightBtn;

        shopMgrInstance.errorResult         -= new ShopDataManager.ErrorResult( ShowErrorResult );
        shopMgrInstance.shopInfoResultSuccess -= new ShopDataManager.ShopInfoResultSuccess( ShowShopList );

        IABManager.instance.purchaseItemSuccess -= new IABManager.PurchaseItemSuccess( ShowProductItemSuccess );
        IABManager.instance.purchaseItemFail    -= new IABManager.PurchaseItemFail( ShowProductItemFail );
        IABManager.instance.purchaseItemFinish  -= new IABManager.PurchaseItemFinish( ShowProductItemFinish );
        IABManager.instance.purchaseItemCancel  -= new IABManager.PurchaseItemCancel( ShowProductItemCancel );

        isAddedDelegate = false;

        // Rows are destroyed through NGUITools and the list is dropped; ShowShopList creates a new
        // one on the next load.
        if( mTableList != null ) {
            foreach( GameObject go in mTableList ) {
                NGUITools.Destroy( go );
            }

            mTableList.Clear( );
        }
        mTableList = null;
    }
    /// <summary>
    /// Ignored while the gate is closed, so a close during a pending request or an open popup does
    /// nothing.
    /// </summary>
    public void CloseShop( ) {
        if (!mIsEnable) {
            return;
        }

		// Stops the clock animation started by OnPackInfo or OpenMonthlyPackInfo and forgets it,
		// so a second close skips this step.
		if( m_scmSandClock != null ) {
            m_scmSandClock.CloseTimeObject( );
            m_scmSandClock = null;
        }

        // This removes the BackEvent handler. OpenMonthlyPackInfo never adds a second one, so none
        // remains after close.
        BackKeyEventHandler.instance.onBackKeyEvent -= new BackKeyEventHandler.OnBackKeyEvent( BackEvent );

        isOpenShop = false;
        // Rows and handlers are gone before shopCloseButtnClicked is raised.
        ClearItemList( );

        if( shopCloseButtnClicked != null ) {
            shopCloseButtnClicked( );
        }

        // Cleared here because OnPackInfo's monthly branch sets it.
        ShopDataManager.isBuyPack = false;

        uiDefault.SetActive(false);
        uiStarterPack.SetActive( false );
        uiMonthlyPack.SetActive( false );
        uiMonthlyPackInfo.SetActive( false );
    }
    /// <summary>
    /// Starts the gem shop in two requests: first the monthly pack item (type 1010) so its row can
    /// be built, then OnMonthlyPackInfo asks for the product list. The gate stays closed until
    /// ShowShopList finishes.
    /// </summary>
    public void OpenTrophyShop( ) {
        if( mIsEnable == false ) {
            return;
        }

        mIsEnable = false;
        mShopItemType = 0;

        BackKeyEventHandler.instance.onBackKeyEvent += new BackKeyEventHandler.OnBackKeyEvent( BackEvent );

        isOpenShop = true;

        shopMgrInstance.RequestPackItemInfo( new System.Action<int, string>( OnMonthlyPackInfo ), 1010 );
    }
    /// <summary>
    /// Type 1001 opens the starter panel in OnPackInfo; any other value opens the monthly panel and
    /// is replaced by 1010 there. The gate reopens when OnPackInfo ends.
    /// </summary>
    public void OpenPackShop( short itemType ) {
        if (!mIsEnable) {
            return;
        }

        mIsEnable = false;
        mShopItemType = itemType;   // 아이템 타입 설정 
        shopMgrInstance.RequestPackItemInfo( new System.Action<int, string>( OnPackInfo ), mShopItemType );
    }
    /// <summary>
    /// Callback of the 1010 pack request. It stores what AddMonthlyPackItem and
    /// OpenMonthlyPackShopInfo need, before the list request it issues can return.
    /// </summary>
    public void OnMonthlyPackInfo( int itemNo, string itemID ) {
        mMonthlyPackItemNo = itemNo;
        mMonthlyPackItemID = itemID;

        RequestShopInfo( 314 );     // 에러를 처리하기 위해서 구매상품목록을 요청
    }


    /// <summary>
    /// This keeps a single BackEvent handler on the back key. The sand clock is stored so
    /// CloseShop can stop it.
    /// </summary>
    public void OpenMonthlyPackInfo( int remainDay ) {
        BackKeyEventHandler.instance.onBackKeyEvent -= new BackKeyEventHandler.OnBackKeyEvent( BackEvent );
        BackKeyEventHandler.instance.onBackKeyEvent += new BackKeyEventHandler.OnBackKeyEvent( BackEvent );
        uiMonthlyPackInfo.SetActive( true );

        // The clock counts toward ShopDataManager.monthlyPackResetTime with false as its second
        // argument, where the starter panel passes true.
        UISprite sprtCloseTime = uiMonthlyPackInfo.transform.Find( "TimeIcon" ).GetComponent< UISprite >( );
        m_scmSandClock = sprtCloseTime.gameObject.GetComponent< RemainTimeClockManager >( );
        StartCoroutine( m_scmSandClock.StartCloseClockAnimation( ShopDataManager.monthlyPackResetTime, false ) );

        // Example: remainDay 12 fills the DAY format, and that text is then placed after LEFT_DAYS
        // with one space between them.
        UILabel labelRemainDay = uiMonthlyPackInfo.transform.Find( "Label-RemainDay" ).GetComponent< UILabel >( );
        string _day = string.Format( Localization.Localize( "DAY" ), remainDay );
        labelRemainDay.text = string.Format( "{0} {1}", Localization.Localize( "LEFT_DAYS" ), _day );

        UILabel labelTrophy = uiMonthlyPackInfo.transform.Find( "TrophyIcon/Label-Count" ).GetComponent<UILabel>();
        UILabel labelDesc = uiMonthlyPackInfo.transform.Find("Label-Desc").GetComponent<UILabel>();

		// shopLocale 1 selects the X330 count and the DESC2 text, and any other value selects X300
		// and DESC, the same rule as the monthly branch of OnPackInfo.
		if( IABManager.shopLocale == 1 ) {
			labelTrophy.text = "X330";
			labelDesc.text = Localization.Localize("MONTHLY_PACK_DESC2");
		}
		else {
			labelTrophy.text = "X300";
			labelDesc.text = Localization.Localize("MONTHLY_PACK_DESC");
		}

    }
    /// <summary>
    /// packType 2 reuses OnPackInfo with the stored monthly item, and 3 shows the held pack's
    /// remaining days; other values do nothing. This path does not close the gate.
    /// </summary>
    public void OpenMonthlyPackShopInfo( ) {
        if( ShopDataManager.packType == 2 )         // 패키지는 파는 상태 
            OnPackInfo( mMonthlyPackItemNo, mMonthlyPackItemID );
        else if( ShopDataManager.packType == 3 )    // 패키지는 보유중인 상태 
            OpenMonthlyPackInfo( ShopDataManager.packRemainTime );
    }

    // Pack GameObject Instance
    private void OnPackInfo( int itemNo, string itemID ) {
        // Overwrites the selection, so OpenStarterPopup, OpenMonthlyPopup and BuyItem act on this
        // pack.
        mSelectItemNo = ( short )itemNo;
        mSelectItemID = itemID;

        UILabel runtimeLabel = null;     // label 정보를 갖는 변수

        // Only 1001 takes the starter branch; every other type is treated as the monthly pack.
        if( mShopItemType == 1001 ) {
            uiStarterPack.SetActive( true );

            UISprite sprtCloseTime = uiStarterPack.transform.Find( "TimeIcon" ).GetComponent< UISprite >( );
            m_scmSandClock = sprtCloseTime.gameObject.GetComponent< RemainTimeClockManager >( );
            StartCoroutine( m_scmSandClock.StartCloseClockAnimation( ShopDataManager.starterPackCloseTime, true ) );

			runtimeLabel = uiStarterPack.transform.Find("Button-Buy/Label-Cost").GetComponent<UILabel>();
			UILabel labelTrophy = uiStarterPack.transform.Find( "TrophyIcon/Label-Count" ).GetComponent<UILabel>();

			// 스타터팩 보상량 통일
			if( IABManager.shopLocale == 1 ) {
				labelTrophy.text = "X21";
			} else {
				labelTrophy.text = "X20";
			}
        }
        else {
            uiMonthlyPack.SetActive( true );

            runtimeLabel = uiMonthlyPack.transform.Find( "Button-Buy/Label-Cost" ).GetComponent<UILabel>();

            UILabel labelTrophy = uiMonthlyPack.transform.Find("TrophyIcon/Label-Count").GetComponent<UILabel>();
            UILabel labelDesc = uiMonthlyPack.transform.Find("Label-Desc").GetComponent<UILabel>();

			if( IABManager.shopLocale == 1 ) {
				labelTrophy.text = "X330";
				labelDesc.text = Localization.Localize("MONTHLY_PACK_DESC2");
			}
			else {
				labelTrophy.text = "X300";
				labelDesc.text = Localization.Localize("MONTHLY_PACK_DESC");
			}

            mShopItemType = 1010;    // 상품업데이트 하는 부분이라서 월정속상품 체크
            // Stays true until CloseMonthlyPopup with packType 2 or CloseShop resets it.
            ShopDataManager.isBuyPack = true;
        }

        // The price comes from the store price table, keyed by item ID; a missing table or key
        // shows No Price.
        if( IABManager.instance.purchasePriceDic != null ) {
            if( IABManager.instance.purchasePriceDic.ContainsKey( itemID ) ) {
                runtimeLabel.text = IABManager.instance.purchasePriceDic[ itemID ];
            }
            else {
                runtimeLabel.text = "No Price";
            }
        }
        else {
            runtimeLabel.text = "No Price";
        }

        // Reopens the gate that OpenPackShop closed; when the call comes from
        // OpenMonthlyPackShopInfo, the gate was never closed.
        mIsEnable = true;
    }
    /// <summary>
    /// Hides whichever monthly panel the current packType would have opened, using the same 2 and 3
    /// split as OpenMonthlyPackShopInfo.
    /// </summary>
    public void CloseMonthlyPopup( ) {
        if( ShopDataManager.packType == 2 ) {
            ShopDataManager.isBuyPack = false;
            uiMonthlyPack.SetActive( false );
        }
        else if( ShopDataManager.packType == 3 ) {
            uiMonthlyPackInfo.SetActive( false );
        }
    }
    /// <summary>
    /// Closes the gate and subscribes popup and store handlers directly, without setting
    /// isAddedDelegate. The popup of type 17 then reaches PushSinglePopupBtn, which calls BuyItem
    /// with the selection from OnPackInfo.
    /// </summary>
    public void OpenStarterPopup() {
        if( mIsEnable == false ) {
            return;
        }
        mIsEnable = false;

        string desc = string.Format( Localization.Localize( "POPUP_BUY_PACK_DESC" ), Localization.Localize( "STARTER_PACK_TITLE" ) );
        string inappPrice = string.Empty;

        if( IABManager.instance.purchasePriceDic != null ) {
            if( IABManager.instance.purchasePriceDic.ContainsKey( mSelectItemID ) ) {
                inappPrice = IABManager.instance.purchasePriceDic[ mSelectItemID ];
            }
            else {
                inappPrice = "No Price";
            }
        }
        else {
            inappPrice = "No Price";
        }

        popupUIManager.pushSinglePopupBtn    += new PopupUIManager.PushSinglePopupBtn( PushSinglePopupBtn );
        popupUIManager.pushPopupCloseBtn     +=  new PopupUIManager.PushPopupCloseBtn( PushPopupCloseBtn);
        IABManager.instance.purchaseItemSuccess += new IABManager.PurchaseItemSuccess( ShowProductItemSuccess );
        IABManager.instance.purchaseItemFail    += new IABManager.PurchaseItemFail( ShowProductItemFail );
        IABManager.instance.purchaseItemFinish  += new IABManager.PurchaseItemFinish( ShowProductItemFinish );
        IABManager.instance.purchaseItemCancel  += new IABManager.PurchaseItemCancel( ShowProductItemCancel );

        popupUIManager.OpenSinglePopup( Localization.Localize( "STARTER_PACK_TITLE" ), desc, inappPrice, 17 );
    }
    /// <summary>
    /// Unlike OpenStarterPopup, it subscribes nothing, so the type 17 press and the store results
    /// reach this class only through handlers already added by RequestShopInfo.
    /// </summary>
    public void OpenMonthlyPopup() {
        if (mIsEnable == false) {
            return;
        }
        mIsEnable = false;

        string desc = string.Format( Localization.Localize( "POPUP_BUY_PACK_DESC" ), Localization.Localize( "MONTHLY_PACK_TITLE" ) );
        string inappPrice = string.Empty;

        if( IABManager.instance.purchasePriceDic != null ) {
            if( IABManager.instance.purchasePriceDic.ContainsKey( mSelectItemID ) ) {
                inappPrice = IABManager.instance.purchasePriceDic[ mSelectItemID ];
            }
            else {
                inappPrice = "No Price";
            }
        }
        else {
            inappPrice = "No Price";
        }

        popupUIManager.OpenSinglePopup( Localization.Localize( "MONTHLY_PACK_TITLE" ), desc, inappPrice, 17 );
    }

    #region ===== Method of Shop Item List Table =====
    /// <summary>
    /// The back key closes the shop only while the gate is open.
    /// </summary>
    void BackEvent() {
        if (!mIsEnable) {
            return;
        }

		CloseShop();
    }
    /// <summary>
    /// Its only caller passes 314. The list returns later through shopInfoResultSuccess to
    /// ShowShopList, and failures return through errorResult to ShowErrorResult.
    /// </summary>
    void RequestShopInfo(int itemType){
        if (!isAddedDelegate) {
            popupUIManager.pushSinglePopupBtn   += new PopupUIManager.PushSinglePopupBtn( PushSinglePopupBtn );
            popupUIManager.pushPopupCloseBtn    += new PopupUIManager.PushPopupCloseBtn( PushPopupCloseBtn);
            popupUIManager.pushChoosePopupLeftBtn += new PopupUIManager.PushChoosePopupLeftBtn(PushPopupLeftBtn);
            popupUIManager.pushChoosePopupRightBtn+= new PopupUIManager.PushChoosePopupRightBtn(PushPopupRightBtn);

            shopMgrInstance.errorResult             += new ShopDataManager.ErrorResult( ShowErrorResult );
            shopMgrInstance.shopInfoResultSuccess   += new ShopDataManager.ShopInfoResultSuccess( ShowShopList );

            IABManager.instance.purchaseItemSuccess += new IABManager.PurchaseItemSuccess( ShowProductItemSuccess );
            IABManager.instance.purchaseItemFail    += new IABManager.PurchaseItemFail( ShowProductItemFail );
            IABManager.instance.purchaseItemFinish  += new IABManager.PurchaseItemFinish( ShowProductItemFinish );
            IABManager.instance.purchaseItemCancel  += new IABManager.PurchaseItemCancel( ShowProductItemCancel );

            isAddedDelegate = true;
        }

        // The previous copy is dropped; ShowShopList builds a new one from productList.
        if (itemList != null) {
            itemList.Clear();
            itemList = null;
        }

        shopMgrInstance.RequestShopTable(itemType);
    }

	/// <summary>
	/// Adds the monthly pack row ahead of the product rows unless packType is 1. It needs
	/// mTableList to be non-null, which ShowShopList ensures before calling it.
	/// </summary>
	void AddMonthlyPackItem() {
        if( ShopDataManager.packType != 1 ) {
            GameObject _itemPrefab = Instantiate( shopMonthlyItem, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
            _itemPrefab.transform.parent = uiTableView.transform;
            _itemPrefab.transform.localPosition = new Vector3( 0, 0, 0 );
            _itemPrefab.transform.localScale = new Vector3( 1, 1, 1 );

            UILabel _labelPrice = _itemPrefab.transform.Find( "Label-Price" ).GetComponent< UILabel >( );
            UIImageButton _btnBuy = _itemPrefab.transform.Find( "Button-Buy" ).GetComponent< UIImageButton >( );
            _btnBuy.gameObject.SetActive( true );
            ShopItemTrigger stItem = _itemPrefab.GetComponent<ShopItemTrigger>();
            // A held pack (type 3) shows remaining days instead of a price; for example,
            // packRemainTime 5 shows LEFT_DAYS followed by the DAY text for 5.
            if( ShopDataManager.packType == 3 ) {
                string _day = string.Format( Localization.Localize( "DAY" ), ShopDataManager.packRemainTime );
                _labelPrice.text = string.Format( "{0} {1}", Localization.Localize( "LEFT_DAYS" ), _day );
            }
            else {
                if( IABManager.instance.purchasePriceDic != null ) {
                    if( IABManager.instance.purchasePriceDic.ContainsKey( mMonthlyPackItemID ) ) {
                        _labelPrice.text = IABManager.instance.purchasePriceDic[ mMonthlyPackItemID ];
                    }
                    else {
                        _labelPrice.text = "No Price";
                    }
                }
                else {
                    _labelPrice.text = "No Price";
                }
            }
            // The row gets the monthly item ID but no selectedShopItemNo.
            stItem.itemID = mMonthlyPackItemID;

            mTableList.Add( _itemPrefab );
        }
    }
    /// <summary>
    /// After a monthly purchase, this shows the dim cover on the monthly row and hides the monthly
    /// panel. The row must exist, which AddMonthlyPackItem only guarantees when packType is not 1.
    /// </summary>
    void RefreshMontlyPackButton() {
        var _obj = uiTableView.gameObject.transform.Find("ItemMonthly(Clone)/DimBG").GetComponent<UISprite>();
        _obj.gameObject.SetActive(true);
        uiMonthlyPack.SetActive(false);
    }

    /// <summary>
    /// Every instantiated row, kept so ClearItemList can destroy them; it is null between
    /// ClearItemList and the next ShowShopList.
    /// </summary>
    List<GameObject> mTableList = null;

    /// <summary>
    /// Handler for shopInfoResultSuccess. It builds one row per product number, after the optional
    /// monthly row, and fills each from that product's property and text tables.
    /// </summary>
    void ShowShopList() {
        if (mTableList == null) {
            mTableList = new List<GameObject>();
        }

        NGUITools.SetActive(uiDefault, true);
		AddMonthlyPackItem();

        // A fresh copy, so the loop runs over the product numbers as they stood when the event
        // fired.
        itemList = new List<short>(shopMgrInstance.productList);

        for( int i = 0; i < itemList.Count; i++ ) {
            GameObject _itemPrefab = Instantiate( shopItem, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
            _itemPrefab.transform.parent = uiTableView.transform;
            _itemPrefab.transform.localPosition = new Vector3( 0, 0, 0 );
            _itemPrefab.transform.localScale = new Vector3( 1, 1, 1 );

            UISprite sprtEventIcon = _itemPrefab.transform.Find( "Event-Icon" ).GetComponent<UISprite>();
            ShopItemTrigger stItem = _itemPrefab.GetComponent<ShopItemTrigger>();
            stItem.selectedShopItemNo = itemList[ i ];

            #region ===== data =====
            tellalix.protocol.game_shop_product_info _info = shopMgrInstance.GetItemInfo( itemList[ i ] );

            int m_iCost = _info.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_COST );    // 판매 가격 - 12(1100원)
            int m_iDia = _info.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_CAT_DIAMOND );    // 지급 보석 - 100

            int m_iBonus = _info.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_BONUS_DIAMOND );    // 보상 보석 - 20

            int m_iBonusDia = _info.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_SALE_PROMOTION_NUM );   // 보상 할인 - 30

            int m_iBonusDiaPer = _info.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_SALE_PROMOTION_PERCENT ); // 보상 할인율 - 30%

            #endregion

            UILabel labelPrice = _itemPrefab.transform.Find( "Label-Price" ).GetComponent<UILabel>();
            UILabel labelCount = _itemPrefab.transform.Find( "Label-Count" ).GetComponent<UILabel>();
            UILabel labelBonus = _itemPrefab.transform.Find( "Label-Bonus" ).GetComponent<UILabel>();
            UILabel labelEvent = sprtEventIcon.transform.Find( "Label-Title" ).GetComponent<UILabel>();

            // The store price is keyed by the product alias; when it is missing, the product
            // description text is shown instead of No Price.
            if( IABManager.instance.purchasePriceDic != null ) {
                if( IABManager.instance.purchasePriceDic.ContainsKey( _info.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ALIAS ) ) ) {
                    labelPrice.text = IABManager.instance.purchasePriceDic[ _info.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ALIAS ) ];
                }
                else {
                    labelPrice.text = _info.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_PRODUCT_DESC );
                }
            }
            else {
                labelPrice.text = _info.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_PRODUCT_DESC );
            }

            stItem.itemID = _info.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ALIAS );
            stItem.itemName = _info.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_NAME );
            stItem.itemCost = m_iCost;

            // The badge shows when the sale percent is positive, but its label shows the sale
            // count: percent 30 with count 30 gives Bonus +30.
            if (m_iBonusDiaPer > 0) {
                stItem.isEventItem = true;
                NGUITools.SetActive(sprtEventIcon.gameObject, true);
                labelEvent.text = string.Format("Bonus\n+{0}", m_iBonusDia);
            } else {
                stItem.isEventItem = false;
                NGUITools.SetActive(sprtEventIcon.gameObject, false);

            }

            // Example: 100 gems with bonus 20 show X 120 and (20% Bonus); 300 with bonus 50 show X
            // 350 and 16%, because the int cast truncates 16.67.
            if( m_iBonus > 0 ) {
                labelCount.text = string.Format( "X {0:n0}", m_iDia + m_iBonus );

                // 20%를 표시하기 위한 XML 값(20)할당
                int itmpDiaPer = ( int )( ( ( float )m_iBonus / ( float )m_iDia ) * 100 );
                labelBonus.text = string.Format( "[00FF00]({0}% Bonus)[-]", itmpDiaPer );
            }
            else {
                labelCount.text = string.Format( "{0:n0}", m_iDia );
                labelBonus.text = string.Empty;
            }

            mTableList.Add( _itemPrefab );
        }

        // The gate reopens only after all rows are built and positioned.
        uiTableView.Reposition();
        mIsEnable = true;
    }

    /// <summary>
    /// Resets mShopItemType to 0, so certification logs the product's own cost and CheckLoginStatue
    /// only raises the result event.
    /// </summary>
    public void SelectShopItem(short itemNo, string itemID, string itemName, int itemCost) {
        if (!mIsEnable) {
            return;
        }
        mIsEnable = false;

        mShopItemType = 0;

        mSelectItemNo = itemNo;
        mSelectItemID = itemID;
        mSelectItemName = itemName;
        mSelectItemCost = itemCost;

        OpenBuyPopup();
    }

    tellalix.protocol.game_shop_product_info mSelectProductItemInfo = null;

    /// <summary>
    /// Keeps the product info for OnCertificateResult. The description total adds gems, bonus and
    /// sale count: 100 + 20 + 30 shows 150.
    /// </summary>
    public void OpenBuyPopup() {
        mSelectProductItemInfo = shopMgrInstance.GetItemInfo( mSelectItemNo );

        int m_iDia = mSelectProductItemInfo.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_CAT_DIAMOND );  // 지급 보석 - 100
        int m_iBonus = mSelectProductItemInfo.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_BONUS_DIAMOND );    // 보상 보석 - 20
        int m_iBonusDia = mSelectProductItemInfo.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_SALE_PROMOTION_NUM );   // 보상 할인 - 30

        string desc = string.Format( Localization.Localize( "GEM_SHOP_DESC" ), m_iDia + m_iBonus + m_iBonusDia );
        string inappPrice = string.Empty;

        if( IABManager.instance.purchasePriceDic != null ) {
            if( IABManager.instance.purchasePriceDic.ContainsKey( mSelectProductItemInfo.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ALIAS ) ) ) {
                inappPrice = IABManager.instance.purchasePriceDic[ mSelectProductItemInfo.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ALIAS ) ];
            }
            else {
                inappPrice = mSelectProductItemInfo.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_PRODUCT_DESC );
            }
        }
        else {
            inappPrice = mSelectProductItemInfo.GetTextTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_PRODUCT_DESC );
        }

        popupUIManager.OpenSinglePopup( Localization.Localize( "TITLE_GEM_SHOP" ), desc, inappPrice, 17 );
    }

    /// <summary>
    /// Starts the store purchase with the selection; the outcome returns through the IAB events
    /// subscribed earlier.
    /// </summary>
    void BuyItem () {
        IABManager.instance.PurchaseItem (mSelectItemID, mSelectItemNo, mSelectItemName, mSelectItemCost);
    }

    #region ===== IAB Listener =====
    /// <summary>
    /// Sends the receipt and signature to the server with the current selection; the server's
    /// status arrives in OnCertificateResult.
    /// </summary>
    public void ShowProductItemSuccess( string receipt, string signature ) {
        shopMgrInstance.RequestBuyProductItem(mSelectItemNo, mSelectItemID, signature, receipt, OnCertificateResult);
    }
    /// <summary>
    /// Code 10000 leads to popup 56, whose buttons start a re-login. Other codes use popup 7, whose
    /// button only reopens the gate through PushSinglePopupBtn's last branch.
    /// </summary>
    public void ShowProductItemFail( string errorCode ) {
        string _title = Localization.Localize( "ERROR_POPUP_TITLE" );
        string _desc = string.Empty;

        if( errorCode == "10000" ) {
            _desc = Localization.Localize( "ERROR_PAY_FAIL" );
            popupUIManager.OpenSinglePopup( _title, _desc, Localization.Localize( "OK" ), 56 );
        }
        else {
            _desc = string.Format( Localization.Localize( "ERROR_CODE" ), errorCode );
            popupUIManager.OpenSinglePopup( _title, _desc, Localization.Localize( "OK" ), 7 );
        }
    }

    /// <summary>
    /// Set by OnCertificateResult and read by ShowProductItemFinish, so it describes only the
    /// latest certification.
    /// </summary>
    bool mIsPaidItem = true;

    /// <summary>
    /// Statuses below eSBR_COMPLETE_PRODUCT, except eSBR_SUCCESS_BUY, finish the store transaction:
    /// already-bought finishes as unpaid, and the rest as paid with a logged payment. Every other
    /// status goes to ShowErrorResult.
    /// </summary>
    public void OnCertificateResult( int buyStatus ) {
		if(buyStatus < (int)eShopBuyResult.eSBR_COMPLETE_PRODUCT && buyStatus != (int)eShopBuyResult.eSBR_SUCCESS_BUY) {
			if(buyStatus == (int)eShopBuyResult.eSBR_FAIL_ALREADY_BUY) {
				mIsPaidItem = false;
			} else {
				mIsPaidItem = true;

				if( mShopItemType == 1001 ) {		// 스타트팩 판매 로그 Call 
                    Partytrack.sendPayment(mSelectItemNo.ToString(), 1, "KRW", 1100 );
                }
                else if( mShopItemType == 1010 ) {	// 월정액팩 판매 로그 Call 
					Partytrack.sendPayment(mSelectItemNo.ToString(), 1, "KRW", 3300 );
                }
                else {
                    // Uses the info stored by OpenBuyPopup, which SelectShopItem calls before any
                    // type 0 purchase.
                    Partytrack.sendPayment( mSelectItemNo.ToString( ), 1, "KRW", mSelectProductItemInfo.GetPropTable( ( short )game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_COST ) );
                    PartytrackPlugIn.SendEvent( Party.PartytrackData.Activity.FIRST_THROPY_BUY );
                }
            }

            // The paid flag tells IABManager whether the item was charged, and
            // ShowProductItemFinish branches on the same flag.
            IABManager.instance.PurchaseFinish( mSelectItemID, string.Empty, mIsPaidItem );
        }
        else {
            ShowErrorResult( buyStatus );
        }
    }

    /// <summary>
    /// Paid: closes the gate and opens popup 48, whose button runs CheckLoginStatue. Unpaid:
    /// reports the already-bought status as an error.
    /// </summary>
    public void ShowProductItemFinish( ) {
        if( mIsPaidItem ) {
            mIsEnable = false;
            WrtSoundEffect.UISoundEffectPlayer.PlayClip( WrtSoundEffect.EffectName.PAY );
            popupUIManager.OpenSinglePopup( Localization.Localize( "PAY_TITLE_COMPLETE" ), Localization.Localize( "PAY_POPUP_COMPLETE" ), Localization.Localize( "OK" ), 48 );
        } else {
            ShowErrorResult((int)eShopBuyResult.eSBR_FAIL_ALREADY_BUY);
        }
    }

    /// <summary>
    /// Closes the gate; the popup button handlers reopen it.
    /// </summary>
    public void ShowErrorResult( int resultCode ) {
        mIsEnable = false;

        // Only insufficient gems gets its own popup (type 6); every other code is shown through
        // ShowProductItemFail using its decimal text.
        if (resultCode == (int)eShopBuyResult.eSBR_FAIL_BUYDIA_IS_NOT_ENOUGH)
		{
            string _msg = Localization.Localize("POPUP_INSUFFICIENT_GEM_DESC");
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_GEM_TITLE"), _msg, Localization.Localize("BTN_BUY_GEM"), 6);
        } else {
            ShowProductItemFail(resultCode.ToString());
        }
    }

    /// <summary>
    /// Store cancel reopens the gate immediately; the popup of type 1 falls to PushSinglePopupBtn's
    /// last branch.
    /// </summary>
    public void ShowProductItemCancel( ) {
        mIsEnable = true;
        string _title = Localization.Localize( "PAY_TITLE_CANCEL" );
        string _desc = Localization.Localize( "PAY_POPUP_CANCEL" );

        popupUIManager.OpenSinglePopup( _title, _desc, Localization.Localize( "OK" ), 1 );
    }
    #endregion
    #region ===== BuyPopup Btn Callback ====
    /// <summary>
    /// 17 and 18 are treated as buy confirmations, and this class opens only 17.
    /// </summary>
    private void PushSinglePopupBtn( int popupType ) {
        if( popupType == 17 || popupType == 18 ) {
            BuyItem();
        } else if( popupType == 48 ) {    // 결제 완료 버튼
            mIsEnable = true;
            CheckLoginStatue();
        } else if (popupType == (int)eGAME_POPUP_UI.eGPUI_SHOP_NOT_ENOUGH_GEM ) {    // 화폐부족 창에서 확인버튼이 눌렷을때 
            // The gate is reopened before OpenTrophyShop, which returns at once while it is
            // closed, and ClearItemList lets RequestShopInfo subscribe afresh.
            mIsEnable = true;
            ClearItemList();
			OpenTrophyShop();
        } else if (popupType == 56) {    // 결제 실패하면 재시작 
            mIsEnable = true;
            ClearItemList();

            GameManager.isDirectReLogin = false;
            AuthConnector.playerID = 0;

			GameManager.instance.ReLogin( );
        } else {	// 결제 취소 버튼
            mIsEnable = true;
        }
    }

    /// <summary>
    /// Raises shopBuyItemResult for any popup type, while PushPopupRightBtn raises it only for 61.
    /// </summary>
    private void PushPopupLeftBtn(int popupType)
    {
        shopBuyItemResult();
       if (popupType == 61)
        {
            if (mShopItemType == 1010)
            {
                RefreshMontlyPackButton();

            }
            else if (mShopItemType == 1001)
            {
                CloseShop();
            }
        }
    }

    /// <summary>
    /// For popup 61, it opens the hub login guide page, then finishes the purchase the same way the
    /// left button does.
    /// </summary>
    private void PushPopupRightBtn(int popupType)
    {
        if (popupType == 61)
        {
            WRTSelvasHubListener.instance.ShowLogInGuidePage(false);

            shopBuyItemResult();

            if (mShopItemType == 1010)
            {
                RefreshMontlyPackButton();

            }
            else if (mShopItemType == 1001)
            {
                CloseShop();
            }
        }
    }
    #endregion
    #endregion
}
