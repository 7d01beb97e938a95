/*
 * Gives the rank ladder as short constants from Recruit at 0 to GeneraloftheArmy at 16, each one
 * above the last, so a larger value is a higher rank and ordering by value follows seniority.
 */
namespace RenvaLia.Сonstants
{
    public static class Ranks
    {
        public const short Recruit = 0;
        public const short Private = 1;
        public const short Corporal = 2;
        public const short Sergeant = 3;
        public const short StaffSergeant = 4;
        public const short FirstClassSergeant = 5;
        public const short MasterSergeant = 6;
        public const short FirstSergeant = 7;
        public const short SergeantMajor = 8;
        /// <summary>
        /// SecondLieutenant at 9 follows SergeantMajor at 8, so values 9 and above are the officer
        /// ranks.
        /// </summary>
        public const short SecondLieutenant = 9;
        public const short FirstLieutenant = 10;
        public const short Captain = 11;
        public const short Major = 12;
        public const short LieutenantColonel = 13;
        public const short Colonel = 14;
        public const short General = 15;
        public const short GeneraloftheArmy = 16;
    }
}
