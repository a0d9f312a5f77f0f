/*
 * Result codes for the casual race start answer, stored as short values.
 */
namespace tellalix.protocol
{
    public enum gc_ls_player_race_casual_start_ans_Result : short
    {
        PLAYER_RACE_CASUAL_START_SUCCESS = 1,
    }
}
