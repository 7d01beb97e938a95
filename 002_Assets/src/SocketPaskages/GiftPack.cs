/*
 * Describes an item lying on the field: a unique ID, a type with a count, whether that type is a
 * weapon or an equipment code, and its coordinates. GetImageName maps the type to an image name.
 */
using RenvaLia.Bean;
using RenvaLia.WeaponAndEquip;
using RenvaLia.Сonstants;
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

        /// <summary>
        /// Leaves ID empty and isActive false; Json.NET fills the fields when it builds a pack from
        /// JSON.
        /// </summary>
        public GiftPack()
        {

        }

        /// <summary>
        /// Each gift built here gets a fresh ID and starts active.
        /// </summary>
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

        public string GetImageName()
        {
            // isWeapon decides whether Type is read as a WeaponType or an EquipmentType code. Case
            // labels must be distinct compile-time constants, so the WeaponType values used here
            // cannot equal the two literal values below.
            if (isWeapon)
            {
                switch (Type)
                {
                    case WeaponType.PM: return "pm_shop";
                    case WeaponType.AK74: return "ak_shop";
                    case WeaponType.PK: return "pk_shop";
                    case WeaponType.SVD: return "svd";
                    case WeaponType.AKS74U: return "aksu_shop";
                    case WeaponType.NSVT: return "utes";
                    case WeaponType.BARRETT99: return "barret_shop";
                    case WeaponType.REMINGTON: return "remington";
                    case WeaponType.VAL: return "val";

                    // These two literal type values map to coin images; any other unmatched weapon
                    // type gives an empty name.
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
                    case EquipmentType.GrenadeF1: return "granade";
                    case EquipmentType.MinePMN3: return "mine";
                    case EquipmentType.LandMine: return "land_mine";
                    case EquipmentType.Medicine: return "medicine_shop";
                    // Unmatched equipment falls back to the medicine image, so this branch never
                    // returns an empty name.
                    default: return "medicine_shop";
                }
            }
        }
    }
}
