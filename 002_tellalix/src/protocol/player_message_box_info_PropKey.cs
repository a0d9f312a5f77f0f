/*
 * Short key values for the message box type and action properties.
 */
namespace tellalix.protocol
{
    public enum player_message_box_info_PropKey : short
    {
        PLAYER_MESSAGEBOX_TYPE = 572,
        PLAYER_MESSAGEBOX_ACTION = 953,
    }
}
