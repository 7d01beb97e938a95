/*
 * Describes one positioned sound effect: a type code, coordinates, power and a maximum distance,
 * held in public fields that Json.NET serializes by default.
 */
using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    public class AudioFXPack
    {
        public int Type;
        public double LongPosition;
        public double LatPosition;
        public int Power;
        public float MaxDistance;

        /// <summary>
        /// Defaults to a shot at coordinates 0,0 with zero power and zero distance.
        /// </summary>
        public AudioFXPack()
        {
            this.Type = SHOT_TYPE;
            this.LongPosition = 0;
            this.LatPosition = 0;
            this.Power = 0;
            this.MaxDistance = 0;
        }

        /// <summary>
        /// This constructor takes longitude before latitude, the reverse of LatLong and
        /// GetPosition.
        /// </summary>
        public AudioFXPack(int Type, double LongPosition, double LatPosition, int Power, float Distance)
        {
            this.Type = Type;
            this.LongPosition = LongPosition;
            this.LatPosition = LatPosition;
            this.Power = Power;
            this.MaxDistance = Distance;
        }

        /// <summary>
        /// Turns a bomb into an explosion sound at the bomb's position and power, with MaxDistance
        /// fixed at 100.
        /// </summary>
        public AudioFXPack(BombPack bomb)
        {
            Type = EXPLOSION_TYPE;

            LongPosition =bomb.LongPosition;
            LatPosition = bomb.LatPosition;
            Power = bomb.Power;

            MaxDistance = 100;
        }

        public const int SHOT_TYPE = 1;
        public const int BULET_WHIST_TYPE = 2;
        public const int EXPLOSION_TYPE = 3;
        public const int GRENADE_FELL_TYPE = 4;
        public const int MINE_WHIST_TYPE = 5;
        public const int DRONE_NOISE_TYPE = 6;
        public const int FIRST_AID_TYPE = 7;

        public LatLong GetPosition()
        {
            return new LatLong(LatPosition, LongPosition);
        }
    }
}
