/*
 * Names request property keys as short-backed enum members.
 */
namespace tellalix.protocol
{
    /// <summary>
    /// The values are sparse rather than sequential, so only the named numbers are meaningful.
    /// </summary>
    public enum player_request_info_PropKey : short
    {
        REQUEST_GEMVIRTUAL_USED = 5,
        REQUEST_PLAYER_CAR_KEY = 303,
        REQUEST_PLAYER_CAR_LEVEL = 324,
        REQUEST_PLAYER_MESSAGEBOX_KEY = 571,
        REQUEST_PLAYER_DRIVER_KEY = 688,
        REQUEST_RUN_LINEUP_TYPE = 951,
    }
}
