/*
 * Names four command codes, with short as the underlying type.
 */
namespace tellalix.protocol
{
    public enum game_cmd : short
    {
        CAR_LEVEL = 324,
        CAR_MAX_LEVEL = 325,
        CAR_BREAK_EXP = 703,
        CAR_MAX_LEVEL_EXPEND = 931,
    }
}
