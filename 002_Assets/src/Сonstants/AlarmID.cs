/*
 * Gives numeric alarm ids in steps of five, with EMTY as 0.
 */
namespace RenvaLia.Сonstants
{
    public static class AlarmID
    {
        public const int EMTY = 0;
        public const int MINE = 5;
        public const int GRANADE = 10;
        public const int RADIO_BOMB = 15;
        public const int RESTART_GAME = 20;
    }
}
