/*
 * Named short values for lineup car property keys, each with an explicitly fixed number.
 */
namespace tellalix.protocol
{
    public enum player_lineup_car_info_PropKey : short
    {
        LINEUP_ONLOAD_CAR_NO = 556,
        LINEUP_OFFLOAD_CAR_NO = 557,
        LINEUP_ONLOAD_RAIN_CAR_NO = 558,
        LINEUP_OFFLOAD_RAIN_CAR_NO = 559,
    }
}
