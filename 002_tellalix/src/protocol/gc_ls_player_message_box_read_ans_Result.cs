/*
 * Result codes for the read answer, a short-backed enum where 1 means success.
 */
namespace tellalix.protocol
{
    public enum gc_ls_player_message_box_read_ans_Result : short
    {
        PLAYER_MESSAGEBOX_READ_SUCCESS = 1,
    }
}
