/*
 * Builds and animates a pop-up that lists the daily quests whose state changed, one row per entry
 * in DailyQuestManager's changed table. ShowDailyQuest calls Init, which first destroys the rows
 * from any earlier build. Init then creates a row from the item prefab for each entry and fills
 * its labels and icons. For one to three rows it also sets the layout and a disabled TweenPosition
 * on this object, then hides the object. ShowDailyQuest activates the object and plays the tween
 * forward. OnTweenPosEnd waits five seconds through ReverseTween, plays the tween back, and hides
 * the pop-up when the reverse play ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class FloatingUIDailyQuest : MonoBehaviour {

	public GameObject m_goQuestItem;
	public UISprite m_spBg;
	public GameObject m_goTitle;

	/// <summary>
	/// Rows created by the last Init, kept so the next Init can destroy them before building new
	/// ones.
	/// </summary>
	List<GameObject> m_itemList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public bool Init(){
		Dictionary<int, tellalix.protocol.player_daily_quest_info> d = DailyQuestManager.instance.GetChangedTable();
		// A missing or empty table returns false and leaves the current rows untouched, so
		// ShowDailyQuest does not show the pop-up.
		if (d == null||d.Count <= 0) {
			return false;
		}
		foreach (GameObject old in m_itemList) {
			Destroy(old);
		}
		m_itemList.Clear();
		List<GameObject> itemList = m_itemList;
		foreach (KeyValuePair<int, tellalix.protocol.player_daily_quest_info> pair in d){
			GameObject go = NGUITools.AddChild(this.gameObject, m_goQuestItem);
			// The row prefab is expected to contain children with these exact names.
			UILabel labelDesc = go.transform.Find("Label_desc").gameObject.GetComponent<UILabel>();
			UILabel labelCnt = go.transform.Find("Label_progress").gameObject.GetComponent<UILabel>();
			UILabel labelNum = go.transform.Find("Label_cnt").gameObject.GetComponent<UILabel>();
			UISprite spReward = go.transform.Find("Sprite_reward").gameObject.GetComponent<UISprite>();
			UISprite spBg = go.transform.Find("Sprite_bg").gameObject.GetComponent<UISprite>();
			int is_clear = pair.Value.GetPropTable(tellalix.prop.daily_quest_done);
			int dem = pair.Value.GetPropTable(tellalix.prop.daily_quest_count);
			int cur = pair.Value.GetPropTable(tellalix.prop.complete_count);
			int item_type = pair.Value.GetPropTable(tellalix.prop.reward_no);
			int used_cnt = pair.Value.GetPropTable(tellalix.prop.reward_count);
			string desc = pair.Value.GetTextTable(tellalix.prop.daily_quest_title);
			// Only a done value of 1 gets the completed background; any other value uses the
			// normal cell.
			if(is_clear == 1){
				spBg.spriteName = "ac_btn_on";
			}else{
				spBg.spriteName = "rst_cell";
			}
			labelDesc.text = desc;
			// Progress reads completed over required, e.g. cur 3 and dem 5 give "3/5". The reward
			// label below gives "X2" for a count of 2.
			labelCnt.text = cur.ToString()+"/"+dem.ToString();
			labelNum.text = "X"+used_cnt.ToString();
			switch(item_type){
			case (int)GashaponResult.RcvType.CUP_REWARD:
				//杯
				spReward.spriteName = "comm_class_cup";
				break;
			case (int)GashaponResult.RcvType.ENTRY_TICKET:
				spReward.spriteName = "comm_class_coupon";
				break;
			case (int)GashaponResult.RcvType.COIN:
				//金币
				spReward.spriteName = "comm_class_coin";
				break;
			case (int)GashaponResult.RcvType.CLOVER:
				//四叶草
				spReward.spriteName = "comm_class_clover";
				break;
			case (int)GashaponResult.RcvType.EVOCOIN:
				//进化币
				spReward.spriteName = "evo_icon";
				break;
			// Reward types not listed here keep whatever sprite the prefab row already has.
			default:
				break;
			}
			itemList.Add(go);
		}
		// Row positions, background height, title position and slide distance are fixed per row
		// count. For example, three rows sit 71 units apart at 71, 0 and -71, and the pop-up
		// slides from y 535.5 down to 231 in 0.5 seconds. With more than three rows none of these
		// are set here.
		if(itemList.Count == 1){
			itemList[0].transform.localPosition = new Vector3(0, 0);
			m_spBg.height = 170;
			TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(this.gameObject);
			tp.from = new Vector3(0, 468.3f, 0);
			tp.to = new Vector3(0, 296, 0);
			tp.duration = 0.5f;
			m_goTitle.transform.localPosition = new Vector3(0,-78.84f,0);
			// The tween is left disabled so it does not start on its own; ShowDailyQuest enables
			// it and plays it forward.
			tp.enabled = false;
			EventDelegate.Add(tp.onFinished, OnTweenPosEnd);
		}else if(itemList.Count == 2){
			itemList[0].transform.localPosition = new Vector3(0, 38);
			itemList[1].transform.localPosition = new Vector3(0, -34);
			m_spBg.height = 169;
			m_goTitle.transform.localPosition = new Vector3(0, -106f, 0);
			TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(this.gameObject);
			tp.from = new Vector3(0, 484, 0);
			tp.to = new Vector3(0,271.5f,  0);
			tp.duration = 0.5f;
			tp.enabled = false;
			EventDelegate.Add(tp.onFinished, OnTweenPosEnd);
		}else if(itemList.Count == 3){
			itemList[0].transform.localPosition = new Vector3(0, 71);
			itemList[1].transform.localPosition = new Vector3(0, 0);
			itemList[2].transform.localPosition = new Vector3(0, -71);
			m_spBg.height = 245;
			m_goTitle.transform.localPosition = new Vector3(0, -144.38f, 0);
			TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(this.gameObject);
			tp.from = new Vector3(0, 535.5f, 0);
			tp.to = new Vector3(0, 231, 0);
			tp.duration = 0.5f;
			tp.enabled = false;
			EventDelegate.Add(tp.onFinished, OnTweenPosEnd);
		}else{
		}
		// Built hidden; only ShowDailyQuest makes it visible.
		this.gameObject.SetActive (false);
		return true;
	}

	/// <summary>
	/// The forward and reverse plays both finish here; after the slide-out the pop-up is hidden
	/// instead of starting another delayed reverse.
	/// </summary>
	void OnTweenPosEnd(){
		if (this.gameObject.GetComponent<TweenPosition> ().direction == AnimationOrTween.Direction.Reverse) {
			this.gameObject.SetActive (false);
			return;
		}
		StartCoroutine (ReverseTween ());
	}

	/// <summary>
	/// Holds the pop-up on screen for five seconds after the slide-in, then plays the same tween
	/// backwards, whose end comes back to OnTweenPosEnd.
	/// </summary>
	IEnumerator ReverseTween(){
		yield return new WaitForSeconds (5);
		this.gameObject.GetComponent<TweenPosition> ().PlayReverse ();
	}

	public void ShowDailyQuest(){
		// Init replaces the rows built by any earlier call.
		bool isInit = Init ();
		if(isInit){
			this.gameObject.SetActive(true);
			// Re-enabled because Init left the tween disabled.
			this.gameObject.GetComponent<TweenPosition> ().enabled = true;
			this.gameObject.GetComponent<TweenPosition> ().PlayForward ();
		}
	}

	/// <summary>
	/// Hides at once, without playing the slide-out.
	/// </summary>
	public void CloseDailyQuest(){
		this.gameObject.SetActive (false);
	}
}
