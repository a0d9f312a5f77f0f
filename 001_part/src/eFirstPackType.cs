/// <summary>
/// The pack state that the event polling gives (ShopDataManager.packType). It is one scale with the monthly
/// pack states the shop reads: 1 the starter pack is on offer (no monthly row), 2 the monthly pack is for sale,
/// 3 the monthly pack is owned.
/// </summary>
public enum eFirstPackType
{
	PACK_TYPE_START_PACK = 1,
	PACK_TYPE_DONE = 2,
}
