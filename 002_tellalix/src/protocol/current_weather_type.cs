/*
 * Names weather value 0 as a short-backed enum member.
 */
namespace tellalix.protocol
{
    public enum current_weather_type : short
    {
        WEATHER_TYPE_SUNNY = 0,
    }
}
