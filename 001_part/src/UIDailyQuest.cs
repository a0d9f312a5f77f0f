/*
 * Shows the player's unfinished daily quests in a fixed set of slots and lets the player cancel
 * one after confirming. ShowDailyQuest fills the slots from DailyQuestManager and tags each slot
 * with its quest key and slot index. A cancel button reads those tags and opens a confirm popup.
 * The popup's right button sends the removal request, and a successful answer updates the quest
 * table and hides the slot. Handlers join the shared popup manager in Start and leave in
 * OnDestroy. enableClick gates cancel clicks until a popup button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;

public class UIDailyQuest : MonoBehaviour {
	/// <summary>
	/// Popup type passed to OpenChoosePopup and checked in OnRightBtn, so only this panel's confirm
	/// popup triggers a removal.
	/// </summary>
	private const int DAILY_QUEST_CANCEL_CONFIRM = 70;

	public GameObject[] m_goQuestItems;

	private int m_cancelItemNo = 0;
	private int m_cancelQuestNo = 0;
	
	private PopupUIManager popupUIManager;

	private bool enableClick = false;
	
	// Use this for initialization
	void Start () {
		UIPanel panel = GameObject.Find ("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager = panel.GetComponent<PopupUIManager>();
		// The manager is shared, so these handlers also fire for other popups' buttons.
		popupUIManager.pushSinglePopupBtn += this.OnOkBtn;
		popupUIManager.pushPopupCloseBtn += this.OnCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn += this.OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += this.OnRightBtn;
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnDestroy()
    {
        popupUIManager.pushSinglePopupBtn -= this.OnOkBtn;
        popupUIManager.pushPopupCloseBtn -= this.OnCloseBtn;
        popupUIManager.pushChoosePopupLeftBtn -= this.OnLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= this.OnRightBtn;
    }
	public void OnCloseBtn(int popupType)
	{
		enableClick = true;
	}
	public void OnOkBtn(int popupType)
	{
		enableClick = true;
	}
	public void OnLeftBtn(int popupType)
	{
		enableClick = true;
	}
	public void OnRightBtn(int popupType)
	{
		if(popupType == DAILY_QUEST_CANCEL_CONFIRM)
		{
			NetSender<gc_ls_player_remove_daily_quest_req, gc_ls_player_remove_daily_quest_ans> req = new NetSender<gc_ls_player_remove_daily_quest_req, gc_ls_player_remove_daily_quest_ans> ();
			(req.GetReq ().GetRequestInfo ()).SetPropTable (tellalix.prop.daily_quest_no, m_cancelQuestNo);
			(req.GetReq ().GetRequestInfo ()).SetPropTable ((short)5, 1);
			(req.GetReq ()).SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
			// Copies the slot and quest taken at send time, so the reply acts on them even if
			// another cancel changes the fields first.
			int cancelItemNo = m_cancelItemNo;
			int cancelQuestNo = m_cancelQuestNo;
			req.Send ((ret) => {
				gc_ls_player_remove_daily_quest_ans ans = ret;
				int result = ans.GetResult();
				if(result == 1)
				{
					DailyQuestManager.instance.SetQuestTable(ans.GetDailyQuestTableInfo());
					m_goQuestItems[cancelItemNo].SetActive(false);
					// Clears the fields to -1 only if no other cancel has replaced them while
					// waiting.
					if(m_cancelItemNo == cancelItemNo && m_cancelQuestNo == cancelQuestNo)
					{
						m_cancelItemNo = -1;
						m_cancelQuestNo = -1;
					}
				}
			});
			// Reopens clicks at once, without waiting for the server's answer.
			enableClick = true;
		}
	}
	
	public void ShowDailyQuest()
	{
		player_daily_quest_table_info info = DailyQuestManager.instance.QuestTable;
		// Hides every slot first, so slots left over from a longer earlier list stay hidden.
		for(int i=0;i<m_goQuestItems.Length;i++)
		{
			m_goQuestItems[i].SetActive(false);
		}
		
		// Counts only shown quests, so completed ones leave no gaps. For example, if the first
		// quest is done and the next two are not, those two fill slots 0 and 1.
		int itemNo = 0;
		foreach (KeyValuePair<int, player_daily_quest_info> item in info.GetTableInfo()) {
			int complete = item.Value.GetPropTable (tellalix.prop.daily_quest_done);  // 완료여부
			
			int end_value = item.Value.GetPropTable(tellalix.prop.daily_quest_count);      // 종료값
			int prog_value = item.Value.GetPropTable (tellalix.prop.complete_count);    // 진행값
			int rewardcode = item.Value.GetPropTable (tellalix.prop.reward_no);    // 보상타입
			int rewardcnt = item.Value.GetPropTable(tellalix.prop.reward_count);  // 보상개수
			
			string title = item.Value.GetTextTable(tellalix.prop.daily_quest_title);	// 확성타이틀
			
			if(complete == 1)
			{
				continue;
			} else {
			UILabel title_label = m_goQuestItems[itemNo].transform.Find("Label_desc").GetComponent<UILabel>();
			UILabel cntFraction_label = m_goQuestItems[itemNo].transform.Find("Sprite_bg3/Label_progress").GetComponent<UILabel>();
			UILabel cnt_label = m_goQuestItems[itemNo].transform.Find("Sprite_bg2/Label_cnt").GetComponent<UILabel>();
			UISprite rewardType_sprite = m_goQuestItems[itemNo].transform.Find("Sprite_bg2/Sprite_type").GetComponent<UISprite>();
			title_label.text = title;
			
			// For example, 3 of 10 done shows "3/10".
			cntFraction_label.text = prog_value.ToString() + "/" + end_value.ToString();
			cnt_label.text = "X" + rewardcnt.ToString();
			// Reward codes not listed leave the slot's previous sprite name.
			switch(rewardcode)
			{
			case 314:
				rewardType_sprite.spriteName = "comm_class_cup";
				break;
			case 320:
				rewardType_sprite.spriteName = "comm_class_coupon";
				break;
			case 315:
				rewardType_sprite.spriteName = "comm_class_coin";
				break;
			case 730:
				rewardType_sprite.spriteName = "comm_class_clover";
				break;
			case 22611:
				rewardType_sprite.spriteName = "evo_icon";
				break;
			default:
				break;
			}
			
			// Read back by CancelDailyQuest through the clicked button's parent.
			m_goQuestItems[itemNo].GetComponent<QuestItemTrigger>().QuestNo = item.Key;
			m_goQuestItems[itemNo].GetComponent<QuestItemTrigger>().ItemNo = itemNo;
			
			m_goQuestItems[itemNo].SetActive(true);
			itemNo ++;
			}
		}
		enableClick = true;
		gameObject.SetActive(true);
	}

	public void CloseDailyQuest()
	{
		gameObject.SetActive (false);
	}

	public void CancelDailyQuest()
	{
		if (enableClick == false) return;
		enableClick = false;
		
		// UIButton.current is the pressed cancel button, and its parent is the slot holding the
		// QuestItemTrigger.
		m_cancelItemNo = UIButton.current.transform.parent.GetComponent<QuestItemTrigger>().ItemNo;
		m_cancelQuestNo = UIButton.current.transform.parent.GetComponent<QuestItemTrigger>().QuestNo;
		// The right button, labelled OK, is the one that confirms.
		this.popupUIManager.OpenChoosePopup(Localization.Localize("DAILY_QUEST_TITLE"), Localization.Localize("DAILY_QUEST_POPUP_CANCEL"), Localization.Localize("CANCEL"), Localization.Localize("OK"), DAILY_QUEST_CANCEL_CONFIRM);
	}
}
