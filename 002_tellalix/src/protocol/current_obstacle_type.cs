/*
 * Names obstacle value 0 as OBSTACLE_OFF, backed by a 16-bit short.
 */
namespace tellalix.protocol
{
    public enum current_obstacle_type : short
    {
        OBSTACLE_OFF = 0,
    }
}
