namespace tellalix.protocol
{
    /// <summary>
    /// Short-backed enum with one member. Its default, zero, has no name.
    /// </summary>
    public enum track_direction_info : short
    {
        DIRECTION_NORMAL = 1,
    }
}
