/*
 * Short-backed car property keys numbered 323 to 325 in a row.
 */
namespace tellalix.protocol
{
    public enum player_car_prop : short
    {
        PCP_CAR_EXP = 323,
        PCP_CAR_LEVEL = 324,
        PCP_CAR_LEVEL_MAX = 325,
    }
}
