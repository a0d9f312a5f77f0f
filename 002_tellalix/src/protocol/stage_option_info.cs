namespace tellalix.protocol
{
    /// <summary>
    /// Groups five short constants, numbered 1 to 5, under the nested info class, so callers write
    /// stage_option_info.info.change_reward.
    /// </summary>
    public static class stage_option_info
    {
        public static class info
        {
            public const short change_clover_point1 = 1;
            public const short change_clover_point2 = 2;
            public const short change_reward = 3;
            public const short change_skip_item = 4;
            public const short change_evol = 5;
        }
    }
}
