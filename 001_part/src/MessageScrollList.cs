/*
 * Builds one row per message entry under this grid object, fills each row's icon, sender, contents
 * and countdown clock from the entry's property and text tables, then lays the rows out and raises
 * scrollListComplete. ShowMessageScrollList first calls RemoveScrollList to clear rows from a
 * previous build, stopping each row's clock before destroying the row, so the list can be rebuilt
 * any number of times. Sizes and clipping follow the scale of the "Panel-Popup" object found in
 * the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageScrollList : MonoBehaviour {

    /// <summary>
    /// Raised synchronously at the end of ShowMessageScrollList, so a handler must be attached
    /// before that call to receive it.
    /// </summary>
    public delegate void ScrollListComplete();	// 스크롤 탑재 끝났음을 알림
    public event ScrollListComplete scrollListComplete;

    public GameObject Item;
    /// <summary>
    /// Holds every row created by the current build; created lazily in InitInstance, so it stays
    /// null until the first build.
    /// </summary>
    private List<GameObject> mScrollList;       // 메세지 리스트

    private int scrollItemCount = 0;
    /// <summary>
    /// Counts rows built in the current pass and is compared with scrollItemCount before
    /// scrollListComplete is raised.
    /// </summary>
    private int curScrollItemIndex = 0; 

    float ratioScaleX;
    float ratioScaleY;

    /// <summary>
    /// Static, so every instance shares it, and OnDestroy of any one instance sets it back to null.
    /// </summary>
    private static MessageDataManager msgDataMgrInstance = null;

    void Start()
    {
    }

    void OnDestroy()
    {
        Item = null;
        mScrollList = null;
        msgDataMgrInstance = null;

        NGUITools.Destroy(gameObject);
        
    }

    void InitInstance()
    {
        if (msgDataMgrInstance == null)
        {
            msgDataMgrInstance = MessageDataManager.instance;
        }

        if (mScrollList == null)
        {
            mScrollList = new List<GameObject>();
        }
    }

    public void ShowMessageScrollList(Dictionary<int, tellalix.protocol.player_message_box_info> msgDic)
    {
        InitInstance();
        // InitInstance must run first so the list exists; clearing here drops the rows and stops
        // the clocks of the previous build.
        RemoveScrollList();
        curScrollItemIndex = 0;
        scrollItemCount = msgDic.Count;

        // The popup panel's scale drives every size below; if no active object has that name, Find
        // returns null and this access throws.
        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;
    
        float xoffset = 0 * ratioScaleX;
        transform.parent.localPosition = new Vector3(xoffset, 0, 0);
    
        UIPanel panel = transform.parent.GetComponent<UIPanel>();
        // The clip region grows with the popup scale, e.g. a scale of 0.5 on both axes gives a
        // clip of 600 by 260.
        panel.baseClipRegion = new Vector4(0f, 0f, 1200f *ratioScaleX, 520f * ratioScaleY); 	// 클립핑 재조절
        transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0f);
        // The vertical offset scales the same way, e.g. 206 * 0.5 puts the grid at y = 103.
        transform.localPosition = new Vector3(0 * ratioScaleX, 206f * ratioScaleY, 0);


        int i = 0;
        foreach (KeyValuePair<int, tellalix.protocol.player_message_box_info> mdmmData in msgDic)
        {
            i++;

            GameObject go = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            go.transform.parent = transform;
            go.transform.localScale = new Vector3(1f, 1f, 1f);

            MessageItemTrigger item = go.GetComponent<MessageItemTrigger>();
            // The dictionary key is stored on the row's MessageItemTrigger as its message number.
            item.msgNo = mdmmData.Key;

            UISprite sprIcon = go.transform.Find("Icon").GetComponent<UISprite>();

			// The icon is chosen by the TYPE property: 3 gives the text sprite; 5 gives one of the
			// exchange sprites picked by ITEM_INDEX, where any index other than the two ticket
			// items falls to the choroq sprite; every other type gives the item sprite.
			int MsgType = mdmmData.Value.GetPropTable(CmdTableIndex.TYPE);

			if(MsgType == 3 )
			{
				sprIcon.spriteName = "box_list_text";
			}			
			else if (MsgType == 5 )
			{

                int itemType = mdmmData.Value.GetPropTable(CmdTableIndex.ITEM_INDEX);

                if (itemType == (int)eGAME_ITEM.EXCHANGE_TICKET_PARTS)
                {
                    sprIcon.spriteName = "box_exchange_parts";
                }
                else if (itemType == (int)eGAME_ITEM.EXCHANGE_TICKET_ZENTEMEX)
                {
                    sprIcon.spriteName = "box_exchange_zentemex";
                }
                else
                {
                    sprIcon.spriteName = "box_exchange_choroq";
                }
				
			}
			else
			{
				sprIcon.spriteName = "box_list_item";
			}

            // Resizes the sprite to the native size of whichever sprite name was just set.
            sprIcon.MakePixelPerfect();			

            int gItemType = mdmmData.Value.GetPropTable(CmdTableIndex.ITEM_INDEX);

            UILabel itemTitle = go.transform.Find("Label-Title").GetComponent<UILabel>();
            UILabel itemContent  = go.transform.Find("Label-Desc").GetComponent<UILabel>();

			// Remaining-time value from the property table, handed to the row's clock coroutine
			// below.
			int li = mdmmData.Value.GetPropTable(CmdTableIndex.REMAINDER_TIME);
            
            
                       
            // Both the SENDER and CONTENTS keys must be present in the copied text table, because
            // the indexer throws KeyNotFoundException for a missing key.
            Dictionary<short, string> dicTextTable = new Dictionary<short, string>(mdmmData.Value.GetTextTable());
            itemTitle.text = dicTextTable[CmdTableIndex.SENDER];
            itemContent.text = dicTextTable[CmdTableIndex.CONTENTS];

            GameObject goRemainTime = go.transform.Find("UI-Time").gameObject;
            UISprite sprTime = goRemainTime.transform.Find("Icon").GetComponent<UISprite>();
            RemainTimeClockManager remainTimeManager = sprTime.gameObject.GetComponent<RemainTimeClockManager>();

            // The coroutine runs on this component, so Unity stops it if this object is
            // deactivated or destroyed.
            StartCoroutine(remainTimeManager.StartRemainClockAnimation(li, false));
			
            mScrollList.Add(go);
            curScrollItemIndex++;
		}

        // Repositioning after every row is parented lets the grid lay out the full set in one
        // pass.
        GetComponent<UIGrid>().Reposition();


        if (scrollListComplete != null)
        {
            // The loop increments the counter once per entry, so with 4 entries both values are 4
            // here; an empty dictionary passes through the zero check.
            if (scrollItemCount == 0 || curScrollItemIndex == scrollItemCount)
            {
                scrollListComplete();
            }
        }
    }

    /// <summary>
    /// Can be called before any build: with no list yet, only the scroll view reset runs.
    /// </summary>
    public void RemoveScrollList() // 현재 리스트에서 아이템 삭제
    {
        if (mScrollList != null)
        {
            foreach (GameObject go in mScrollList) // 리스트 순회삭제
            {
                // Each row must keep a "UI-Time/Icon" child, because the Find chain throws
                // otherwise.
                GameObject goRemainTime = go.transform.Find("UI-Time").gameObject;
                UISprite sprTime = goRemainTime.transform.Find("Icon").GetComponent<UISprite>();
                RemainTimeClockManager remainTimeManager = sprTime.gameObject.GetComponent<RemainTimeClockManager>();

                if (remainTimeManager != null)
                {
                    remainTimeManager.CloseTimeObject();
                    remainTimeManager = null;
                }
                NGUITools.Destroy(go);
            }
            // Clearing leaves the next build starting empty, without references to destroyed rows.
            mScrollList.Clear(); // 리스트 비워주고
        }

        // ResetPosition moves the scroll view back to its start, so a rebuilt list does not open
        // at the previous offset.
        UIScrollView mUIScrollview = transform.parent.GetComponent<UIScrollView>();
        mUIScrollview.ResetPosition();
    }
}
