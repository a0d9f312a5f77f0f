/*
 * Names seven track numbers, 901 through 907 in sequence, as short enum values.
 */
namespace tellalix.protocol
{
    public enum current_trackNo_Value : short
    {
        TRACK_NO_SKY = 901,
        TRACK_NO_INFINITE = 902,
        TRACK_NO_PARAISO01 = 903,
        TRACK_NO_KANAI_ROWON = 904,
        TRACK_NO_AKINA = 905,
        TRACK_NO_IROHA_CIRCUIT = 906,
        TRACK_NO_RUNNING_MAN = 907,
    }
}
