/// <summary>
/// Pack kinds as ShopUIManager.OpenPackShop takes them (1001 the starter pack, 1010 the monthly pack).
/// </summary>
public enum ShopType
{
	New_Pack_Start = 1001,
}
