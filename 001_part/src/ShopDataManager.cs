using System;
using System.Collections.Generic;
using tellalix;
using tellalix.protocol;
using Common;

/// <summary>
/// The shop's side of the network. The product list (gc_ls_player_shop_product_req) holds every product with
/// the kind it sells (eSPPP_ITEM_TYPE: 314 gems, 1001 the starter pack, 1010 the monthly pack); a store purchase
/// is checked by the server with its receipt (gc_ls_player_shop_product_buy_req). The pack state is kept in the
/// statics: packType (eFirstPackType, from the event polling), the monthly pack's days left and reset time (from
/// the product answer) and the starter pack's close time.
/// </summary>
public class ShopDataManager
{
	public delegate void ErrorResult(int resultCode);
	public delegate void ShopInfoResultSuccess();

	/// <summary>
	/// A product request was refused (the answer's result).
	/// </summary>
	public event ErrorResult errorResult;
	/// <summary>
	/// RequestShopTable's products are in productList.
	/// </summary>
	public event ShopInfoResultSuccess shopInfoResultSuccess;

	public delegate void SelectCarShopInfoSuccess(int slotCount, List<short> itemList);
	public delegate void BuySlotResultSuccess(int slotCount);

	/// <summary>
	/// SelectCarShopItemRequest's answer: the player's unlocked race item slots and the items on sale.
	/// </summary>
	public event SelectCarShopInfoSuccess selectCarShopInfoSuccess;
	/// <summary>
	/// RequestBuySlot's answer: the player's race item slots now.
	/// </summary>
	public event BuySlotResultSuccess buySlotResultSuccess;

	/// <summary>
	/// The purchase in progress is a pack (the main menu polls again after it).
	/// </summary>
	public static bool isBuyPack;
	public static int packType;
	/// <summary>
	/// Days left on the owned monthly pack.
	/// </summary>
	public static int packRemainTime;
	/// <summary>
	/// Server time at which the monthly pack renews.
	/// </summary>
	public static long monthlyPackResetTime;
	/// <summary>
	/// Server time at which the starter pack offer ends.
	/// </summary>
	public static long starterPackCloseTime;

	private static ShopDataManager m_instance;

	public static ShopDataManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new ShopDataManager();
			return m_instance;
		}
	}

	private ShopDataManager()
	{
	}

	/// <summary>
	/// Product numbers of the last RequestShopTable, in ascending order.
	/// </summary>
	public List<short> productList = new List<short>();

	private Dictionary<short, game_shop_product_info> m_products = new Dictionary<short, game_shop_product_info>();
	private Dictionary<short, game_shop_item_info> m_selectCarShopItems = new Dictionary<short, game_shop_item_info>();

	/// <summary>
	/// Asks for the product of kind itemType (a pack); OnResult gets its product number and store ID (0 and an
	/// empty ID when the shop has none).
	/// </summary>
	public void RequestPackItemInfo(Action<int, string> OnResult, int itemType)
	{
		RequestProducts(itemType, () => {
			foreach (KeyValuePair<short, game_shop_product_info> product in m_products) {
				if (product.Value.GetPropTable((short)game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ITEM_TYPE) == itemType) {
					OnResult(product.Key, product.Value.GetTextTable((short)game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ALIAS));
					return;
				}
			}
			OnResult(0, string.Empty);
		});
	}

	/// <summary>
	/// Asks for the products of kind itemType; they go to productList, then shopInfoResultSuccess.
	/// </summary>
	public void RequestShopTable(int itemType)
	{
		RequestProducts(itemType, () => {
			productList.Clear();
			foreach (KeyValuePair<short, game_shop_product_info> product in m_products) {
				if (product.Value.GetPropTable((short)game_shop_product_info.eGAME_SHOP_PRODUCT_PROP.eSPPP_ITEM_TYPE) == itemType)
					productList.Add(product.Key);
			}
			productList.Sort();
			if (shopInfoResultSuccess != null)
				shopInfoResultSuccess();
		});
	}

	/// <summary>
	/// The product of the last answer with this number, or null.
	/// </summary>
	public game_shop_product_info GetItemInfo(short itemNo)
	{
		game_shop_product_info info;
		m_products.TryGetValue(itemNo, out info);
		return info;
	}

	/// <summary>
	/// Has the server check a store purchase (the receipt and signature the store gave); OnResult gets the buy
	/// status (eShopBuyResult). The answer's money is the player's money now.
	/// </summary>
	public void RequestBuyProductItem(short itemNo, string itemID, string signature, string receipt, Action<int> OnResult)
	{
		NetSender<gc_ls_player_shop_product_buy_req, gc_ls_player_shop_product_buy_ans> sender = new NetSender<gc_ls_player_shop_product_buy_req, gc_ls_player_shop_product_buy_ans>();
		sender.GetReq().GetRequestInfo().SetPropTable(prop.product_no, itemNo);
		sender.GetReq().SetTextTable(prop.store_code, itemID);
		sender.GetReq().SetTextTable(prop.signature, signature);
		sender.GetReq().SetTextTable(prop.receipt, receipt);
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.Send((ans) => {
			DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			OnResult(ans.GetResult());
		});
	}

	/// <summary>
	/// Asks for the race items on sale before a race (in item number order) and the player's unlocked item slots.
	/// </summary>
	public void SelectCarShopItemRequest()
	{
		NetSender<gc_ls_player_game_item_shop_req, gc_ls_player_game_item_shop_ans> sender = new NetSender<gc_ls_player_game_item_shop_req, gc_ls_player_game_item_shop_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable(Def.PLAYER_REQUEST_KIND, 1);
		sender.Send((ans) => {
			if (ans.GetResult() != Def.SERVER_RESULT_SUCCESS) {
				if (errorResult != null)
					errorResult(ans.GetResult());
				return;
			}
			m_selectCarShopItems = new Dictionary<short, game_shop_item_info>(ans.GetItemTable());
			List<short> itemList = new List<short>(m_selectCarShopItems.Keys);
			itemList.Sort();
			if (selectCarShopInfoSuccess != null)
				selectCarShopInfoSuccess(ans.GetAnswerInfo().GetPropTable(prop.slot_count), itemList);
		});
	}

	/// <summary>
	/// A race item of the last SelectCarShopItemRequest, or null.
	/// </summary>
	public game_shop_item_info GetSelectCarShopItemInfo(short itemNo)
	{
		game_shop_item_info info;
		m_selectCarShopItems.TryGetValue(itemNo, out info);
		return info;
	}

	/// <summary>
	/// Buys one more race item slot (paid in gems, DataManager.slotCost) for a player who has slotCount.
	/// </summary>
	public void RequestBuySlot(int slotCount)
	{
		NetSender<gc_ls_player_game_item_slot_buy_req, gc_ls_player_game_item_slot_buy_ans> sender = new NetSender<gc_ls_player_game_item_slot_buy_req, gc_ls_player_game_item_slot_buy_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable(prop.slot_count, slotCount);
		sender.GetReq().GetRequestInfo().SetPropTable(prop.cost_trophy, DataManager.instance.slotCost);
		sender.GetReq().GetRequestInfo().SetPropTable(Def.PLAYER_REQUEST_KIND, 1);
		sender.Send((ans) => {
			if (ans.GetResult() != Def.SERVER_RESULT_SUCCESS) {
				if (errorResult != null)
					errorResult(ans.GetResult());
				return;
			}
			DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			if (buySlotResultSuccess != null)
				buySlotResultSuccess(ans.GetAnswerInfo().GetPropTable(prop.slot_count));
		});
	}

	private void RequestProducts(int itemType, Action OnComplete)
	{
		NetSender<gc_ls_player_shop_product_req, gc_ls_player_shop_product_ans> sender = new NetSender<gc_ls_player_shop_product_req, gc_ls_player_shop_product_ans>();
		sender.GetReq().GetRequestInfo().SetPropTable(prop.buy_no, itemType);
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.Send((ans) => {
			if (ans.GetResult() != Def.SERVER_RESULT_SUCCESS) {
				if (errorResult != null)
					errorResult(ans.GetResult());
				return;
			}
			m_products = new Dictionary<short, game_shop_product_info>(ans.GetProductTable());
			packRemainTime = ans.GetAnswerInfo().GetPropTable(prop.monthly_pack_remain);
			monthlyPackResetTime = Util.GetCloseTimeFromRemainTime(ans.GetAnswerInfo().GetPropTable(prop.expire_in_sec));
			OnComplete();
		});
	}
}
