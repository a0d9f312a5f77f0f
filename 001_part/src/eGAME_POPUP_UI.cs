/// <summary>
/// Popup types of the shop (the not-enough-gems popup is opened as 6).
/// </summary>
public enum eGAME_POPUP_UI
{
	eGPUI_SHOP_NOT_ENOUGH_GEM = 6,
}
