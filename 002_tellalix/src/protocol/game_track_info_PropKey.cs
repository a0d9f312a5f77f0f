/*
 * Names one short-based prop key, matching the prop tables' Int16 key type.
 */
namespace tellalix.protocol
{
    public enum game_track_info_PropKey : short
    {
        TRACK_ROAD_TYPE = 476,
    }
}
