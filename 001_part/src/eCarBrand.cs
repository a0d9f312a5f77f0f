/// <summary>
/// Brand digit of a car number (GarageDataManager.GetCarBrand).
/// </summary>
public enum eCarBrand
{
	CAR_BRAND_NONE = 0,
	CAR_BRAND_UNIQUE = 4,
}
