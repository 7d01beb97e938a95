using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    public class GiftPack
    {
        public Guid ID;
        public int Type;
        public int Count;

        public bool isWeapon;
        public bool isActive;

        public double LatPosition;
        public double LongPosition;

        public GiftPack()
        {

        }

        public GiftPack(LatLong position, bool isWeapon, int type, int count)
        {
            this.ID = Guid.NewGuid();
            this.Type = type;
            this.Count = count;
            this.isWeapon = isWeapon;
            this.isActive = true;

            this.LatPosition = position.Latitude;
            this.LongPosition = position.Longitude;
        }

        public LatLong GetPosition()
        {
            return new LatLong(LatPosition, LongPosition);
        }

        public string GetImgB64()
        {
            if (isWeapon)
            {
                switch (Type)
                {
                    case 15: return "pm_shop";
                    case 1: return "ak_shop";
                    case 10: return "pk_shop";
                    case 5: return "svd";
                    case 3: return "aksu_shop";
                    case 20: return "utes";
                    case 25: return "barret_shop";
                    case 27: return "remington";
                    case 26: return "val";

                    case 1090:
                        return "coins_50";
                    case 1100:
                        return "coins_100";
                    default: return "";
                }
            }
            else
            {
                switch (Type)
                {
                    case 1: return "granade";
                    case 0: return "mine";
                    case 2: return "land_mine";
                    case 3: return "medicine_shop";
                    default: return "medicine_shop";
                }
            }
        }
    }
}
