/*
 * Names short property keys; a player id takes two keys, its low and its high half.
 */
namespace tellalix.protocol
{
    public enum DefineProperty : short
    {
        player_id_low = 212,
        player_id_high = 213,
        nation = 356,
        race_time = 361,
        player_nick_name = 403,
        new_rank_no = 404,
        previous_rank_no = 408,
        point = 862,
    }
}
