namespace tellalix.protocol
{
    /// <summary>
    /// Short-backed enum naming two error codes with adjacent values.
    /// </summary>
    public enum sc_error_code : short
    {
        PLAYER_RACE_CASUAL_FINISH_E_ALREADY_END_RACE = 2101,
        PLAYER_MISSION_RACE_FINISH_E_MISSION_EXPIRED = 2102,
    }
}
