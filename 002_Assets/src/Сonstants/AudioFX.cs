/*
 * Integer sound numbers kept as compile-time constants. Effect sounds use 1 to 7 and event sounds
 * use 100 and up, so both groups fit one int parameter with distinct values.
 */
namespace RenvaLia.Сonstants
{
    /// <summary>
    /// Номера звуков
    /// </summary>
    public class AudioFX
    {
        public const int SHOT_TYPE = 1;
        public const int BULET_WHIST_TYPE = 2;
        public const int EXPLOSION_TYPE = 3;
        public const int GRENADE_FELL_TYPE = 4;
        public const int MINE_WHIST_TYPE = 5;
        public const int DRONE_NOISE_TYPE = 6;
        public const int FIRST_AID_TYPE = 7;
        /// <summary>
        /// Event sounds start at 100, which leaves a gap after the effect numbers.
        /// </summary>
        public const int WHEN_KILLED = 100;
        public const int VICTORY = 102;
        public const int COINS = 105;
        public const int BOMBACTIVE= 120;
        public const int BOMBDEACTIVE= 125;


    }
}
