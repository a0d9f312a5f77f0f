/*
 * Enum backed by short, matching the Int16 keys used by the prop tables.
 */
namespace tellalix.protocol
{
    public enum game_crew_prop : short
    {
        GPE_CREW_EXP_INCREASE_CARD = 701,
        GPE_CREW_PRICE_REDUCTION_CARD = 702,
    }
}
