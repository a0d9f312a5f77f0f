/*
 * Short-backed keys; PLAYER_CAR_LEVEL shares 324 with player_car_prop.PCP_CAR_LEVEL.
 */
namespace tellalix.protocol
{
    public enum player_car_info_PropKey : short
    {
        PLAYER_CAR_LEVEL = 324,
        PLAYER_CAR_WING = 952,
    }
}
