/*
 * Builds and runs the clan member screen, and on the leader's side also a paged list of join
 * requests, as an NGUI panel. Start waits for the clan atlas, then asks ClanManager for the member
 * list. OnClanMemberList feeds SetMemberInfo, which rebuilds the grid rows and then unlocks input.
 * One enableClick flag serializes all button handlers: each action clears it and a completion path
 * sets it again. Popup results come back through popupUIManager delegates, and OnOkBtn turns the
 * popup type into a follow-up action. The panel is left through LoadPanel, which drops the
 * back-key and popup subscriptions first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using tellalix.protocol;

public class UIClanMember : MonoBehaviour {
    private ClanManager clanMgr;
    private Transform trGrid;
    public GameObject goScroll;
    public GameObject prefMemberItem;

    public UIToggle[] toggleState;
    public GameObject goPanel;
    public Transform trPanelDummy;
    public GameObject goPanelTop;

    public GameObject goClanJoin;
    public GameObject[] clanJoinObj;
    public UIButton[] btnArrow;

    /// <summary>
    /// Input gate shared by every handler. It is false until the first list is shown, cleared when
    /// an action starts, and set again by the matching completion callback or popup handler.
    /// </summary>
    private bool enableClick = false;
    private PopupUIManager popupUIManager;
    public UIAtlas atlasClan;

    /// <summary>
    /// Chooses which view the leader toggles show: false for the member grid, true for the join
    /// request pages.
    /// </summary>
    private bool mIsShowRequestJoinList = false;
    /// <summary>
    /// Makes sure the clip region and grid scale are multiplied by the dummy scale only once, even
    /// though SetMemberInfo runs on every refresh.
    /// </summary>
    private bool initScrollRegion = false;

    /// <summary>
    /// Current page into clanMgr.mJoinRequestPageList. RefreshJoinPage clamps it, so the Prev and
    /// Next handlers can step it freely.
    /// </summary>
    private int clanJoinPageIndex = 0;

    void Start() {
        // Start2 runs only as the atlas loader's callback, so nothing that needs atlasClan is set
        // up before the atlas is ready.
        StartCoroutine(UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan));
    }

    void Start2() {
        clanMgr = ClanManager.instance;

        UIPanel uiPopupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = uiPopupPanel.GetComponent<PopupUIManager>();
        // OnOkBtn stays subscribed for the life of the panel, so it reacts to every single-button
        // popup this class opens, including invite results. RemovePopupDelegate undoes this.
        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.pushPopupCloseBtn += OnOkBtn;

        trGrid = goScroll.transform.Find("UIGrid");

        // OnClanMemberList is passed as the callback. It receives the result code and the
        // last-visit time that marks rows as new.
        clanMgr.RequestPlayerClanMemberList(OnClanMemberList);
    }

    void Update() {
       
    }

    /// <summary>
    /// Unhooks the back key and the popup handlers before loading the next UI, so a popup or back
    /// press during the switch cannot reach this panel. Touch is turned back on before LoadUI
    /// starts.
    /// </summary>
    IEnumerator LoadPanel(string bundleName, string assetName) {
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;

        RemovePopupDelegate();

        MainMenuManager.EnableTouch(true);
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasClan, null, true));
    }

    IEnumerator ChangeBackButton() {
        // Touch is blocked here and turned back on inside LoadPanel, just before the Clanner panel
        // of the UIClan bundle is loaded.
        MainMenuManager.EnableTouch(false);
        yield return StartCoroutine(LoadPanel("UIClan", "Clanner"));
    }

    public void OnBack() {
        if (!enableClick) return;        
        enableClick = false;
        StartCoroutine(ChangeBackButton());
    }

    /// <summary>
    /// Takes whole days only. A gap of 30 hours gives Days = 1 and the formatted days text, while
    /// 23 hours or a future timestamp gives the "today" text.
    /// </summary>
    public string GetLastLogin(int lastLoginTime) {
        DateTime lastLogin = Util.TimestampToDateTime((long)lastLoginTime);
        DateTime curLogin = Util.GetCompensationTime();

        TimeSpan diff = curLogin - lastLogin;

        if (diff.Days > 0) 
            return string.Format(Localization.Localize("CLAN_REMAINTIME"), diff.Days);
        else 
            return Localization.Localize("CLAN_TODAY");
    }

    /// <summary>
    /// The wait lets the panel finish its current frame before its clip region is read. The scroll
    /// view then stays hidden while rows are rebuilt one by one, each waiting for its car and flag
    /// textures in turn.
    /// </summary>
    IEnumerator SetMemberInfo(int lastVisitTime) {
        yield return new WaitForEndOfFrame();

        if (!initScrollRegion) {
            Vector4 clipRange =goScroll.GetComponent<UIPanel>().baseClipRegion;
            // Scales the clip rectangle by the dummy's scale. For example, a clip of (0,0,800,400)
            // with a dummy scale of 0.9 becomes (0,0,720,360). The grid gets the same x and y
            // scale so the rows fit the new region.
            goScroll.GetComponent<UIPanel>().baseClipRegion = new Vector4(clipRange.x * trPanelDummy.localScale.x, clipRange.y * trPanelDummy.localScale.y,
                                                                   clipRange.z * trPanelDummy.localScale.x, clipRange.w * trPanelDummy.localScale.y);

            trGrid.localScale = new Vector3(trPanelDummy.localScale.x, trPanelDummy.localScale.y, 0.0f);
            initScrollRegion = true;
        }

        // Old rows are removed before the rebuild, so repeated refreshes never stack duplicates.
        clanMgr.RemoveChildren(trGrid);
        goScroll.SetActive(false);

        int clanIndex = 0;
        foreach (clan_member_info calnMemberInfo in clanMgr.mClanMemberList.GetClanMemberList()) {
            int carNo = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.PLAYER_DEFAULT_CAR_NO);
            int carLv = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.PLAYER_DEFAULT_CAR_LV);
            int lastLoginTime = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.PLAYER_LAST_LOGIN_DATE);
            int clanAuthority = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.CLAN_AUTHORITY);
            int playerLv = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.PLAYER_LV);
            int joinTime = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.CLAN_JOIN_TIME);
            int clanEntry = calnMemberInfo.GetPropTable((short)AAEnum.PlayerPropType.CLAN_ENTRY_TYPE);
            long playerNo = calnMemberInfo.GetPlayerNo();
            string nickName = calnMemberInfo.GetTextTable((short)AAEnum.PlayerTextType.PLAYER_NICKNAME);
            string countryCode = calnMemberInfo.GetTextTable((short)AAEnum.PlayerTextType.COUNTRY_CODE);

            GameObject goMember = NGUITools.AddChild(trGrid.gameObject, prefMemberItem);
            Transform trMember = goMember.transform;
            // The row is named after its list index. ChangeEditButton later parses the Edit
            // button's parent name, so the third row is named "2" and selects member 2.
            trMember.name = clanIndex.ToString();
            clanIndex++;

            trMember.Find("Left/Rank").GetComponent<UILabel>().text = playerLv.ToString();
            trMember.Find("Car/Lv").GetComponent<UILabel>().text = carLv.ToString();
            trMember.Find("Left/Authority/Label").GetComponent<UILabel>().text = clanMgr.GetClanAuthorityString(clanAuthority);
            trMember.Find("Left/Authority").GetComponent<UISprite>().spriteName = clanMgr.GetClanAuthoritySpriteName(clanAuthority);
            trMember.Find("Left/Name").GetComponent<UILabel>().text = nickName;
            trMember.Find("Left/LastLogin").GetComponent<UILabel>().text = GetLastLogin(lastLoginTime);
            // The Entry marker is only ever switched on here. A recycled prefab starts from its
            // own default state.
            if(clanEntry == 1)
                trMember.Find("Left/Entry").gameObject.SetActive(true);

            // A member counts as new when they joined after the viewer's last visit. With
            // lastVisitTime 1000, joinTime 1200 shows New and joinTime 900 hides it.
            if (joinTime > lastVisitTime) {
                trMember.Find("Left/New").gameObject.SetActive(true);
            } else {
                trMember.Find("Left/New").gameObject.SetActive(false);
            }

            // Integer division gives the grade from the thousands digit. Car 3015 gives grade 3
            // and the sprite "cup_list_car_c2".
            int carGrade = carNo / 1000;

            trMember.Find("Car/Grade").GetComponent<UISprite>().spriteName = "cup_list_car_c" + (carGrade - 1).ToString();

            Transform trEdit = trMember.Find("Edit");

            // A leader can edit every non-leader row. A vice leader can edit only officer and
            // member rows and sees the leader and vice-leader rows dimmed. Any other rank sees
            // every Edit button dimmed. Only rows given UIButtonMessage send OnClanMember.
            if (clanMgr.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.LEADER) {
                if (clanAuthority != (int)CLAN.AUTHORITY_CLASS.LEADER) {
                    NGUITools.AddWidgetCollider(trEdit.gameObject);
                    // UIButtonMessage sends OnClanMember to this object and passes the Edit
                    // button's GameObject, which ChangeEditButton reads back.
                    UIButtonMessage msg = NGUITools.AddMissingComponent<UIButtonMessage>(trEdit.gameObject);
                    msg.target = gameObject;
                    msg.functionName = "OnClanMember";
                    UIButtonColor uiButtonColor = NGUITools.AddMissingComponent<UIButtonColor>(trEdit.gameObject);
                    uiButtonColor.pressed = Color.gray;
                }
            } else if (clanMgr.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.VICE_LEADER) {
                if (clanAuthority == (int)CLAN.AUTHORITY_CLASS.LEADER || clanAuthority == (int)CLAN.AUTHORITY_CLASS.VICE_LEADER) {
                    trEdit.Find("Dim").gameObject.SetActive(true);
                }

                if (clanAuthority == (int)CLAN.AUTHORITY_CLASS.OFFICER || clanAuthority == (int)CLAN.AUTHORITY_CLASS.MEMBER) {
                    NGUITools.AddWidgetCollider(trEdit.gameObject);
                    UIButtonMessage msg = NGUITools.AddMissingComponent<UIButtonMessage>(trEdit.gameObject);
                    msg.target = gameObject;
                    msg.functionName = "OnClanMember";
                    UIButtonColor uiButtonColor = NGUITools.AddMissingComponent<UIButtonColor>(trEdit.gameObject);
                    uiButtonColor.pressed = Color.gray;
                }
            } else {
                trEdit.Find("Dim").gameObject.SetActive(true);
            }

            // The viewer's own row always has a dimmed Edit button, whatever the rank checks above
            // did. Every other row gets its Left/Dim overlay switched on instead.
            if (playerNo == AuthConnector.playerID) {
                trEdit.Find("Dim").gameObject.SetActive(true);
            } else {
                trMember.Find("Left/Dim").gameObject.SetActive(true);
            }

            UITexture flagTexture = trMember.Find("Left/Flag").GetComponent<UITexture>();
            UITexture carIconTexture = trMember.Find("Car/CarIcon").GetComponent<UITexture>();

            // The row's detail trigger receives the player number so tapping the row can open that
            // player's details.
            trMember.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;

            // Each load is awaited before the next, so rows fill in order. The lambda captures the
            // locals declared in this iteration, so each callback writes to its own row.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString(), (Texture2D texture) => {
                if (carIconTexture != null) {
                    carIconTexture.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv = (short)carLv;
                    carIconTexture.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo = (short)carNo;
                    carIconTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    carIconTexture.mainTexture = texture;
                    carIconTexture.gameObject.SetActive(true);
                }
            }));

            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryCode, (Texture2D texture) => {
                flagTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                flagTexture.mainTexture = texture;
                flagTexture.gameObject.SetActive(true);
            }));
        }

        // The grid is repositioned only after all rows exist, and the scroll view is shown a frame
        // later so rows appear in their final layout.
        yield return new WaitForEndOfFrame();
        trGrid.GetComponent<UIGrid>().repositionNow = true;
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

        goScroll.SetActive(true);

        yield return new WaitForEndOfFrame();

        // Controls are revealed and input unlocked only here, after the rebuild. Before that,
        // clicks are ignored.
        ShowClanInvite();

        goPanelTop.SetActive(true);
        goPanel.SetActive(true);
        enableClick = true;
        LoadMenuManager.instance.DestroyBeforeMenu(atlasClan.name);
        // Removing before adding keeps exactly one BackEvent subscription however many times the
        // list is rebuilt, because removing a handler that is not subscribed does nothing in C#.
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
    }

    public void OnClanMemberList(int result, int lastVisitTime) {
        // A result of 1 means success. The count label reads current/max, for example "18/30".
        if (result == 1) {
            int maxClanPlayerCnt = DataManager.instance.clanMaxPlayerCount;
            int curClanPlayerCnt = clanMgr.mClanMemberList.GetClanMemberList().Length;
            goPanelTop.transform.Find("MemberCount/Sprite/Label").GetComponent<UILabel>().text = curClanPlayerCnt + "/" + maxClanPlayerCnt.ToString();

            ChangeClanMemberToggle();
            StartCoroutine(SetMemberInfo(lastVisitTime));
        } else {
            // On failure no grid is built, but the screen is still unlocked, the previous menu
            // released and the back key hooked, as at the end of SetMemberInfo.
            ShowErrorResult(result);
            enableClick = true;
            LoadMenuManager.instance.DestroyBeforeMenu(atlasClan.name);
            BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
            BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        }
    }

    void BackEvent() {
        OnBack();
    }

    private void ChangeClanMemberToggle() {
        // Only a leader sees the two toggles that switch between the member list and join
        // requests.
        bool bToggle = clanMgr.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.LEADER ? true : false;
        
        toggleState[0].gameObject.SetActive(bToggle);
        toggleState[1].gameObject.SetActive(bToggle);

        if (!bToggle) return;

        UILabel leftLabel = toggleState[0].gameObject.transform.Find("Label").GetComponent<UILabel>();
        UILabel rightLabel = toggleState[1].gameObject.transform.Find("Label").GetComponent<UILabel>();
        UISprite icon = toggleState[1].gameObject.transform.Find("Icon").GetComponent<UISprite>();

        // Keeps the two toggles mutually exclusive and in step with mIsShowRequestJoinList,
        // whatever state a click left them in.
        toggleState[0].value = mIsShowRequestJoinList ? false : true;
        toggleState[1].value = mIsShowRequestJoinList;

        // The icon on the join-requests toggle shows that requests are pending.
        if (clanMgr.mClanJoinRequestList.GetRequestList().Length > 0) {
            icon.gameObject.SetActive(true);
        } else {
            icon.gameObject.SetActive(false);
        }

        // The active tab's label is white and the inactive one is grey.
        if (!mIsShowRequestJoinList) {
            leftLabel.color = new Color(1.0f, 1.0f, 1.0f);
            rightLabel.color = new Color(0.5f, 0.5f, 0.5f);
        } else {
            rightLabel.color = new Color(1.0f, 1.0f, 1.0f);
            leftLabel.color = new Color(0.5f, 0.5f, 0.5f);
        } 
    }

    public void OpenClanMemberList() {
        // When input is locked or the member view is already showing, the toggles are only
        // re-synced so they show the actual view again.
        if (!enableClick || mIsShowRequestJoinList == false) {
            ChangeClanMemberToggle();
            return;
        }

        enableClick = false;
        mIsShowRequestJoinList = false;
        ChangeClanMemberToggle();

        ShowClanMemberList();
    }

    private void ShowClanMemberList() {
        // Leaving the join view resets paging, so coming back starts at page 0.
        clanJoinPageIndex = 0;
        goClanJoin.SetActive(false);

        int maxClanPlayerCnt = DataManager.instance.clanMaxPlayerCount;
        int curClanPlayerCnt = clanMgr.mClanMemberList.GetClanMemberList().Length;
        goPanelTop.transform.Find("MemberCount/Sprite/Label").GetComponent<UILabel>().text = curClanPlayerCnt + "/" + maxClanPlayerCnt.ToString();
        // Unlike the first load, the new-member threshold comes from RankData rather than from a
        // server callback. SetMemberInfo sets enableClick again when it finishes.
        StartCoroutine(SetMemberInfo(RankData.instance.ClanMemberLastVisitedTime));
    }

    public void OpenClanJoinList() {
        // Mirror of OpenClanMemberList: it does nothing but re-sync when locked or when the join
        // view is already active.
        if (!enableClick || mIsShowRequestJoinList == true) {
            ChangeClanMemberToggle();
            return;
        }

        enableClick = false;
        mIsShowRequestJoinList = true;
        ChangeClanMemberToggle();

        StartCoroutine(RefreshJoinPage());
    }

    public void PrevJoinPage() {
        if (!enableClick) return;

        enableClick = false;
        // The index may step past either end. RefreshJoinPage clamps it and disables the arrow at
        // that edge.
        clanJoinPageIndex--;
        StartCoroutine(RefreshJoinPage());
    }

    public void NextJoinPage() {
        if (!enableClick) return;

        enableClick = false;
        clanJoinPageIndex++;
        StartCoroutine(RefreshJoinPage());
    }

    /// <summary>
    /// Clamps the page, sets both arrows, hides the member grid and every join slot, then refills
    /// slots 0..n-1 of the current page. With 3 pages and index 3 after Next, the index clamps to 2
    /// and the right arrow is disabled and greyed.
    /// </summary>
    IEnumerator RefreshJoinPage() {
        UILabel leftArrowLabel = btnArrow[0].gameObject.transform.Find("Label").GetComponent<UILabel>();
        UILabel rightArrowLabel = btnArrow[1].gameObject.transform.Find("Label").GetComponent<UILabel>();
        UISprite leftArrowIcon = btnArrow[0].gameObject.transform.Find("Background").GetComponent<UISprite>();
        UISprite rightArrowIcon = btnArrow[1].gameObject.transform.Find("Background").GetComponent<UISprite>();

        if (clanJoinPageIndex <= 0) {
            clanJoinPageIndex = 0;
            btnArrow[0].enabled = false;
        } else {
            btnArrow[0].enabled = true;
        }

        if (clanMgr.mJoinRequestPageList.Count == 1 || clanJoinPageIndex >= clanMgr.mJoinRequestPageList.Count - 1) {
            clanJoinPageIndex = clanMgr.mJoinRequestPageList.Count - 1;
            btnArrow[1].enabled = false;
        } else {
            btnArrow[1].enabled = true;
        }

        // The arrow colours follow isEnabled, read just after enabled was set above. White means
        // usable and 50% grey means blocked.
        if (btnArrow[0].isEnabled) {
            leftArrowIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            leftArrowLabel.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        } else {
            leftArrowIcon.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            leftArrowLabel.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }

        if (btnArrow[1].isEnabled) {
            rightArrowIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            rightArrowLabel.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        } else {
            rightArrowIcon.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            rightArrowLabel.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }

        goScroll.SetActive(false);

        // Every slot is hidden first, so a short page leaves no stale entries from a longer one.
        GameObject[] clanJoinObjects = clanJoinObj;
        for(int i = 0; i < clanJoinObjects.Length; ++i) 
        {
            GameObject obj = clanJoinObjects[i];
            obj.SetActive(false);
        }

        // When there are no pages, no slot is filled and only the empty join panel is shown.
        if (clanMgr.mJoinRequestPageList.Count > 0) {
            List<tellalix.protocol.clan_join_request_player_info> plInfoList = clanMgr.mJoinRequestPageList[clanJoinPageIndex];
            for (int i = 0; i < plInfoList.Count; ++i) {
                string obj = string.Format("JoinItem_{0}", i);
                // Entry i needs a child named "JoinItem_i" under goClanJoin.
                GameObject goItem = goClanJoin.transform.Find(obj).gameObject;

                int carno = plInfoList[i].GetPropTable((short)AAEnum.PlayerPropType.PLAYER_DEFAULT_CAR_NO);
                int carlv = plInfoList[i].GetPropTable((short)AAEnum.PlayerPropType.PLAYER_DEFAULT_CAR_LV);
                int playerlv = plInfoList[i].GetPropTable((short)AAEnum.PlayerPropType.PLAYER_LV);
                // The request date goes into the LastLogin label, so that label shows how long ago
                // the request was made.
                int lastLoginTime = plInfoList[i].GetPropTable((short)AAEnum.PlayerPropType.CLAN_JOIN_REQUEST_DATE);
                long playerNo = plInfoList[i].GetPlayerNo();
                goItem.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;
                // Gives the slot's accept/deny trigger the applicant's player number, which
                // AcceptPlayer and DenyPlayer receive.
                goItem.GetComponent<UIClanReqJoinTrigger>().selectedPlayerNo = playerNo;

                int cargrade = carno / 1000;

                string nickname = plInfoList[i].GetTextTable((short)AAEnum.PlayerTextType.PLAYER_NICKNAME);
                string country = plInfoList[i].GetTextTable((short)AAEnum.PlayerTextType.COUNTRY_CODE);

                UILabel nickNameLabel = goItem.transform.Find("Left/Name").GetComponent<UILabel>();
                UILabel rankLabel = goItem.transform.Find("Left/Rank").GetComponent<UILabel>();
                UILabel lvLabel = goItem.transform.Find("Car/Lv").GetComponent<UILabel>();

                UITexture countryTexture = goItem.transform.Find("Left/Flag").GetComponent<UITexture>();
                UITexture carTexture = goItem.transform.Find("Car/CarIcon").GetComponent<UITexture>();

                nickNameLabel.text = nickname;
                rankLabel.text = playerlv.ToString();
                lvLabel.text = carlv.ToString();

                goItem.transform.Find("Left/LastLogin").GetComponent<UILabel>().text = GetLastLogin(lastLoginTime);
                goItem.transform.Find("Car/Grade").GetComponent<UISprite>().spriteName = "cup_list_car_c" + (cargrade - 1).ToString();
                
                yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carno.ToString(), (Texture2D texture) => {
                    if (carTexture != null) {
                        carTexture.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv = (short)carlv;
                        carTexture.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo = (short)carno;
                        carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                        carTexture.mainTexture = texture;
                        carTexture.gameObject.SetActive(true);
                    }
                }));

                yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", country, (Texture2D texture) => {
                    countryTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    countryTexture.mainTexture = texture;
                    countryTexture.gameObject.SetActive(true);
                }));

                // A slot is shown only after both of its textures have been requested and awaited.
                goItem.SetActive(true);
            }
        }

        goClanJoin.SetActive(true);
        // Input is unlocked only once the whole page is drawn. Page and toggle handlers all end
        // here.
        enableClick = true;
    }

    public void AcceptPlayer(long playerNo)
    {
        if (!enableClick) return;
        if (playerNo <= 0) return;

        int maxClanPlayerCnt = DataManager.instance.clanMaxPlayerCount;
        int curClanPlayerCnt = clanMgr.mClanMemberList.GetClanMemberList().Length;
        // A full clan is refused on the client. With max 30 and 30 members, a type-0 popup appears
        // and no request is sent.
        if (maxClanPlayerCnt <= curClanPlayerCnt) {
            popupUIManager.OpenSinglePopup(Localization.Localize("CLAN_JOINING_CHECK"),
                                             Localization.Localize("CLAN_JOINING_EXCESS"), Localization.Localize("OK"), 0);
        } else {
            enableClick = false;

            // The third argument is false for accept and true for deny, and it comes back as
            // isDeny in OnJoinReqComplete.
            clanMgr.RequestClanJoinAccept(OnJoinReqComplete, playerNo, false);
        }
    }

    public void DenyPlayer(long playerNo) {
        if (!enableClick) return;
        if (playerNo <= 0) return;

        enableClick = false;

        clanMgr.RequestClanJoinAccept(OnJoinReqComplete, playerNo, true);
    }

    private void OnJoinReqComplete(int result, int lastVisitTime, bool isDeny) {
        // A CLAN_JOIN_DENY result still refreshes the lists. When accepting, it also shows the
        // deny message; a successful accept shows the accepted popup; a deny shows nothing.
        if (result == 1 || result == (int)AAEnum.ResultCode.CLAN_JOIN_DENY) {
            if (!isDeny) {
                if (result == (int)AAEnum.ResultCode.CLAN_JOIN_DENY) {
                    ShowErrorResult(result);
                } else {
                    popupUIManager.OpenSinglePopup(Localization.Localize("CLAN_JOINING_CHECK"),
                                                                          Localization.Localize("CLAN_JOINING_ACCEPT"), Localization.Localize("OK"), 0);
                }
            }

            int maxClanPlayerCnt = DataManager.instance.clanMaxPlayerCount;
            int curClanPlayerCnt = clanMgr.mClanMemberList.GetClanMemberList().Length;
            goPanelTop.transform.Find("MemberCount/Sprite/Label").GetComponent<UILabel>().text = curClanPlayerCnt + "/" + maxClanPlayerCnt.ToString();
            ChangeClanMemberToggle();
            // The refreshed page sets enableClick again. Error results instead rely on the popup's
            // OK going through OnOkBtn.
            StartCoroutine(RefreshJoinPage());
        } else {
            ShowErrorResult(result);
        }
    }

    public void ShowClanInvite() {
        // Leaders, vice leaders and officers get the Invite button, wired by UIButtonMessage to
        // OnInvite. Other ranks have it hidden.
        if (clanMgr.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.LEADER ||
            clanMgr.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.VICE_LEADER ||
            clanMgr.mClanAuthority == (int)CLAN.AUTHORITY_CLASS.OFFICER) {
            goPanelTop.transform.Find("Invite").gameObject.SetActive(true);
            NGUITools.AddWidgetCollider(goPanelTop.transform.Find("Invite").gameObject);
            UIButtonMessage msg = NGUITools.AddMissingComponent<UIButtonMessage>(goPanelTop.transform.Find("Invite").gameObject);
            msg.target = gameObject;
            msg.functionName = "OnInvite";
            
        } else {
            goPanelTop.transform.Find("Invite").gameObject.SetActive(false);
        }
    }

    IEnumerator ShowInvitePopup() {
        GameObject pref = null;

        yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>("UIClan", "ClanInvitePopup", (GameObject result) => {
            pref = result;
        }));

        if (pref != null) {
            // The popup is added under this panel's parent, not inside it, and gets a
            // back-reference so it can report its result and closing.
            GameObject go = NGUITools.AddChild(transform.parent.gameObject, pref);
            go.GetComponent<UIClanInvitePopup>().clanMember = this;
        }
    }

    /// <summary>
    /// Called with the clanMember reference the invite popup holds. It releases the lock that
    /// OnInvite set.
    /// </summary>
    public void OnInvitePopupClose() {
        enableClick = true;
    }

    public void OnInvitePopupResult(int result, string nickname) {
        ShowClanInviteResult(result, nickname);
    }

    /// <summary>
    /// Maps the invite result code to a message. Only a ban sets popupType 38, which OnOkBtn turns
    /// into a return to the main menu. Other codes use type 0.
    /// </summary>
    public void ShowClanInviteResult(int resultCode, string nickname) {
        string title = Localization.Localize("CLAN_INVITEMEMBER_BTN");
        string desc = string.Empty;
        int popupType = 0;

        if (resultCode == 1) {//초대 완료.
            desc = string.Format(Localization.Localize("CLAN_INVITE_SUCCESS_DESC"), nickname);
        } else if (resultCode == (int)AAEnum.ResultCode.PLAYER_BANNED) { //차단상태
            desc = Localization.Localize("CLAN_BAN_POPUP_DESC");
            popupType = 38;
        } else if (resultCode == (int)AAEnum.ResultCode.CLAN_INVITE_CANT_SET_UP) {//초대기능이 업데이트 되지 않음
            desc = Localization.Localize("CLAN_INVITE_FAIL_DESC1");
        } else if (resultCode == (int)AAEnum.ResultCode.NO_PLAYER) { //닉네임을 찾을 수 없음
            desc = Localization.Localize("CLAN_INVITE_FAIL_DESC3");
        } else if (resultCode == (int)AAEnum.ResultCode.CLAN_INVITE_ALREADY_JOIN) {//이미 해당클랜의 멤버임
            desc = Localization.Localize("CLAN_INVITE_FAIL_DESC2");
        } else if (resultCode == (int)AAEnum.ResultCode.CLAN_INVITE_FULL_MEMBER) {//초대하려는 클랜이 다 참
            desc = Localization.Localize("CLAN_INVITE_FAIL_DESC4");
        } else if (resultCode == (int)AAEnum.ResultCode.CLAN_INVITE_ANOTHER_CLAN_JOIN) {//다른클랜 가입자 초대시
            desc = Localization.Localize("CLAN_INVITE_FAIL_DESC5");
        } else { 
            desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode); 
        }

        // OnInviteOk is added for this popup only and removes itself when fired. OnOkBtn, which is
        // subscribed permanently, fires on the same press.
        popupUIManager.pushSinglePopupBtn += OnInviteOk;
        popupUIManager.pushPopupCloseBtn += OnInviteOk;
        popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), popupType);
    }

    IEnumerator ChangeInviteButton() {
        yield return StartCoroutine(ShowInvitePopup());        
    }

    public void OnInvite() {
        if (!enableClick) return;
        enableClick = false;
        StartCoroutine(ChangeInviteButton());
    }

    /// <summary>
    /// Unsubscribes OnOkBtn from both popup buttons so a later popup cannot call into a panel that
    /// is being left or destroyed.
    /// </summary>
    private void RemovePopupDelegate() {
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
        popupUIManager.pushPopupCloseBtn -= OnOkBtn;        
    }

    /// <summary>
    /// Popup type 38 for a ban and 37 for a clan phase change lead to a panel reload in OnOkBtn.
    /// Other codes use type 0, which only unlocks input.
    /// </summary>
    public void ShowErrorResult(int resultCode) {
        string title = Localization.Localize("ERROR_POPUP_TITLE");
        string desc = string.Empty;
        int popupType = 0;

        if (resultCode == (int)AAEnum.ResultCode.PLAYER_BANNED) {
            desc = Localization.Localize("CLAN_BAN_POPUP_DESC");
            popupType = 38;
        } else if (resultCode == (int)AAEnum.ResultCode.CLAN_NOT_COMMON_PHASE) {
            desc = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
            popupType = 37;
        } else if(resultCode == (int) AAEnum.ResultCode.CLAN_JOIN_DENY){
            desc = Localization.Localize("CLAN_JOINING_DENY");
        } else {
            desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
        }
        
        popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), popupType);
    }

    public void OnInviteOk(int popupType) {
        enableClick = true;
        popupUIManager.pushSinglePopupBtn -= OnInviteOk;
        popupUIManager.pushPopupCloseBtn -= OnInviteOk;
    }

    /// <summary>
    /// Popup type decides the follow-up: 38 goes to the main menu, 37 reloads the Clanner panel, 0
    /// unlocks input, and any other type asks for the member list again.
    /// </summary>
    public void OnOkBtn(int popupType) {
        if (popupType == 38) {
            StartCoroutine(LoadPanel("UIMain", "Main"));
        } else if (popupType == 37) {
            StartCoroutine(LoadPanel("UIClan", "Clanner"));
        } else if (popupType == 0) {
            enableClick = true;
        } else {
            clanMgr.RequestPlayerClanMemberList(OnClanMemberList);
        }
    }

    /// <summary>
    /// Handlers are removed before the object is destroyed, and the atlas is unloaded last.
    /// </summary>
    public void Destroy() {
        RemovePopupDelegate();
        NGUITools.Destroy(gameObject);
        UIClanAtlasLoader.instance.UnloadAtlas(atlasClan);
    }

    /// <summary>
    /// Called by the member management popup through its mClanMemer reference to release the lock
    /// set in OnClanMember.
    /// </summary>
    public void OnClanMemberManageClose() {
        enableClick = true;
    }

    /// <summary>
    /// Clears the grid at once and asks for a fresh list. The rebuild then goes through
    /// OnClanMemberList as on first load.
    /// </summary>
    public void Reload() {
        clanMgr.RemoveChildren(trGrid);
        clanMgr.RequestPlayerClanMemberList(OnClanMemberList);
    }

    IEnumerator ChangeEditButton(GameObject goButton) {
        // The Edit button must be a direct child of the row, because the row's name is its list
        // index, set in SetMemberInfo.
        clanMgr.mSelectClanMemberNo = int.Parse(goButton.transform.parent.name);

        GameObject pref = null;

        yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>("UIClan", "ClanMemberManagePopup", (GameObject result) => {
            pref = result;
        }));

        if (pref != null) {
            // The management popup becomes a sibling of this panel and keeps a back-reference for
            // OnClanMemberManageClose and Reload.
            GameObject goMemberManagePopup = NGUITools.AddChild(transform.parent.gameObject, pref);
            goMemberManagePopup.GetComponent<UIClanMemberManage>().mClanMemer = this;
        }    
    }

    /// <summary>
    /// Receives the pressed Edit button from UIButtonMessage. The lock stays on until the popup
    /// calls OnClanMemberManageClose.
    /// </summary>
    public void OnClanMember(GameObject go) {
        if (!enableClick) return;
        enableClick = false;
        StartCoroutine(ChangeEditButton(go));        
    }
}
