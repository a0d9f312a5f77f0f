/*
 * Drives the garage's pre-race stage setup, race-item shop and race start. Each InitXxxStage
 * method stores the race-info record for one mode in its own field and then calls SetTrackInfo,
 * which reads that field again to fill mTrackTypeList. The shop runs in this order: OpenItemShop
 * resets state and sends a shop request, ShowSelectCarShopInfo builds the item table, and
 * SelectItem and RemoveItem keep mRaceItemList and the running cost mCost in step, with
 * RefreshSelectRaceItem redrawing the result. The shared flag mIsEnableKey gates most public
 * handlers; each path that clears it relies on a later SetEnableKey or RefreshSelectRaceItem call
 * to set it again.
 */
using UnityEngine;
using System.Collections.Generic;

using tellalix.protocol;

// using ControllerEffect;
using WrtSoundEffect;
using Party;

public partial class GarageUIManager : MonoBehaviour
{
	/// <summary>
	/// Turns two table properties into track type numbers: property 476 picks the count (3 gives
	/// two entries, 1 or 2 gives one) and property 182 picks the set (2 gives 1 and 3, any other
	/// value gives 0 and 2). For example, 476 = 3 with 182 = 2 gives [1, 3], and 476 = 2 with 182 =
	/// 0 gives [2]. If 476 holds any other value, the list stays empty. The race mode decides which
	/// stored record is read, so the matching Init method must have set that field first.
	/// </summary>
	private void SetTrackInfo()
	{
		// The list is cleared first, so a second call replaces the entries instead of adding to
		// them.
		mTrackTypeList.Clear();
		if(GameManager.raceMode == GameManager.RaceMode.RACE_MISSION)
		{
			if(mRaceInfo.GetPropTable((short)476) == 3)
			{
				if(mRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mRaceInfo.GetPropTable((short)476) == 1)
			{
				if(mRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mRaceInfo.GetPropTable((short)476) == 2)
			{
				if(mRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION)
		{
			if(mSpecialMissionRaceInfo.GetPropTable((short)476) == 3)
			{
				if(mSpecialMissionRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mSpecialMissionRaceInfo.GetPropTable((short)476) == 1)
			{
				if(mSpecialMissionRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mSpecialMissionRaceInfo.GetPropTable((short)476) == 2)
			{
				if(mSpecialMissionRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION)
		{
			if(mClanMissionRaceInfo.GetPropTable((short)476) == 3)
			{
				if(mClanMissionRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mClanMissionRaceInfo.GetPropTable((short)476) == 1)
			{
				if(mClanMissionRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mClanMissionRaceInfo.GetPropTable((short)476) == 2)
			{
				if(mClanMissionRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE)
		{
			// Only challenge mode also records the car grade limit, taken from property 543 of the
			// same cup record.
			mChallengeLimitCarGrade = mCupInfo.GetPropTable((short)543);
			
			if(mCupInfo.GetPropTable((short)476) == 3)
			{
				if(mCupInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mCupInfo.GetPropTable((short)476) == 1)
			{
				if(mCupInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mCupInfo.GetPropTable((short)476) == 2)
			{
				if(mCupInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE)
		{
			if(mExpertCupInfo.GetPropTable((short)476) == 3)
			{
				if(mExpertCupInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mExpertCupInfo.GetPropTable((short)476) == 1)
			{
				if(mExpertCupInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mExpertCupInfo.GetPropTable((short)476) == 2)
			{
				if(mExpertCupInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_LEAGUE)
		{
			if(mLeagueRaceInfo.GetPropTable((short)476) == 3)
			{
				if(mLeagueRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mLeagueRaceInfo.GetPropTable((short)476) == 1)
			{
				if(mLeagueRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mLeagueRaceInfo.GetPropTable((short)476) == 2)
			{
				if(mLeagueRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE || GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH)
		{
			// Practice and bluetooth races read road and weather from PracticeManager, using the
			// same numbers as properties 476 and 182.
			if(PracticeManager.instance.road == 3)
			{
				if(PracticeManager.instance.weather == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(PracticeManager.instance.road == 1)
			{
				if(PracticeManager.instance.weather == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(PracticeManager.instance.road == 2)
			{
				if(PracticeManager.instance.weather == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
		else
		{
			// Every race mode not matched above falls through to the clan match record.
			if(mClanMatchRaceInfo.GetPropTable((short)476) == 3)
			{
				if(mClanMatchRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(0);
					mTrackTypeList.Add(2);
				}
			}
			else if(mClanMatchRaceInfo.GetPropTable((short)476) == 1)
			{
				if(mClanMatchRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(1);
				}
				else
				{
					mTrackTypeList.Add(0);
				}
			}
			else if(mClanMatchRaceInfo.GetPropTable((short)476) == 2)
			{
				if(mClanMatchRaceInfo.GetPropTable((short)182) == 2)
				{
					mTrackTypeList.Add(3);
				}
				else
				{
					mTrackTypeList.Add(2);
				}
			}
		}
	}
	
	private void InitClanMatchStage()
	{
		// The field must be assigned before SetTrackInfo, because the fallback branch of
		// SetTrackInfo reads it.
		mClanMatchRaceInfo = ClanManager.instance.mMatchRaceInfo;
		SetTrackInfo();
	}
	
	private void InitMissionStage()
	{
		Dictionary<short, game_stage_race_info> missionRaceInfo   = stageMgrInstance.raceTable.GetStageRaceTable();
		// Indexing the dictionary throws KeyNotFoundException if raceNo has no entry in the stage
		// race table.
		mRaceInfo = missionRaceInfo[(short)stageMgrInstance.raceNo];
		SetTrackInfo();
	}
	
	private void InitSpecialMissionStage()
	{
		short selectSpecialMissionNo  = (short)StageManager.instance.selectedSpecialMissionNo;
		Dictionary<short, game_mission_info> missionInfo   = stageMgrInstance.specialMissionTable.GetMissionTable();
		// Two lookups in a row: the selected special mission first, then its race table; a missing
		// key at either step throws.
		Dictionary<short, game_mission_race_info> specialMissionRaceInfo = missionInfo[selectSpecialMissionNo].GetRaceTableInfo().GetMissionRaceTable();
		mSpecialMissionRaceInfo = specialMissionRaceInfo[(short)stageMgrInstance.raceNo];
		SetTrackInfo();
	}
	
	private void InitClanMissionStage()
	{
		ClanMissionManager clanMissionManager = ClanMissionManager.instance;
		mClanMissionRaceInfo = clanMissionManager.mRaceInfo;
		SetTrackInfo();
	}
	
	private void InitChallengeStage()
	{
		game_cup_class_info classInfo = null;
		// GetClassTable reports through its return value whether classInfo was filled.
		bool isFind = cupMgrInstance.CupClassInfo.GetClassTable((short)cupMgrInstance.SelectClassNo, out classInfo);
	
		// If the class is not found, SetTrackInfo is skipped and mTrackTypeList keeps whatever it
		// held before.
		if(!isFind)
			return;
		
		Dictionary<short, game_cup_info> cupInfo = classInfo.GetCupTable();
		// Only the first entry in the dictionary's enumeration order is used; if the table is
		// empty, mCupInfo keeps its earlier value.
		foreach(KeyValuePair<short, game_cup_info> pair in cupInfo)
		{
			mCupInfo = pair.Value;
			break;
		}
		
		SetTrackInfo();
	}
	
	private void InitExpertChallengeStage()
	{
		game_expert_cup_class_info classInfo = null;
		bool isFind = expertCupMgrInstance.CupClassInfo.GetExpertClassTable((short)expertCupMgrInstance.SelectClassNo, out classInfo);
		
		if(!isFind)
			return;
		
		Dictionary<short, game_expert_cup_info> cupInfo = classInfo.GetExpertCupTable();
		// Same first-entry pick as the normal challenge.
		foreach(KeyValuePair<short, game_expert_cup_info> pair in cupInfo)
		{
			mExpertCupInfo = pair.Value;
			break;
		}
		
		SetTrackInfo();
	}
	
	private void InitLeagueStage()
	{
		Dictionary<short, game_league_race_info> leagueRaceTable = leagueMgrInstance.leagueRaceInfo;
		// Indexing throws if selectTrackNo is not a key of the league race table.
		mLeagueRaceInfo = leagueRaceTable[(short)leagueMgrInstance.selectTrackNo].GetTrackInfo();
		SetTrackInfo();
	}
	
	/// <summary>
	/// Resets the shop to an empty basket: cost and slot count go to zero, the selection is
	/// cleared, every slot lock object is shown again and the old item rows are destroyed. The two
	/// tracking lists are replaced with new, empty ones, so this must run before SelectItem or
	/// RefreshSelectRaceItem after CloseItemShop has set them to null.
	/// </summary>
	private void InitShopInfo()
	{
		mCost = 0;
		mSlotCount = 0;
		mRaceItemList.Clear();
	
		focusIcon.transform.localPosition = new Vector3(-400f,-10f,0f);
		labelPlayerItemCoin.text = string.Format("{0:n0}", mCost);
		
		mItemTableList = new List<GameObject>();
		mItemSelectTableList = new List<GameObject>();

		// #10321 상점 재화 갱신 수정
		labelItemShopCurCoin.text = string.Format("{0:n0}",playerMgrInstance.GetPlayerCoin());

		foreach(GameObject go in lockedObj)
		{
			NGUITools.SetActive(go, true);
		}
		foreach(Transform child in tableItemList.children)
		{
			if(child != null)
				NGUITools.Destroy(child.gameObject);
		}
		// NGUITools.Destroy does not remove the entries from children, so the collection is
		// cleared by hand.
		tableItemList.children.Clear();
	}
	
	/// <summary>
	/// Slots 1 and 2 only play the lock sound; slots 3 and 4 also offer to buy a slot.
	/// </summary>
	public void EffectLock1()
	{
		UISoundEffectPlayer.PlayClip(EffectName.LOCK);
	}

	public void EffectLock2()
	{
		UISoundEffectPlayer.PlayClip(EffectName.LOCK);
	}
	
	public void EffectLock3()
	{
		if(!mIsEnableKey)
			return;
		UISoundEffectPlayer.PlayClip(EffectName.LOCK);
		// The popup shows the player's star count and the slot price; the choice comes back as the
		// BUY_RACEITEM_SLOT action.
		popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BUY_SLOT_TITLE"),
				                       string.Format(Localization.Localize("POPUP_BUY_SLOT_DESC"),playerMgrInstance.GetPlayerStar()),
				                       string.Format("{0:n0}",DataManager.instance.slotCost)
				                       ,(int)ResponseActionID.BUY_RACEITEM_SLOT);
	}
	
	public void EffectLock4()
	{
		if(!mIsEnableKey)
			return;
		UISoundEffectPlayer.PlayClip(EffectName.LOCK);
		popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BUY_SLOT_TITLE"),
				                       string.Format(Localization.Localize("POPUP_BUY_SLOT_DESC"),playerMgrInstance.GetPlayerStar()),
				                       string.Format("{0:n0}",DataManager.instance.slotCost)
				                       ,(int)ResponseActionID.BUY_RACEITEM_SLOT);
	}

	private void RequestBuySlot()
	{
		// Sends the slot count the client currently knows; ShowBuySlotResultSuccess receives the
		// new count.
		shopDataManager.RequestBuySlot(mSlotCount);
	}
	
	/// <summary>
	/// Unlocks the first slotCount lock objects, so lockedObj needs at least that many entries.
	/// </summary>
	private void ShowBuySlotResultSuccess(int slotCount)
	{
		mSlotCount = slotCount;
		for(int i = 0; i < mSlotCount; i++)
		{
			NGUITools.SetActive(lockedObj[i], false);
		}
	}

	public void OpenItemShop()
	{
		if(!mIsEnableKey)
			return;
		mIsEnableKey = false;
		
		// A car must be selected, and in rent mode a rental owner must be chosen too.
		if(mSelectCarNo <= 0 
			|| (mIsRentMode && mSelectRentUserNo == 0))
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_SELECT_CAR_ERROR_TITLE"),
			                               Localization.Localize("POPUP_SELECT_CAR_ERROR_NO_CHOISE_DESC"),
			                               Localization.Localize("OK"),
			                               (int)ResponseActionID.INVEN_NO_ACTION);
			return;
		}
		
		// Fuel is checked only for the player's own cars, using property 724 as the remaining
		// amount. For example, 3 remaining against an expected use of 5 sends the player to
		// charging instead of the shop.
		if(!mIsRentMode)
		{
			//check gas
			player_car_info carInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
			mCurRemainGas = carInfo.GetPropTable((short)724);
			int expectGas = garageDataManager.GetExpectConsumeGas(mSelectCarNo);
			if(expectGas > mCurRemainGas)
			{
				// The key is turned back on here because the shop request is not sent on this
				// path.
				mIsEnableKey = true;
				isForceOpenGas = true;
 				ChargeGasoline();
				return;
			}
		}
		
		InitShopInfo();
		// The screen stays blocked and mIsEnableKey stays false until the shop reply is handled by
		// ShowSelectCarShopInfo.
		RequestErrorHandler.instance.SetDisableScreen(true);
		shopDataManager.SelectCarShopItemRequest();
	}
	
	/// <summary>
	/// Adds an item to the race basket. An item already in the basket only refreshes its row, and a
	/// full basket (count at or above mSlotCount) switches its toggle off. Otherwise an owned item
	/// is added at no cost, while an item with no stock adds its discounted price to mCost,
	/// provided the player's coins cover the total.
	/// </summary>
	public void SelectItem(int itemNo)
	{
		if(!mIsEnableKey)
			return;
		mIsEnableKey = false;

		game_shop_item_info shopData = shopDataManager.GetSelectCarShopItemInfo((short)itemNo);
		if(shopData == null)
		{
			mIsEnableKey = true;
			return;
		}
			
		// Property 513 is the base price used here and in the refresh, remove and panel code.
		int cost = shopData.GetPropTable((short)513);

		foreach(short item in mRaceItemList)
		{
			if(item == (short)itemNo)
			{
				//exist
				RefreshSelectRaceItem(itemNo, true);
				// Returns without adding, so the same item number is never added to the list
				// twice.
				return;
			}
		}
		
		if(mRaceItemList.Count >= mSlotCount)
		{
			RefreshSelectRaceItem(itemNo,false);
			return;
		}
		
		int ownCount = playerMgrInstance.GetPlayerItemCount((short)itemNo);
		
		if(GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
		{
			// In practice and bluetooth races, stock the player owns is ignored and every item is
			// charged.
			ownCount = 0;	
		}		
		
		if(ownCount == 0)
		{
			if(mManagerStateInfo != null)
			{
				// The discount treats property 707 as a fraction of 10000 and truncates to int: a
				// price of 1000 with 707 = 2500 becomes 1000 - 250 = 750.
				cost = (int)(cost - (cost * (mManagerStateInfo.GetPropTable((short)707) / 10000f)));				
			}

			mCost += cost;
			
			// The total is added first and checked after. For example, 500 coins, mCost 300 and a
			// price of 250 give 550, so the 250 is taken off again and the item's toggle is
			// switched back off.
			if((playerMgrInstance.GetPlayerCoin() - mCost) < 0 )
			{
				mCost -= cost;
				
				foreach(Transform child in tableItemList.children)
				{
					ItemTrigger itemTrigger = child.gameObject.GetComponent<ItemTrigger>();
					if(itemTrigger.selectedItemNo == itemNo)
					{
						UIToggle toggle = child.Find("Toggle").GetComponent<UIToggle>();
						toggle.value = false;
						break;			
					}
				}
				
				// The second button leads to the crew screen through the OPEN_CREW action.
				popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"),
					                           Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"),
					                           Localization.Localize("OK"),
					                           Localization.Localize("CSUI_TITLE_CREW_SYSTEM"),
					                           (int)ResponseActionID.OPEN_CREW);
				
				return;
			}

			labelPlayerItemCoin.text = string.Format("{0:n0}", mCost);
		}
		
		UISoundEffectPlayer.PlayClip(EffectName.ITEM_BUY);
		mRaceItemList.Add((short)itemNo);
		RefreshSelectRaceItem(itemNo, true);
	}

	/// <summary>
	/// Redraws one item row and rebuilds the whole selected-items strip from mRaceItemList. isAdd
	/// marks the item as taken, and false shows it as released. Reaching the end sets mIsEnableKey
	/// back to true, which ends the lock that SelectItem started.
	/// </summary>
	private void RefreshSelectRaceItem(int itemNo, bool isAdd)
	{		
		NGUITools.SetActive(focusIcon.gameObject, true);
		
		int ownItemCount = playerMgrInstance.GetPlayerItemCount((short)itemNo);
		
		if(GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
		{
			ownItemCount = 0;	
		}
		
		foreach(Transform child in tableItemList.children)
		{
			ItemTrigger itemTrigger = child.gameObject.GetComponent<ItemTrigger>();
			if(itemTrigger.selectedItemNo == itemNo)
			{
				UIToggle toggle = child.Find("Toggle").GetComponent<UIToggle>();
				UILabel label = child.transform.Find("Label-Count").GetComponent<UILabel>();
				
				if(isAdd)
				{
					// When the item is taken, the count shown is the stock left after one is
					// reserved: 3 owned shows "x2" in orange, and 1 owned shows an empty label.
					if(ownItemCount > 0)
					{
						ownItemCount--;
						if(ownItemCount > 0)
							label.text = string.Format("x{0}",ownItemCount);
						else
							label.text = string.Empty;
						label.color = new Color(0.8f,0.32f,0.05f);
					}
					toggle.value = true;
				}
				else
				{
					// When the item is released, the full owned count is shown again in white.
					if(ownItemCount > 0)
					{
						label.text = string.Format("x{0}",ownItemCount);
						label.color = new Color(1f,1f,1f);
					}

					toggle.value = false;
				}	
				
				// The focus marker follows the row, 470 units to the left of the row's local x.
				focusIcon.transform.localPosition = new Vector3(child.localPosition.x-470f,-10f,0f);
				
				game_shop_item_info shopData = shopDataManager.GetSelectCarShopItemInfo((short)itemNo);
				if(shopData == null)
					return;
				int cost = shopData.GetPropTable((short)513);
				
				if(mManagerStateInfo != null)
				{
					cost = (int)(cost - (cost * (mManagerStateInfo.GetPropTable((short)707) / 10000f)));				
				}				
				
				string titleKey = string.Format("item_title_{0}",itemNo);
				string descKey = string.Format("item_desc_{0}",itemNo);
				labelItemName.text = string.Format("{0} | Price : {1}",Localization.Localize(titleKey),cost);
				labelItemNameAutoDrive.text = string.Format("{0} | Price : {1}",Localization.Localize(titleKey),cost);
				labelItemDesc.text = Localization.Localize(descKey);
				labelItemDescAutoDrive.text = Localization.Localize(descKey);
				break;
			}
		}
		
		// The strip is destroyed and rebuilt on each call instead of being patched, so it always
		// matches mRaceItemList and its order.
		foreach(GameObject gameobj in mItemSelectTableList)
		{
			if(gameobj != null)
				NGUITools.Destroy(gameobj);
		}
		mItemSelectTableList.Clear();
		
		foreach(short item in mRaceItemList)
		{
			// The prefab slot comes from the item number modulo 22600, minus one: item 22603 gives
			// 3 and uses selectRaceItemObj[2].
			int itemIndex = item % 22600;

			GameObject summary;
			summary = (GameObject)GameObject.Instantiate(selectRaceItemObj[itemIndex - 1],
		                        new Vector3(0, 0, 0),
		                        Quaternion.identity) as GameObject;
		                        
			summary.transform.parent = tableSelectItemList.transform;
			summary.transform.localScale = new Vector3(1f,1f,1f);
	
			mItemSelectTableList.Add(summary);
		}
		
		tableSelectItemList.Reposition();
		mIsEnableKey = true;
	}

	/// <summary>
	/// Not gated by mIsEnableKey. Removes the first matching entry and, for an item with no stock,
	/// subtracts the same discounted price that SelectItem added, so mCost returns to its value
	/// before the item was added.
	/// </summary>
	public void RemoveItem(int itemNo)
	{
		UISoundEffectPlayer.PlayClip(EffectName.ITEM_CANCEL);
		mRaceItemList.Remove((short)itemNo);
		
		game_shop_item_info shopData = shopDataManager.GetSelectCarShopItemInfo((short)itemNo);
		if(shopData == null)
			return;
		
		int ownCount = playerMgrInstance.GetPlayerItemCount((short)itemNo);

		if(GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
		{
			ownCount = 0;	
		}		
		
		if(ownCount == 0)
		{
			int cost = shopData.GetPropTable((short)513);
			
			if(mManagerStateInfo != null)
			{
				cost = (int)(cost - (cost * (mManagerStateInfo.GetPropTable((short)707) / 10000f)));				
			}
			
			mCost -= cost;
			
			labelPlayerItemCoin.text = string.Format("{0:n0}", mCost);
		}
		
		
		
		// The row is refreshed even when the item was not owned, so its toggle and count label are
		// reset.
		RefreshSelectRaceItem(itemNo, false);
	}

	/// <summary>
	/// Destroys both item tables, sets their lists to null and hides the panel. The key comes back
	/// 0.5 seconds later through the SetEnableKey call that Invoke looks up by its name string.
	/// </summary>
	public void CloseItemShop()
	{
		if(!mIsEnableKey)
			return;		
		mIsEnableKey = false;
		foreach(GameObject gameobj in mItemSelectTableList)
		{
			if(gameobj != null)
				NGUITools.Destroy(gameobj);
		}
		mItemSelectTableList.Clear();
		mItemSelectTableList = null;
		foreach(GameObject gameobj in mItemTableList)
		{
			if(gameobj != null)
				NGUITools.Destroy(gameobj);
		}
		mItemTableList.Clear();
		mItemTableList = null;
		NGUITools.SetActive(panelBuyItem.gameObject, false);
		
		Invoke("SetEnableKey", 0.5f);
	}

	public void DisableBuffItem()
	{
		if(!mIsEnableKey)
			return;
		mIsEnableKey = false;
		popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TITLE_TEAMBUFF"),
			                               Localization.Localize("CSUI_TEAMSKILL_GRADE_0"),
			                               Localization.Localize("OK"),
			                               (int)ResponseActionID.INVEN_NO_ACTION);
	}
	
	/// <summary>
	/// Builds the shop panel from the server's slot count and item list. An empty list or a missing
	/// shop record closes the shop at once; mIsEnableKey is set to true first because CloseItemShop
	/// returns early while it is false.
	/// </summary>
	private void ShowSelectCarShopInfo(int slotCount, List<short> itemList)
	{
		if(itemList == null || itemList.Count == 0)
		{
			mIsEnableKey = true;
			CloseItemShop();
			return;
		}
		
		// Tutorial stages 3 and 1 hide the tutorial prompt before the panel is built; while
		// mIsTutorialEnableKey is false, the method returns and builds nothing.
		if(DataManager.instance.tutorial == 3)
		{
			if(!mIsTutorialEnableKey)
				return;
			
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_READY);
			
			mIsTutorialEnableKey = false;
			NGUITools.SetActive(tutorialObject[1], false);
			mIsTutorialEnableKey = false;
			mIsTutorialComplete = true;
			
			ShowTutorialComment();
		}
		
		if(DataManager.instance.tutorial == 1)
		{
			if(!mIsTutorialEnableKey)
				return;
			
			mIsTutorialEnableKey = false;
			NGUITools.SetActive(tutorialObject[1], false);
			mIsTutorialEnableKey = false;
			mIsTutorialComplete = true;
			
			ShowTutorialComment();
		}
		
		// The auto-drive layout is used only for mission and challenge races outside any tutorial
		// stage (tutorial 0).
		bool isAutoDrive = false;
		isAutoDrive = GameManager.raceMode == GameManager.RaceMode.RACE_MISSION;
		isAutoDrive = isAutoDrive || GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE;
		
		isAutoDrive = isAutoDrive && DataManager.instance.tutorial == 0;
		
		if(isAutoDrive)
		{
			goAutoDriveGroup.SetActive(true);
			goNormalDriveGroup.SetActive(false);
		}
		else
		{
			goAutoDriveGroup.SetActive(false);
			goNormalDriveGroup.SetActive(true);
		}
		
		NGUITools.SetActive(panelBuyItem.gameObject, true);
		mSlotCount = slotCount;
		// Slots below slotCount are unlocked; the rest keep the lock objects that InitShopInfo
		// turned on.
		for(int i = 0; i < slotCount; i++)
		{
			NGUITools.SetActive(lockedObj[i], false);
		}
		
		// The first item in the list fills the name, price and description labels.
		short viewItemNo = itemList[0];
		game_shop_item_info shopData = shopDataManager.GetSelectCarShopItemInfo(viewItemNo);
		if(shopData == null)
		{
			mIsEnableKey = true;
			CloseItemShop();
			return;
		}
			
		int viewItemCost = shopData.GetPropTable((short)513);
		
		if(mManagerStateInfo != null)
		{
			viewItemCost = (int)(viewItemCost - (viewItemCost * (mManagerStateInfo.GetPropTable((short)707) / 10000f)));				
		}			
		
		string titleKey = string.Format("item_title_{0}",viewItemNo);
		string descKey = string.Format("item_desc_{0}",viewItemNo);

		labelItemName.text = string.Format("{0} | Price : {1}",Localization.Localize(titleKey),viewItemCost);
		labelItemNameAutoDrive.text = string.Format("{0} | Price : {1}",Localization.Localize(titleKey),viewItemCost);
		labelItemDesc.text = Localization.Localize(descKey);
		labelItemDescAutoDrive.text = Localization.Localize(descKey);
		
		foreach(short itemNo in itemList)
		{	
			int index = itemNo % 22600;

			GameObject summary;
			// Uses the same modulo 22600 mapping as the selected strip, but picks from
			// raceItemObj.
			summary = (GameObject)GameObject.Instantiate(raceItemObj[index-1],
		                        new Vector3(0, 0, 0),
		                        Quaternion.identity) as GameObject;
		                        
			summary.transform.parent = tableItemList.transform;
			summary.transform.localScale = new Vector3(1f,1f,1f);
			UILabel label = summary.transform.Find("Label-Count").GetComponent<UILabel>();
			
			int ownCount = playerMgrInstance.GetPlayerItemCount(itemNo);
			
			if(GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
			{
				ownCount = 0;	
			}		
			
			if(ownCount > 0)
				label.text = string.Format("x{0}",ownCount);
			else
				label.text = string.Empty;
			
			mItemTableList.Add(summary);
		}
		
		// If the list has no item 22604, a disabled placeholder is added in its place; that
		// placeholder's handler is DisableBuffItem.
		if(!itemList.Contains((short)22604))
		{
			GameObject summary;
			summary = (GameObject)GameObject.Instantiate(disableTeamBuffItem,
		                        new Vector3(0, 0, 0),
		                        Quaternion.identity) as GameObject;
		                        
			summary.transform.parent = tableItemList.transform;
			summary.transform.localScale = new Vector3(1f,1f,1f);
			mItemTableList.Add(summary);
		}
		
		tableItemList.Reposition();
		
		Invoke("SetEnableKey", 0.5f);
	}

	private void SetEnableKey()
	{
		mIsEnableKey = true;
	}
	
	/// <summary>
	/// Starts an auto-drive race. A mission needs a star rate above zero for the current stage and
	/// at least one battery, and a challenge needs only the battery. The icon fades from alpha 1 to
	/// 0 and grows from scale 1 to 7 over 0.2 seconds, and StartRace is called when the fade ends.
	/// Other race modes do nothing.
	/// </summary>
	public void StartAutoRace()
	{
		if(GameManager.raceMode == GameManager.RaceMode.RACE_MISSION
				       && StageManager.instance.player_stage_table != null)
		{
			int missionNo = StageManager.instance.stageNo;
			game_stage_info missionInfo = null;
			StageManager.instance.player_stage_table.GetStageTable((short)missionNo, out missionInfo);
		
			if(missionInfo == null)
			{
				return;
			}
			
			if(missionInfo.GetPropTable(StageModel.star_rate_dkey) <= 0)
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("AUTO_DRIVE"),
				                               Localization.Localize("AUTO_DRIVE_PLZ_CLEAR_MISSION"),
				                               Localization.Localize("OK"),
				                               (int)ResponseActionID.INVEN_NO_ACTION);
				return;
			}
			if(BatteryManager.instance.remainCnt <= 0)
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("AUTO_DRIVE"),
				                               Localization.Localize("AUTO_DRIVE_NO_BETTERY"),
				                               Localization.Localize("OK"),
				                               (int)ResponseActionID.INVEN_NO_ACTION);
				return;
			}
			
			GameManager.isAutoDrive = true;
			
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.DAILY_AUTO_PLAY);

			// AddMissingComponent reuses tween components that are already on the icon, so later
			// calls replace their settings instead of stacking new ones.
			TweenAlpha tweenA = NGUITools.AddMissingComponent<TweenAlpha>(goAutoDriveIcon);
			TweenScale tweenS = NGUITools.AddMissingComponent<TweenScale> (goAutoDriveIcon);
			
			tweenA.from = 1f;
			tweenA.to = 0f;
			tweenA.duration = 0.2f;
	
			tweenS.from = new Vector3(1f, 1f, 1f);
			tweenS.to = new Vector3(7f, 7f, 7f);
			tweenS.duration = 0.2f;
	
			// StartRace still checks mIsEnableKey, so the call at the end of the fade does nothing
			// while the key is off.
			EventDelegate.Add(tweenA.onFinished, this.StartRace);
	
			tweenA.PlayForward();
			tweenS.PlayForward();

			// GameObject.Find returns only active objects, so these named objects must be active
			// at this point.
			GameObject.Find("tween_front_shine_white").SetActive(false);
			GameObject.Find("shine_bg").SetActive(false);
			GameObject.Find("tween_front_shine_yellow").SetActive(true);

			UISoundEffectPlayer.PlayClip(EffectName.BATTERY_USE);
		}
		else if(GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE)
		{
			if(BatteryManager.instance.remainCnt <= 0)
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("AUTO_DRIVE"),
				                               Localization.Localize("AUTO_DRIVE_NO_BETTERY"),
				                               Localization.Localize("OK"),
				                               (int)ResponseActionID.INVEN_NO_ACTION);
				return;
			}
			
			GameManager.isAutoDrive = true;
			
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.DAILY_AUTO_PLAY);

			TweenAlpha tweenA = NGUITools.AddMissingComponent<TweenAlpha>(goAutoDriveIcon);
			TweenScale tweenS = NGUITools.AddMissingComponent<TweenScale> (goAutoDriveIcon);
			
			tweenA.from = 1f;
			tweenA.to = 0f;
			tweenA.duration = 0.2f;
	
			tweenS.from = new Vector3(1f, 1f, 1f);
			tweenS.to = new Vector3(7f, 7f, 7f);
			tweenS.duration = 0.2f;
	
			EventDelegate.Add(tweenA.onFinished, this.StartRace);
	
			tweenA.PlayForward();
			tweenS.PlayForward();

			GameObject.Find("tween_front_shine_white").SetActive(false);
			GameObject.Find("shine_bg").SetActive(false);
			GameObject.Find("tween_front_shine_yellow").SetActive(true);

			UISoundEffectPlayer.PlayClip(EffectName.BATTERY_USE);
		}
		else
		{
		
		}
	}

	/// <summary>
	/// Last checks before a race: a forced-race state shows a system error that leads to logging in
	/// again, tutorial stages 3 and 1 close the tutorial panel, and rent mode needs a rental count
	/// above zero. The race itself waits for the ping test.
	/// </summary>
	public void StartRace()
	{
		if(!mIsEnableKey)
			return;
		
		if(isForceRace)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"),
			                               Localization.Localize("ERROR_SYSTEM_ERROR"),
			                               Localization.Localize("OK"),
			                               (int)ResponseActionID.RE_LOGIN_APP);
			return;		
		}
				
		if(DataManager.instance.tutorial == 3 || DataManager.instance.tutorial == 1)
		{
			if(!mIsTutorialEnableKey)
				return;
			
			mIsTutorialEnableKey = false;
			NGUITools.SetActive(panelTutorial.gameObject, false);
			
			if(DataManager.instance.tutorial == 3)
			{
				PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_START_RACE);
			}
			else
			{
				PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_B_START_RACE);
			}
		}
		
		if(mIsRentMode
			&& mEnableRentCount == 0)
		{
			popupUIManager.OpenSinglePopup(string.Empty,
											Localization.Localize("POPUP_SELECT_CAR_RENTAL_ERROR"),
											Localization.Localize("OK"),
			                               (int)ResponseActionID.INVEN_NO_ACTION);
			return;
		}
		
		// The key stays off and the screen stays blocked from here; PingTestComplete receives the
		// ping result.
		mIsEnableKey = false;
		RequestErrorHandler.instance.SetDisableScreen(true);
		
		garageDataManager.RequestPingTest(PingTestComplete);
	}
}
