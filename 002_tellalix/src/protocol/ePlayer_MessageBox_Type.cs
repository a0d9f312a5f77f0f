/*
 * Names message box type value 5 as a short-backed value.
 */
namespace tellalix.protocol
{
    public enum ePlayer_MessageBox_Type : short
    {
        TYPE_EVENTACCUMULATIVERESULT = 5,
    }
}
