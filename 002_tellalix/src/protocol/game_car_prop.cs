/*
 * Gives names to numeric codes with short as the underlying type, so a member cast to short can
 * serve as a key in the short-keyed tables.
 */
namespace tellalix.protocol
{
    public enum game_car_prop : short
    {
        GPE_CAR_ACCEL_AT_LOW = 444,
        GPE_CAR_ACCEL_AT_MID = 445,
        GPE_CAR_ACCEL_AT_HIGH = 446,
        GPE_CAR_TIME_NITRO_MAX = 450,
        GPE_CAR_RUNMODE_NORMAL = 472,
        GPE_CAR_RUNMODE_OFFROAD = 473,
        GPE_CAR_RUNMODE_RAIN = 474,
        GPE_CAR_RUNMODE_OFFROAD_RAIN = 475,
        GPE_CAR_ACCEL_ST_LOW = 921,
        GPE_CAR_ACCEL_ST_MID = 922,
        GPE_CAR_ACCEL_ST_HIGH = 923,
        GPE_CAR_SPEED_MAX = 449,
    }
}
