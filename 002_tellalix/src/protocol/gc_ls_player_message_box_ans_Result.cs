/*
 * Result codes for the message box answer, a short-backed enum where 1 means success.
 */
namespace tellalix.protocol
{
    public enum gc_ls_player_message_box_ans_Result : short
    {
        PLAYER_MESSAGEBOX_SUCCESS = 1,
    }
}
