namespace tellalix.protocol
{
    /// <summary>
    /// Short-backed enum with one named item type. Other shorts cast to unnamed values.
    /// </summary>
    public enum sc_item_type : short
    {
        COUPON = 4,
    }
}
