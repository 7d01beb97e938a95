/*
 * Gives numeric weapon type ids; the values run from 1 to 30 with gaps, so treat them as ids, not
 * indexes.
 */
namespace RenvaLia.WeaponAndEquip
{
    public static class WeaponType
    {
        public const int AK74 = 1;
        public const int AKS74U = 3;
        public const int SVD = 5;
        public const int PK = 10;
        public const int PM = 15;
        public const int NSVT = 20;
        public const int BARRETT99 = 25;
        public const int VAL = 26;
        public const int REMINGTON = 27;
        public const int MUFFLER = 30;
    }
}
