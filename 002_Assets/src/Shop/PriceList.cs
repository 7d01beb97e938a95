/*
 * Holds one price per shop item as public int fields and shares a single instance through get and
 * set. get builds a default list on first use. set swaps in another instance, and set(null) makes
 * the next get build fresh defaults again.
 */
namespace RenvaLia.Shop
{
    public class PriceList
    {

        /// <summary>
        /// Every equipment price defaults to 10. Only the two schools further down start higher, at
        /// 1000 and 3000.
        /// </summary>
        public int MAGAZINE_AK = 10;
        public int MAGAZINE_SVD = 10;
        public int MAGAZINE_PK = 10;
        public int MAGAZINE_PM = 10;

        public int MAGAZINE_BARRET = 10;
        public int MAGAZINE_NSVT = 10;
        public int MAGAZINE_VAL = 10;
        public int MAGAZINE_REM870 = 10;

        public int GRANADE = 10;
        public int MINE = 10;
        public int LAND_MINE = 10;
        public int ARMOR_WEAR = 10;

        public int COMUFLAGE_WEAR = 10;

        public int RADIO_SET = 10;
        public int PROF_RADIO_SET = 10;
        public int RADIO_EXPLORATION = 10;
        public int ENGENEERING_EUQIP = 10;

        public int MUFLLER = 10;

        public int OPTICAL_SIGHT = 10;
        public int FIRST_AID_KIT = 10;
        public int AERO_RECON = 10;
        public int ARTILLERY = 10;
        public int MAP = 10;


        public int SERGEANTS_SCHOOL = 1000;
        public int OFFICER_SCHOOL = 3000;

        private static PriceList obj;
        public static PriceList get()
        {
            if (obj == null) obj = new PriceList();
            return obj;
        }
        public static void set(PriceList list)
        {
            obj = list;
        }
    }
    
}
