/// <summary>
/// Track types a car runs on, in the order of GarageDataManager.GetCarTypeList.
/// </summary>
public enum eCarType
{
	ONROAD = 0,
	ONROAD_RAIN = 1,
	OFFROAD = 2,
	OFFROAD_RAIN = 3,
}
