namespace tellalix.protocol
{
    public enum player_answer_info_PropKey : short
    {
        ANSWER_PLAYER_RACE_WEATHER = 182,
        ANSWER_PLAYER_RACE_TRACK = 308,
        ANSWER_PLAYER_RACE_LAP = 357,
        ANSWER_PLAYER_RACE_GAMEMODE = 480,
        ANSWER_PLAYER_RACE_SERVERKEY = 732,
        ANSWER_ACHIEVE_ID = 15235,
    }
}
