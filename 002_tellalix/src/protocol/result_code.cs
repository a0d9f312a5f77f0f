/*
 * Names a single short result code. As a const, its value is compiled into callers.
 */
namespace tellalix.protocol
{
    public static class result_code
    {
        public const short network_error_quick_race_no_track = 2001;
    }
}
