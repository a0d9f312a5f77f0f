/*
 * Names result code 1 of the read-all answer as success.
 */
namespace tellalix.protocol
{
    public enum gc_ls_player_message_box_all_read_ans_Result : short
    {
        PLAYER_MESSAGEBOX_ALLREAD_SUCCESS = 1,
    }
}
