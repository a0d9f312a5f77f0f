/*
 * Short-backed property keys for player answer info, each with a fixed value.
 */
namespace tellalix.protocol
{
    public enum player_answer_info_PropKey : short
    {
        ANSWER_PLAYER_RACE_SERVERKEY = 732,
        ANSWER_ACHIEVE_ID = 15235,
    }
}
