/*
 * Names result code 1 of the lineup answer as success.
 */
namespace tellalix.protocol
{
    public enum gc_ls_player_lineup_car_ans_Result : short
    {
        PLAYER_LINEUP_CAR_SUCEESS = 1,
    }
}
