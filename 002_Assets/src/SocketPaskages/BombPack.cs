/*
 * Describes a placed explosive: a unique ID, its type, creator, timing, trigger and damage
 * distances, power and coordinates. Every constructor goes through init, which derives the numeric
 * stats from the type. AudioFXPack can build an explosion sound from a bomb.
 */
using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    public class BombPack
    {
        public Guid ID;
        public int Type;
        public string CreatorLogin;
        public long CreateTime;
        public long DelayTime;
        public bool isActive;
        public float ActivateDistance;
        public float DestrucDistance;
        public int Power;

        public double LatPosition;
        public double LongPosition;

        /// <summary>
        /// Json.NET uses this constructor before it fills fields from JSON, so the fresh ID and F1
        /// stats set here are overwritten by any values the JSON carries.
        /// </summary>
        public BombPack()
        {
            init(0,0, GRANADE_F1);
        }

        public BombPack(LatLong posit, int type)
        {
            init(posit.Latitude, posit.Longitude, type);
        }

        public BombPack(double lat, double lon, int type)
        {
            init(lat, lon, type);
        }

        /// <summary>
        /// Each call issues a new Guid and sets isActive to false. The stats follow the type:
        /// GRANADE_F1, for example, gives DelayTime 4000, ActivateDistance 0, DestrucDistance 15
        /// and Power 150. A type not listed leaves those four fields at their current values, which
        /// are zero on a new object.
        /// </summary>
        public void init(double lat, double lon, int type)
        {
            this.ID = Guid.NewGuid();
            this.Type = type;
            this.isActive = false;

            this.LatPosition = lat;
            this.LongPosition = lon;
            if (type == MINE_PMN3)
            {
                this.DelayTime = 10000;
                this.ActivateDistance = 2;
                this.DestrucDistance = 18;
                this.Power = 150;
            }
            if (type == GRANADE_F1)
            {
                this.DelayTime = 4000;
                this.ActivateDistance = 0;
                this.DestrucDistance = 15;
                this.Power = 150;
            }
            if (type == RADIO_CONTROL_LANDMINE)
            {
                this.DelayTime = 10;
                this.ActivateDistance = 0;
                this.DestrucDistance = 25;
                this.Power = 140;
            }
            if (type == ARTILLERY)
            {
                this.DelayTime = 2000;
                this.ActivateDistance = 0;
                this.DestrucDistance = 25;
                this.Power = 140;
            }
        }

        public const int MINE_PMN3 = 0;
        public const int GRANADE_F1 = 1;
        public const int RADIO_CONTROL_LANDMINE = 2;
        public const int ARTILLERY = 3;

        public LatLong GetPosition()
        {
            return new LatLong(LatPosition, LongPosition);
        }
    }
}
