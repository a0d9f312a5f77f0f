/*
 * Names road value 1 in a short-backed enum.
 */
namespace tellalix.protocol
{
    public enum friction_road_value_info : short
    {
        RAODINFO_ONROAD = 1,
    }
}
