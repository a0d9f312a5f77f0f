/*
 * Its one key, 361, is the same number that DefineProperty.race_time uses.
 */
namespace tellalix.protocol
{
    public enum PLAYER_RACE_RANK_INFO_KEY : short
    {
        RACE_TIME = 361,
    }
}
