/*
 * Shop item button that forwards its configured number, id, name and cost to the ShopUIManager on
 * "Panel-Shop"; that manager is found once and shared statically by every trigger.
 */
using UnityEngine;

public class ShopItemTrigger : MonoBehaviour {
	
	static ShopUIManager shopUIManager;
	public short selectedShopItemNo;
	public string itemID;
	public string itemName;
	public bool isEventItem;
	public int itemCost;
    
	// Use this for initialization
	void Start () {
		if(shopUIManager == null) {
			shopUIManager = GameObject.Find("Panel-Shop").GetComponent<ShopUIManager>();
		}
	}
	
	public void SelectShopItem()
	{
		shopUIManager.SelectShopItem(selectedShopItemNo, itemID, itemName, itemCost);
	}
	
	public void OpenMonthlyPackShop()
	{
		shopUIManager.OpenMonthlyPackShopInfo();
	}
}
