/*
 * Gives the client network errors fixed short numbers in blocks: 10001 to 10005 for the connection
 * and its sends, and 10011 to 10013 and 10031 to 10032 for HTTP.
 */
namespace tellalix.protocol
{
    /// <summary>
    /// Client-side network error codes; AssetBundleManager passes 10031/10032 as literals.
    /// </summary>
    public enum ERROR_CODE : short
    {
        ECKCLNW_CONN_FAIL = 10001,
        ECKCLNW_CONN_TIMEOVER = 10002,
        ECKCLNW_CONN_DISCONNECT = 10003,
        ECKCLNW_CUR_STT_CANT_SEND = 10004,
        ECKCLNW_SEND_FAIL = 10005,
        ECKCLNW_HTTP_SEND_FAIL = 10011,
        ECKCLNW_HTTP_RECV_TIME_OVER = 10012,
        ECKCLNW_HTTP_RECV_ERR = 10013,
        ECKCLNW_HTTP_FIR_SEND_FAIL = 10031,
        ECKCLNW_HTTP_FIR_RECV_FAIL = 10032,
    }
}
