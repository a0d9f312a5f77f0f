/*
 * Names message box action value 1, stored as a short.
 */
namespace tellalix.protocol
{
    public enum ePlayer_MessageBox_Action : short
    {
        PLAYER_MESSAGEBOX_ACTION_ITEM = 1,
    }
}
