/*
 * Runs the message box screen: after its atlas texture loads, it subscribes to the message data
 * manager, the popup manager and the back key, then requests the message box and shows either the
 * normal or the exchange list through MessageScrollList. Selecting a row sends a read request or,
 * for a clan invite, opens a choice popup. Results arrive as events and are shown in single popups
 * whose popupType tells the button handlers what to do next, usually removing the message and
 * rebuilding the list through GetMessageComplete. mIsEnableKey locks input across these
 * asynchronous steps, while mIsNormalBox and mSelectMessageNo carry the tab and selection from
 * request to result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageUIManager : MonoBehaviour {

    /// <summary>
    /// Static, so the first InitInstance resolves it and later instances reuse it; AddDelegate and
    /// RemoveDelegate subscribe on it.
    /// </summary>
    private static PopupUIManager popupUIManager;   // 팝업 매니저로 메세지 팝업도 위임

    public UIAtlas atlasMessage;
    public UIPanel panelMessage;
    public UIPanel panelMessageScrollView;
    public UILabel labelMsgCount;           // 메세지 카운트
    public UIButton btnReceiveAll;          // 전체 수신 버튼
    public UIToggle[] toggleState;          // 상태 라벨
    public UIPanel panelEffect;

    /// <summary>
    /// Resolved lazily in InitInstance from the "Grid" child of panelMessageScrollView.
    /// </summary>
    private MessageScrollList msgScrollList;	// 메세지 스크롤
    /// <summary>
    /// STATE_NONE makes BackEvent ignore the back key; ShowMessageBox sets STATE_MSG_MAIN and
    /// CloseMessageManager resets it.
    /// </summary>
    private MessageState mMsgState = MessageState.STATE_NONE;   // 메세지 상태
    private static MessageDataManager messageDataManager = null;

    /// <summary>
    /// msgCount and msgExchangeCount are refreshed in GetMessageComplete and decide whether each
    /// tab's icon is shown.
    /// </summary>
    private int msgCount = 0;               // 메세지 카운트
    private int msgExchangeCount = 0;       // 교환권 메세지 카운트
    /// <summary>
    /// Reassigned from the selected message's TYPE property in both SelectMessage and
    /// ShowMessageResult.
    /// </summary>
    private int mMessageType = (int)MessageType.NONE;					        // 선택된 메세지의 타입
    /// <summary>
    /// -1 until a row is selected; afterwards it is the key looked up in the current tab's
    /// dictionary and passed to the read, remove and clan requests.
    /// </summary>
    private int mSelectMessageNo = -1;	    // 메세지 선택 번호 - 서버에게 넘겨 줘야하는 번호
    private int mSelectCardNo = 0;          // 선택된 카드 번호

    /// <summary>
    /// Chooses which dictionary feeds the list and the lookups, and it is passed along with the
    /// read request.
    /// </summary>
    private bool mIsNormalBox = true;       // false : 교환권 메세지
	/// <summary>
	/// Input lock: it is cleared before each asynchronous step and set again when that step ends;
	/// SelectMessage, MessageReadAll, BackEvent and the tab handlers do nothing while it is false.
	/// </summary>
	public bool mIsEnableKey=true;

    private enum MessageState
    {
        STATE_NONE,
        STATE_MSG_MAIN      // 메세지 메인
    }

    void Awake()
    {
    }

    void Start()
    {
        StartCoroutine(LoadAtlas());
    }

    IEnumerator LoadAtlas()
    {
        // InitMessageManager runs only after the texture is assigned, so the list is never built
        // on an atlas without its texture.
        yield return StartCoroutine(LoadAtalsTexture(atlasMessage, "MessageAtlas"));

        InitMessageManager();

        yield return null;
    }

    // NOTE. 아틀라스 텍스쳐 로드. UI의 SpriteMaterial의 메인 텍스쳐에 로드 한다.
    IEnumerator LoadAtalsTexture(UIAtlas atlas, string fileName)
    {
        // UIAtlasTexture 번들에서 fileName 으로 된 텍스쳐를 가져옴.
        yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (texture) => {
            // Assigns the loaded texture to the atlas material shared by every sprite that uses
            // this atlas.
            atlas.spriteMaterial.mainTexture = texture;
        }));
    }


    /// <summary>
    /// Each call subscribes the handlers once more, so every call needs a matching RemoveDelegate
    /// to avoid handlers running twice.
    /// </summary>
    void InitInstance()
    {
        if (messageDataManager == null)
        {
            messageDataManager = MessageDataManager.instance;       // 메세지 서버 관리
        }

        if (msgScrollList == null)
        {
            // Expects a "Grid" child that carries both a UIGrid and a MessageScrollList.
            UIGrid mGrid = panelMessageScrollView.transform.Find("Grid").GetComponent<UIGrid>();
            msgScrollList = mGrid.GetComponent<MessageScrollList>(); // 스크롤 리스트 컴포넌트
        }

        // 팝업 매니저가 null일 경우
        // 여기서는 팝업 매니저가 무조건 처음으로 관리되야 함 - NOTE
        // 메세지는 팝업 매니저에서 데이터보냄
        GameObject go = GameObject.Find("Panel-Popup");
        // The "Panel-Popup" object must exist in the scene when this runs, or the access throws.
        UIPanel panel = go.GetComponent<UIPanel>();
        if (popupUIManager == null)
        {
            popupUIManager = panel.GetComponent<PopupUIManager>(); 				// 팝업매니저 컴포넌트
        }                   

        AddDelegate();
    }

    void OnDestroy()
    {
        // Unsubscribing a handler that is not attached has no effect on a C# event, so this still
        // works after CloseMessageManager or SuspendUI has already removed the handlers.
        RemoveDelegate();
    }

    // 델리게이트 추가
    void AddDelegate()
    {
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        messageDataManager.messageBoxInfoResultSuccess += GetMessageComplete;               // 메세지 정보
        messageDataManager.messageBoxReadAllResultSuccess += ShowReadAllMessageResult;      // 전체 받기
        messageDataManager.messageBoxReadResultSuccess += ShowMessageResult;                // 개별 받기
        messageDataManager.errorResult += ShowErrorResult;

        popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
        popupUIManager.pushPopupCloseBtn += PushClosePopupBtn;
        popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
    }

    // 델리게이트 제거
    void RemoveDelegate()
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        messageDataManager.messageBoxInfoResultSuccess -= GetMessageComplete;
        messageDataManager.messageBoxReadAllResultSuccess -= ShowReadAllMessageResult;      // 전체 받기
        messageDataManager.messageBoxReadResultSuccess -= ShowMessageResult;                // 개별 받기
        messageDataManager.errorResult -= ShowErrorResult;

        popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
        popupUIManager.pushPopupCloseBtn -= PushClosePopupBtn;
        popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
    }

    private void BackEvent()
    {
        // The back key is ignored while input is locked or when no list is shown; only the main
        // state closes the screen.
        if (!mIsEnableKey || mMsgState == MessageState.STATE_NONE)
            return;

        switch (mMsgState)
        {
            default:
                break;
            case MessageState.STATE_MSG_MAIN:
                CloseMessageManager();
                break;
        }
    }

    // 메세지 초기화
    public void InitMessageManager()	// 처음 초기화 하는 곳
    {      
        // Resolves the managers and subscribes first, so the handler for the box result is
        // attached before the request is sent.
        InitInstance();

        // 메세지 리스트 접속
        messageDataManager.RequestMessageBox();
    }

    public void ChangeToggleState()
    {
        // The receive-all button appears only on the normal tab and is enabled only while the data
        // manager reports at least one reward message.
        btnReceiveAll.gameObject.SetActive(mIsNormalBox);

        if (mIsNormalBox)
        {
            if (messageDataManager.GetRewardMessageCount() > 0)
            {
                btnReceiveAll.isEnabled = true;
            }
            else
            {
                btnReceiveAll.isEnabled = false;
            }
        }

        UILabel normalMessageLabel = toggleState[0].gameObject.transform.Find("Label").GetComponent<UILabel>();
        UILabel exchangeMessageLabel = toggleState[1].gameObject.transform.Find("Label").GetComponent<UILabel>();

        UISprite normalIcon = toggleState[0].gameObject.transform.Find("Icon").GetComponent<UISprite>();
        UISprite exchangeIcon = toggleState[1].gameObject.transform.Find("Icon").GetComponent<UISprite>();

        // Each tab shows its icon while its dictionary holds at least one message, e.g. 2 normal
        // and 0 exchange show only the normal icon.
        bool showNormalIcon = msgCount > 0 ? true : false;
        bool showExchangeIcon = msgExchangeCount > 0 ? true : false;
        normalIcon.gameObject.SetActive(showNormalIcon);
        exchangeIcon.gameObject.SetActive(showExchangeIcon);

        // Setting both toggles here also restores them whenever a click is refused by the tab
        // handlers.
        toggleState[0].value = mIsNormalBox;
        toggleState[1].value = !mIsNormalBox;
        
        if (mIsNormalBox)
        {
            // The active tab's label is white and the inactive one is drawn at half grey.
            normalMessageLabel.color = new Color(1.0f, 1.0f, 1.0f);
            exchangeMessageLabel.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            exchangeMessageLabel.color = new Color(1.0f, 1.0f, 1.0f);
            normalMessageLabel.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    public void OpenNormalMessage()
    {
        // While locked or already on this tab, it only reapplies the toggle state, so the clicked
        // toggle snaps back to the current tab.
        if (!mIsEnableKey || mIsNormalBox)
        {
            ChangeToggleState();
            return;
        }

        // The lock stays on until MessageScrollListComplete runs after the rebuild.
        mIsEnableKey = false;
        mIsNormalBox = true;
        ChangeToggleState();
        ShowMessageBox();
    }

    public void OpenExchangeMessage()
    {
        if (!mIsEnableKey || !mIsNormalBox)
        {
            ChangeToggleState();
            return;
        }

        mIsEnableKey = false;
        mIsNormalBox = false;
        ChangeToggleState();
        ShowMessageBox();
    }

    /// <summary>
    /// This is both the message box result handler and the common refresh point after a read, a
    /// clan action or the car animation, and it always rebuilds from the data manager's current
    /// dictionaries.
    /// </summary>
    public void GetMessageComplete()
    {
        LoadMenuManager.instance.DestroyBeforeMenu(atlasMessage.name);
        
		NGUITools.SetActive(panelMessage.gameObject, true);
        
        msgCount = messageDataManager.messageInfoDic.Count;
        msgExchangeCount = messageDataManager.messageExchangeInfoDic.Count;

        // Both tabs are counted together, e.g. 3 normal and 2 exchange messages show "5"; the n0
        // format adds group separators for large totals.
        int totalCount = msgCount + msgExchangeCount;

        labelMsgCount.text = string.Format("{0:n0}", totalCount);
        ChangeToggleState();

        if (totalCount == 0) // 수신박스에 배치된 메세지가 0개 
        {
            // The empty popup uses POPUP_MESSAGE_CLOSE, so its OK or close button shuts the whole
            // screen.
            OpenEmptyPopup();
        }
        else 									// 001 받은 메세지 리스트가 있는 경우...
        {
            mIsEnableKey = false;
            ShowMessageBox();
        }
    }

    private void ShowMessageBox()
    {
		mMsgState = MessageState.STATE_MSG_MAIN;

        // Subscribed before the list is built because ShowMessageScrollList raises the event
        // synchronously at its end.
        msgScrollList.scrollListComplete += MessageScrollListComplete;

        if(mIsNormalBox)
            msgScrollList.ShowMessageScrollList(messageDataManager.messageInfoDic);
        else
            msgScrollList.ShowMessageScrollList(messageDataManager.messageExchangeInfoDic);
    }

    void MessageScrollListComplete()
    {
        // The handler removes itself, so repeated ShowMessageBox calls never stack handlers and
        // each build unlocks input once.
        msgScrollList.scrollListComplete -= MessageScrollListComplete;

        mIsEnableKey = true;
    }

    private void OpenEmptyPopup() // 002 팝업호출
    {
		mIsEnableKey = false;

        popupUIManager.OpenSinglePopup(
            Localization.Localize("POPUP_MESSAGE_TITLE"),
            Localization.Localize("POPUP_MESSAGE_NONE_ERROR_DESC"),
            Localization.Localize("OK"),
            (int)PopupType.POPUP_MESSAGE_CLOSE
        );    
    }

    public void CloseMessageManager()
    {
        // Resetting the state first makes the back key ignored while the next screen loads.
        mMsgState = MessageState.STATE_NONE;
        msgScrollList.RemoveScrollList(); // 스크롤 리스트 제거
        RemoveDelegate(); // 델리게이트 제거

        StartCoroutine(CloseUI()); // 창닫기
    }

    public void Destroy()
    {
        // Tears down right away, without loading another screen as CloseMessageManager does.
        msgScrollList.RemoveScrollList(); // 스크롤 리스트 제거
        RemoveDelegate(); // 델리게이트 제거

        NGUITools.SetActive(panelMessage.gameObject, false);
        NGUITools.Destroy(gameObject);
    }

    IEnumerator CloseUI()
    {
        string bundleName;
        string assetName;
        // The screen returned to depends on GameManager.defaultPath: the mission screen for the
        // mission path, the main screen otherwise.
        if (GameManager.defaultPath == GameManager.DefaultPath.DEFAULT_PATH_MISSION)
        {
            bundleName = "UIMission";
            assetName = "Mission";
        }
        else
        {
            bundleName = "UIMain";
            assetName = "Main";
        }

        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasMessage, null));
    }

    // 메세지 셀렉
    public void SelectMessage(int msgNo)	// 메세지 선택 눌렀을 때 처리
    {
        // Row clicks are dropped while another request or popup is pending.
        if (!mIsEnableKey) {
            return;
        }

        mIsEnableKey = false;

        mSelectMessageNo = msgNo;

        tellalix.protocol.player_message_box_info msgInfo = null;
        if (mIsNormalBox)
        {
            // The number must be a key in the current tab's dictionary, because the indexer throws
            // otherwise.
            msgInfo = messageDataManager.messageInfoDic[mSelectMessageNo];
        }
        else
        {
            msgInfo = messageDataManager.messageExchangeInfoDic[mSelectMessageNo];
        }

        mMessageType = msgInfo.GetPropTable(CmdTableIndex.TYPE);

        // A clan invite opens a reject/OK choice popup; every other type sends a read request,
        // whose reply comes through ShowMessageResult or errorResult.
        if (mMessageType == (int)MessageType.CLANINVITE)
        {
            popupUIManager.OpenChoosePopup(
                    Localization.Localize("CLAN_INVITEMESSAGE_DESC"),
                    msgInfo.GetTextTable(CmdTableIndex.SENDER) + Localization.Localize("CLAN_INVITEMESSAGE_POPUP_DESC"),
                    Localization.Localize("CLAN_INVITEMESSAGE_REJECT"),
                    Localization.Localize("OK"),
                    (int)PopupType.POPUP_CLAN_INVITEMESSAGE
            );
        }
        else
        {
            // 보상 받기
            messageDataManager.RequestMessageRead(mSelectMessageNo, mIsNormalBox); // 메세지 개별 요청시
        }
    }

    void OpenCarEffect()
    {
        // Used on the exchange tab after a confirmed result, before the list is rebuilt.
        StartCoroutine(SuspendUI());
    }

    IEnumerator SuspendUI()
    {
        // While the animation runs, no data, popup or back-key event reaches this screen;
        // CloseCarEffect subscribes the handlers again.
        RemoveDelegate();

        GameObject carAnimationObj = null;
        yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>("UICarAnimation", "CarAnimation", (result) => {
            carAnimationObj = result;
            // The loaded prefab is instantiated under "UI Root/Camera", outside this screen's own
            // hierarchy.
            NGUITools.AddChild(GameObject.Find("UI Root/Camera").gameObject, result);
        }));
    }

    public void CloseCarEffect()
    {
        // Undoes SuspendUI, unlocks input and rebuilds the list from current data.
        AddDelegate();

        mIsEnableKey = true;
        GetMessageComplete();
    }

    private void ShowMessageResult(tellalix.protocol.game_item_info itemInfo)
    {
        // Looks the selected message up again, so it must still be in the current tab's dictionary
        // when the read result arrives.
        tellalix.protocol.player_message_box_info msgInfo = null;
        if (mIsNormalBox)
        {
            msgInfo = messageDataManager.messageInfoDic[mSelectMessageNo];
        }
        else
        {
            msgInfo = messageDataManager.messageExchangeInfoDic[mSelectMessageNo];
        }

        mMessageType = msgInfo.GetPropTable(CmdTableIndex.TYPE);

        // Clan refuse and kick messages show the sender followed by text entry 574 of the message.
        if (mMessageType == (int)MessageType.CLANREFUSE)
        {
            popupUIManager.OpenSinglePopup(
                Localization.Localize("POPUP_MESSAGE_TITLE"),
                msgInfo.GetTextTable(CmdTableIndex.SENDER) + "\n" +
                msgInfo.GetTextTable(574),
                Localization.Localize("OK"),
                (int)PopupType.POPUP_MESSAGE_LEADER_CHANGE
            );
             
        }
        else if (mMessageType == (int)MessageType.CLANKICK)
        {
            popupUIManager.OpenSinglePopup(
                Localization.Localize("POPUP_MESSAGE_TITLE"),
                msgInfo.GetTextTable(CmdTableIndex.SENDER) + "\n" +
                msgInfo.GetTextTable(574),
                Localization.Localize("OK"),
                (int)PopupType.POPUP_MESSAGE_LEADER_CHANGE
            );
             
        }
        else if(mMessageType == (int)MessageType.ITEM || mMessageType == (int)MessageType.EVENT_ITEM || mMessageType == (int)MessageType.EXCHANGE || mMessageType == (int)MessageType.TEXT)
        {
            // Reward lines are read from the item table returned with the read result, not from
            // the message itself.
            string rewardStr = string.Empty;
            Dictionary<short, int > rewardData = new Dictionary<short,int>(itemInfo.GetItemTable());
            foreach(KeyValuePair<short, int> itemData in rewardData)
            {
                // Each entry adds "\n" plus one formatted line, e.g. a COIN entry with value 100
                // adds the MSG_DESC_COIN text filled with 100.
                switch (itemData.Key)
                {
                    // Any key not listed below is treated as a car id, and its name comes from
                    // GarageDataManager.GetCarName.
                    default:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_CARD"), Localization.Localize(GarageDataManager.GetCarName(itemData.Key)), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.COIN :
						rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_COIN"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.TROPHY :
						rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_TROPHY"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.CLOVER :
						rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_CLOVER"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.COUPON :
						rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_COUPON"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.CLANKEY :
						rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_CLANKEY"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.EXP_5:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_5"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EXP_4:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_4"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EXP_3:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_3"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EXP_2:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_2"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EXP_1:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_1"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.JOKER_1 :
                        // The joker grade is the first format argument and the count is the
                        // second.
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), (int)eJokerGrade.One, itemData.Value);
                        break;
                    case (int)eGAME_ITEM.JOKER_2:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), (int)eJokerGrade.Two, itemData.Value);
                        break;
                    case (int)eGAME_ITEM.JOKER_3:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), (int)eJokerGrade.Three, itemData.Value);
                        break;
                    case (int)eGAME_ITEM.JOKER_4:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), (int)eJokerGrade.Four, itemData.Value);
                        break;
                    case (int)eGAME_ITEM.JOKER_5:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), (int)eJokerGrade.Five, itemData.Value);
                        break;
                    case (int)eGAME_ITEM.JOKER_6:
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), (int)eJokerGrade.Six, itemData.Value);
                        break;
                    case (int)eGAME_ITEM.POWER :
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_GASTANK"), itemData.Value);
                        break;

                    case (int)eGAME_ITEM.ITEM_01 :
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM01"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.ITEM_02 :
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM02"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.ITEM_03 :
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM03"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.ITEM_04 :
                        rewardStr += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM04"), itemData.Value);
                        break;

                    // 한정 진화부품 박스
                    case (int)eGAME_ITEM.EVOLVE_ITEM:
                        // These items share the "{0} X {1}" layout, e.g. a label followed by " X
                        // 3" for a count of 3.
                        rewardStr += "\n" + string.Format("{0} X {1}", Localization.Localize("LABEL_EVOLVE_ITEM"), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.BOX_ZENTEMEX:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("TITLE_ZENTEMEX")), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.BOX_CHOROQ:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("TITLE_CHOROQ")), itemData.Value);
                        break;                   
                    case (int)eGAME_ITEM.BOX_UNIQUE:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("LABEL_UNIQUE")), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.BOX_SPECIAL:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_GET_ENABLE_PARTS_TYPE"), Localization.Localize("LABEL_SPECIAL")), itemData.Value);
                        break;

                    // 기본 일반 교환권
                    case (int)eGAME_ITEM.EX_NORMAL_MIN:
                        // The four normal tickets map MIN, MIDDLE, MAX and BEST to grades B, A, S
                        // and SS.
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), (int)eGarageGrade.B), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EX_NORMAL_MIDDLE:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), (int)eGarageGrade.A), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EX_NORMAL_MAX:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), (int)eGarageGrade.S), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.EX_NORMAL_BEST:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_NORMAL_TICKET"), (int)eGarageGrade.SS), itemData.Value);
                        break;

                    // Zentemex 자동차 교환권 
                    case (int)eGAME_ITEM.ZENTEMEX_EXCHANGE_A_CLASS:	
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_ZENTEMEX_TICKET"), (int)eGarageGrade.A), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.ZENTEMEX_EXCHANGE_S_CLASS:	
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_ZENTEMEX_TICKET"), (int)eGarageGrade.S), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.ZENTEMEX_EXCHANGE_SS_CLASS:	
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_ZENTEMEX_TICKET"), (int)eGarageGrade.SS), itemData.Value);
                        break;

                    // Crazycar 자동차 교환권 
			        case (int)eGAME_ITEM.CRAZYCAR_EXCHANGE_A_CLASS:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_CHOROQ_TICKET"), (int)eGarageGrade.A), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.CRAZYCAR_EXCHANGE_S_CLASS:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_CHOROQ_TICKET"), (int)eGarageGrade.S), itemData.Value);
                        break;
                    case (int)eGAME_ITEM.CRAZYCAR_EXCHANGE_SS_CLASS:
                        rewardStr += "\n" + string.Format("{0} X {1}", string.Format(Localization.Localize("LABEL_EXCHANGE_CHOROQ_TICKET"), (int)eGarageGrade.SS), itemData.Value);
                        break;	
                    // 오토드라이브 배터리
                    case (int)eGAME_ITEM.AUTO_DRIVE_BATTERY:
                        rewardStr += "\n" + string.Format("{0} X {1}", Localization.Localize("AUTO_DRIVE_BATTERY"), itemData.Value);
                        break;
                }
            }

            // Every branch above uses POPUP_MESSAGE_LEADER_CHANGE, so confirming any of them
            // removes the selected message and refreshes.
            popupUIManager.OpenSinglePopup(
                Localization.Localize("POPUP_MESSAGE_TITLE"),
                msgInfo.GetTextTable(CmdTableIndex.SENDER) + rewardStr,
                Localization.Localize("OK"),
                (int)PopupType.POPUP_MESSAGE_LEADER_CHANGE
            );
        }
    }

    private void ShowReadAllMessageResult(tellalix.protocol.game_item_info itemInfo)
    {
        // POPUP_MESSAGE_VALUE makes the OK button reload the whole box.
        popupUIManager.OpenSinglePopup(
            Localization.Localize("POPUP_MESSAGE_TITLE"),
            Localization.Localize("MSG_ALL_RECEIVE"),
            Localization.Localize("OK"),
            (int)PopupType.POPUP_MESSAGE_VALUE
        );
    }

    // 단일 팝업 확인 버튼
    void PushSinglePopupBtn(int popupType)
    {
        // Popup manager events carry a popupType, and each branch handles only the popups this
        // screen opened.
        if (popupType == (int)PopupType.POPUP_MESSAGE_CLOSE)
        {
            mIsEnableKey = true;
            CloseMessageManager();
        }
        else if (popupType == (int)PopupType.POPUP_MESSAGE_VALUE)
        {		
            // Only the normal dictionary is emptied before the new request; input stays locked
            // until the rebuilt list completes.
            messageDataManager.messageInfoDic.Clear();
            messageDataManager.RequestMessageBox();
        }      
        else if (popupType == (int)PopupType.POPUP_MESSAGE_LEADER_CHANGE)
        {
            // On the exchange tab the car animation plays first, and CloseCarEffect does the
            // refresh afterwards.
            messageDataManager.RemoveMessage(mSelectMessageNo);
            if (mIsNormalBox)
            {
                mIsEnableKey = true;
                GetMessageComplete();
            }
            else
            {
                GarageDataManager.carAnimationEffectType = (int)CarAnimationEffectType.MESSAGE;
                OpenCarEffect();
            }
        }
		else
        {
            // Any other type, including POPUP_ERROR, only releases the input lock.
            mIsEnableKey = true;
        }
    }

    // 팝업 닫기(x버튼)
    void PushClosePopupBtn(int popupType)
    {
        if (popupType == (int)PopupType.POPUP_MESSAGE_CLOSE)
        {
            // Closing the empty-box popup with the x button also shuts the screen.
            CloseMessageManager();
        }
        else if (popupType == (int)PopupType.POPUP_MESSAGE_LEADER_CHANGE)
        {
            // Closing a result popup with the x button removes the message and refreshes at once,
            // with no car animation on either tab.
            messageDataManager.RemoveMessage(mSelectMessageNo);
            mIsEnableKey = true;
            GetMessageComplete();
        }

        // Input is unlocked for every popup type closed this way.
        mIsEnableKey = true;

    }

    System.Collections.IEnumerator LoadClanInfo(tellalix.protocol.clan_info clanInfo)
    {
        GameObject pref = null;
        yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>("UIClan", "ClanInfoPopup", (result) =>
        {
            if (result != null)
            {
                pref = result;
            }
        }));


        // The clan info popup receives this manager, the clan data and the selected message number
        // before it is shown.
        if (pref != null)
        {
            GameObject goInstant = NGUITools.AddChild(transform.parent.gameObject, pref);
            goInstant.GetComponent<UIClanInfoPopup>().uiMessageManager = this;
            goInstant.GetComponent<UIClanInfoPopup>().clanInfo = clanInfo;
            goInstant.GetComponent<UIClanInfoPopup>().messageNo = mSelectMessageNo;
        }
    }
    
    public void OnClanInfoClose()
    {
        // Ends a clan info view the same way as a confirmed result: the message is removed and the
        // list rebuilt.
        messageDataManager.RemoveMessage(mSelectMessageNo);
        mIsEnableKey = true;
        GetMessageComplete();
    }

    public void OnClanInviteReplyDenyComplete(int result, int clanJoinRemainTime, bool isJoinRequested)
    {
        // The reply parameters are not read; the invite is removed and the list rebuilt in every
        // case.
        messageDataManager.RemoveMessage(mSelectMessageNo);
        mIsEnableKey = true;
        GetMessageComplete();
    }

    public void OnClanInviteMessage(int result, tellalix.protocol.clan_info clanInfo)
    {
        // SUCCESS loads the clan info popup; CLAN_ALREADY_JOIN_ME shows a popup whose OK removes
        // the invite; any other code goes to the error popup.
        if (result == (int)ResultCode.SUCCESS)
        {
            StartCoroutine(LoadClanInfo(clanInfo));
        }
        else if(result == (int)ResultCode.CLAN_ALREADY_JOIN_ME)
        {
            popupUIManager.OpenSinglePopup(
                Localization.Localize("CLAN_JOIN_FAIL_POPUP_TITLE"),
                Localization.Localize("CLAN_INVITEMESSAGE_JOINFAIL_DESC4"),
                Localization.Localize("OK"),
                (int)PopupType.POPUP_MESSAGE_LEADER_CHANGE
            );
        }
        else
        {
            ShowErrorResult(result);
        }
    }

    void ShowGetCardEffect()
    {
    }

    // 선택 팝업 중 왼쪽 버튼
    public void PushChoosePopupLeftBtn(int popupType)
    {
        if (popupType == (int)PopupType.POPUP_CLAN_INVITEMESSAGE)
        {
            // The left button rejects the invite, and its reply comes back to
            // OnClanInviteReplyDenyComplete.
            ClanManager.instance.RequestPlayerClanInviteReply(OnClanInviteReplyDenyComplete, mSelectMessageNo, (int)ClanInviteResultCode.CLAN_INVITE_RESULT_CODE_REJECT);
        }
    }

    // 선택 팝업 중 오른쪽 버튼(예를 누름)
    public void PushChoosePopupRightBtn(int popupType)
    {
        if (popupType == (int)PopupType.POPUP_CLAN_INVITEMESSAGE)
        {
            // The right button requests the invite details, which arrive in OnClanInviteMessage.
            ClanManager.instance.RequestPlayerClanInviteMessage(OnClanInviteMessage, mSelectMessageNo);
        }
    }

    // 버튼에서 직접 메세지를 받아옴
    public void MessageReadAll()
    {
        if (!mIsEnableKey)
            return;

        // The lock stays on until the result popup's OK reloads the box and the rebuilt list
        // completes.
        mIsEnableKey = false;
        messageDataManager.RequestMessageReadAll();
    }


    /// <summary>
    /// Also subscribed to the data manager's errorResult; without a title or message it uses the
    /// localized defaults, with the code filled into ERROR_CODE.
    /// </summary>
    public void ShowErrorResult(int resultCode, string popUpTitle = null, string popUpMessage = null)
    {
        string resultTitle = string.Empty;
        string resultMsg = string.Empty;

        if (popUpTitle != null)
        {
            resultTitle = popUpTitle;
        }
        else
        {
            resultTitle = Localization.Localize("ERROR_POPUP_TITLE");
        }

        if (popUpMessage != null)
        {
            resultMsg = popUpMessage;
        }
        else
        {
            resultMsg = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
        }
            
        // 에러발생
        popupUIManager.OpenSinglePopup(        
            resultTitle,
            resultMsg,
            Localization.Localize("OK"),
            (int)PopupType.POPUP_ERROR
        );
    }
}
