/*
 * Builds the shop's product list for a user and describes each product. GetList chooses which
 * products appear according to rank and the PvP switch. GetProduct fills in the name, description,
 * image, price, stack limit and minimum rank from a switch on the product id, then decides
 * availability from the quantity owned and the user's rank. GetList stores the user in a static
 * field that GetProduct reads for its rank check, so GetProduct depends on GetList having run and
 * uses the most recent user passed to it. ShopProducts holds the ids and a price lookup, and
 * ShopImgs holds the image names.
 */
using System.Collections.Generic;
using RenvaLia.SocketPaskages; 
using RenvaLia.Сonstants;
using RenvaLia.ScreenControllers;


namespace RenvaLia.Shop
{
    public class ShopHelper
    {
        /// <summary>
        /// The last user passed to GetList; GetProduct compares its rank with each product's
        /// minimum rank.
        /// </summary>
        private static UserPack userP;

        public static List<Product> GetList(UserPack user, RenvaLia.Bean.LocalSettings settings)
        {
            userP = user;

            List<Product> list = new List<Product>();
            // Ranks 0 to 2 are offered the sergeants school, 3 to 8 the officer school, and 9 and
            // up neither. Both schools are passed quantity 0, so the stock limit never blocks
            // them, only rank. For example, rank 3 sees the officer school but as unavailable
            // until rank 4.
            if (user.Rank<3)
            {
                list.Add(GetProduct (ShopProducts.SERGEANTS_SCHOOL, 0));
            }
            else if (user.Rank < 9)
            {
                list.Add(GetProduct(ShopProducts.OFFICER_SCHOOL, 0));
            }
            // The four basic magazines are listed for everyone. The quantity passed is the user's
            // matching count, which GetProduct compares with the magazine's cap.
            list.Add(GetProduct(ShopProducts.MAGAZINE_PM, user.AddMagazinesPM));
            list.Add(GetProduct(ShopProducts.MAGAZINE_AK, user.AddMagazinesAK));
            list.Add(GetProduct(ShopProducts.MAGAZINE_PK, user.AddMagazinesPK));
            list.Add(GetProduct(ShopProducts.MAGAZINE_SVD, user.AddMagazinesSVD));
            // Without PvP the list ends here with four or five products: the four magazines plus a
            // school when the rank calls for one.
            if (!AppController.Instance.ShowPvP) return list;
            list.Add(GetProduct(ShopProducts.GRANADE, user.AddGranades));
            list.Add(GetProduct(ShopProducts.MINE, user.AddMines));
            list.Add(GetProduct(ShopProducts.LAND_MINE, user.AddLandMine));
            list.Add(GetProduct(ShopProducts.MAGAZINE_REM870, user.AddMagazinesRem870));
            list.Add(GetProduct(ShopProducts.MAGAZINE_NSVT, user.AddMagazinesNSVT));
            list.Add(GetProduct(ShopProducts.MAGAZINE_BARRET, user.AddMagazinesBarret));
            list.Add(GetProduct(ShopProducts.MAGAZINE_VAL, user.AddMagazinesVAL));
            // On/off items are passed as 0 or 1 against a cap of 1, so an owned item shows as
            // unavailable: Muffler true gives 1 >= 1.
            list.Add(GetProduct(ShopProducts.MUFLLER, user.Muffler ? 1 : 0));
            list.Add(GetProduct(ShopProducts.OPTICAL_SIGHT, user.OpticalSight ? 1 : 0));
            // Armor is a real count, checked against a cap of 200.
            list.Add(GetProduct(ShopProducts.ARMOR_WEAR, user.ArmorWear));
            list.Add(GetProduct(ShopProducts.COMUFLAGE_WEAR, user.CamouflageWear ? 1 : 0));
            list.Add(GetProduct(ShopProducts.RADIO_SET, user.RadioSet ? 1 : 0));
            list.Add(GetProduct(ShopProducts.PROF_RADIO_SET, user.ProfRadioSet ? 1 : 0));
            list.Add(GetProduct(ShopProducts.RADIO_EXPLORATION, user.RadioExploration ? 1 : 0));
            list.Add(GetProduct(ShopProducts.ENGENEERING_EUQIP, user.EngeneeringEuqip ? 1 : 0));
            list.Add(GetProduct(ShopProducts.FIRST_AID_KIT, user.FirstAidKit));
            list.Add(GetProduct(ShopProducts.MAP, user.Map ? 1 : 0));
            list.Add(GetProduct(ShopProducts.AERO_RECON, user.AeroReconnaissance));
            // Passing false makes artillery always unavailable, whatever the rank or count,
            // because GetProduct can only clear availability and never set it.
            list.Add(GetProduct(ShopProducts.ARTILLERY, user.Artillery, false));
            return list;
        }

        /// <summary>
        /// Calls the full overload with availability starting as true.
        /// </summary>
        public static Product GetProduct(int Id, int quant)
        {
            return GetProduct(Id, quant, true);
        }

        /// <summary>
        /// Availability starts from the caller's flag and can only be cleared, either by owning at
        /// least maxQuant or by being below minRank. An id not handled by the switch keeps empty
        /// strings, price 0, cap 1 and minimum rank 0.
        /// </summary>
        public static Product GetProduct(int Id, int quant, bool avaible)
        {
            string name = "";
            string description = "";
            string image = "";
            int price = 0;
            // Default cap of 1; each case below sets its own value.
            int maxQuant = 1;
            bool isAvaible = avaible;
            int minRank = 0;

            switch (Id)
            {
            case ShopProducts.SERGEANTS_SCHOOL:
                name = ProductsNames.SERGEANTS_SCHOOL;
                description = ProductsNames.SERGEANTS_SCHOOL_D;
                // Uses the rank image for rank 3, the first rank at which GetList stops offering
                // this school; the officer school uses rank 9 in the same way.
                image = RankImages.GetImageName(3);
                // Each case calls PriceList.get(), so prices come from whatever list it returns at
                // the moment the product is built.
                price = PriceList.get().SERGEANTS_SCHOOL;
                maxQuant = 1;
                    minRank = 0;
                    break;
            case ShopProducts.OFFICER_SCHOOL:
                    name = ProductsNames.OFFICER_SCHOOL;
                    description = ProductsNames.OFFICER_SCHOOL_D;
                    image = RankImages.GetImageName(9);
                    price = PriceList.get().OFFICER_SCHOOL;
                    maxQuant = 1;
                    // GetList offers this school from rank 3, but minRank 4 keeps it unavailable
                    // for rank 3 users.
                    minRank = 4;
                    break;
            case ShopProducts.MAGAZINE_AK:
                    name = ProductsNames.MAGAZINE_AK;
                    description = ProductsNames.MAGAZINE_AK_D;
                    image = ShopImgs.MAGAZINE_AK;
                    price = PriceList.get().MAGAZINE_AK;
                    // Up to 6 AK magazines: owning 5 still allows buying, owning 6 blocks it.
                    maxQuant = 6;
                    minRank = 0;
                    break;
            case ShopProducts.MAGAZINE_SVD:
                    name = ProductsNames.MAGAZINE_SVD;
                    description = ProductsNames.MAGAZINE_SVD_D;
                    image = ShopImgs.MAGAZINE_SVD;
                    price = PriceList.get().MAGAZINE_SVD;
                    maxQuant = 6;
                    minRank = 0;
                    break;
            case ShopProducts.MAGAZINE_PK:
                    name = ProductsNames.MAGAZINE_PK;
                    description = ProductsNames.MAGAZINE_PK_D;
                    image = ShopImgs.MAGAZINE_PK;
                    price = PriceList.get().MAGAZINE_PK;
                    // The PK cap of 3 means 2 owned is available and 3 is not.
                    maxQuant = 3;
                    minRank = 0;
                    break;
            case ShopProducts.MAGAZINE_PM:
                    name = ProductsNames.MAGAZINE_PM;
                    description = ProductsNames.MAGAZINE_PM_D;
                    image = ShopImgs.MAGAZINE_PM;
                    price = PriceList.get().MAGAZINE_PM;
                    // PM magazines have the highest magazine cap, 8.
                    maxQuant = 8;
                    minRank = 0;
                    break;
            case ShopProducts.MAGAZINE_BARRET:
                    name = ProductsNames.MAGAZINE_BARRET;
                    description = ProductsNames.MAGAZINE_BARRET_D;
                    image = ShopImgs.BARRET;
                    price = PriceList.get().MAGAZINE_BARRET;
                    maxQuant = 1;
                    // Barrett ammo is capped at 1 and needs rank 3, so a rank 2 user with none
                    // owned still sees it as unavailable.
                    minRank = 3;
                    break;
                case ShopProducts.MAGAZINE_NSVT:
                    name = ProductsNames.MAGAZINE_NSVT;
                    description = ProductsNames.MAGAZINE_NSVT_D;
                    image = ShopImgs.NSVT;
                    price = PriceList.get().MAGAZINE_NSVT;
                    maxQuant = 1;
                    // NSVT needs rank 2, with a cap of 1.
                    minRank = 2;
                    break;
                case ShopProducts.MAGAZINE_VAL:
                    name = ProductsNames.VAL;
                    description = ProductsNames.VAL_D;
                    image = ShopImgs.VAL;
                    price = PriceList.get().MAGAZINE_VAL;
                    maxQuant = 1;
                    minRank = 4;
                    break;
                case ShopProducts.MAGAZINE_REM870:
                    name = ProductsNames.REMINGTON870;
                    description = ProductsNames.REMINGTON870_D;
                    image = ShopImgs.REM870;
                    price = PriceList.get().MAGAZINE_REM870;
                    maxQuant = 1;
                    // Remington needs rank 1, so only rank 0 users are blocked by rank.
                    minRank = 1;
                    break;
                case ShopProducts.GRANADE:
                    name = ProductsNames.GRANADE;
                    description = ProductsNames.GRANADE_D;
                    image = ShopImgs.GRANADE;
                    price = PriceList.get().GRANADE;
                    // Up to 6 grenades, with no rank limit.
                    maxQuant = 6;
                    minRank = 0;
                    break;
                case ShopProducts.MINE:
                    name = ProductsNames.MINE;
                    description = ProductsNames.MINE_D;
                    image = ShopImgs.MINE;
                    price = PriceList.get().MINE;
                    // Mines are capped at 4 and need rank 1.
                    maxQuant = 4;
                    minRank = 1;
                    break;
                case ShopProducts.LAND_MINE:
                    name = ProductsNames.LAND_MINE;
                    description = ProductsNames.LAND_MINE_D;
                    image = ShopImgs.LAND_MINE;
                    price = PriceList.get().LAND_MINE;
                    maxQuant = 3;
                    // Land mines are capped at 3 and need rank 3; both checks apply, so rank 2
                    // with 0 owned and rank 5 with 3 owned are each unavailable.
                    minRank = 3;
                    break;
                case ShopProducts.ARMOR_WEAR:
                    name = ProductsNames.ARMOR_WEAR;
                    description = ProductsNames.ARMOR_WEAR_D;
                    image = ShopImgs.ARMOR_WEAR;
                    price = PriceList.get().ARMOR_WEAR;
                    // Armor has by far the largest cap; 199 owned is still available and 200 is
                    // not.
                    maxQuant = 200;
                    minRank = 1;
                    break;
                case ShopProducts.COMUFLAGE_WEAR:
                    name = ProductsNames.COMUFLAGE_WEAR;
                    description = ProductsNames.COMUFLAGE_WEAR_D;
                    image = ShopImgs.COMUFLAGE_WEAR;                    
                    price = PriceList.get().COMUFLAGE_WEAR;
                    maxQuant = 1;
                    // Camouflage needs rank 5.
                    minRank = 5;
                    break;
                case ShopProducts.RADIO_SET:
                    name = ProductsNames.RADIO_SET;
                    description = ProductsNames.RADIO_SET_D;
                    image = ShopImgs.RADIO_SET;
                    price = PriceList.get().RADIO_SET;
                    maxQuant = 1;
                    // The basic radio set has no rank limit, and the professional one below needs
                    // rank 3.
                    minRank = 0;
                    break;
                case ShopProducts.PROF_RADIO_SET:
                    name = ProductsNames.PROF_RADIO_SET;
                    description = ProductsNames.PROF_RADIO_SET_D;
                    image = ShopImgs.PROF_RADIO_SET;
                    price = PriceList.get().PROF_RADIO_SET;
                    maxQuant = 1;
                    minRank = 3;
                    break;
                case ShopProducts.RADIO_EXPLORATION:
                    name = ProductsNames.RADIO_EXPLORATION;
                    description = ProductsNames.RADIO_EXPLORATION_D;
                    image = ShopImgs.RADIO_EXPLORATION;
                    price = PriceList.get().RADIO_EXPLORATION;
                    maxQuant = 1;
                    // Radio exploration needs rank 5, like camouflage and aerial recon.
                    minRank = 5;
                    break;
                case ShopProducts.MUFLLER:
                    name = ProductsNames.MUFLLER;
                    description = ProductsNames.MUFLLER_D;
                    image = ShopImgs.MUFLLER;
                    price = PriceList.get().MUFLLER;
                    maxQuant = 1;
                    minRank = 0;
                    break;
                case ShopProducts.OPTICAL_SIGHT:
                    name = ProductsNames.OPTICAL_SIGHT;
                    description = ProductsNames.OPTICAL_SIGHT_D;
                    image = ShopImgs.OPTICAL_SIGHT;
                    price = PriceList.get().OPTICAL_SIGHT;
                    maxQuant = 1;
                    minRank = 1;
                    break;
                case ShopProducts.ENGENEERING_EUQIP:
                    name = ProductsNames.ENGENEERING_EUQIP;
                    description = ProductsNames.ENGENEERING_EUQIP_D;
                    image = ShopImgs.ENGENEERING_EUQIP;
                    price = PriceList.get().ENGENEERING_EUQIP;
                    maxQuant = 1;
                    minRank = 3;
                    break;
                case ShopProducts.FIRST_AID_KIT:
                    name = ProductsNames.FIRST_AID_KIT;
                    description = ProductsNames.FIRST_AID_KIT_D;
                    image = ShopImgs.FIRST_AID_KIT;
                    price = PriceList.get().FIRST_AID_KIT;
                    // Although the user's first aid count is passed as a number, the cap of 1
                    // makes any count of 1 or more unavailable.
                    maxQuant = 1;
                    minRank = 2;
                    break;
                case ShopProducts.AERO_RECON:
                    name = ProductsNames.AERO_RECON;
                    description = ProductsNames.AERO_RECON_D;
                    image = ShopImgs.AERO_RECON;
                    price = PriceList.get().AERO_RECON;
                    maxQuant = 1;
                    minRank = 5;
                    break;
                case ShopProducts.ARTILLERY:
                    name = ProductsNames.ARTILLERY;
                    description = ProductsNames.ARTILLERY_D;
                    image = ShopImgs.ARTILLERY;
                    price = PriceList.get().ARTILLERY;
                    maxQuant = 1;
                    // Rank 10 is required here, although GetList already passes availability false
                    // for artillery.
                    minRank = 10;
                    break;
                case ShopProducts.MAP:
                    name = ProductsNames.MAP;
                    description = ProductsNames.MAP_D;
                    image = ShopImgs.MAP;
                    price = PriceList.get().MAP;
                    maxQuant = 1;
                    // The map needs rank 2 and, as an on/off item, becomes unavailable once owned.
                    minRank = 2;
                    break;
            }

            Product product = new Product ();

            // Example: with 3 PK magazines owned and a cap of 3, 3 >= 3 clears availability; with
            // 2 owned it stays as passed in.
            if (quant >= maxQuant)
                isAvaible = false;
            // Reads the static user, so GetList must have run before GetProduct is called on its
            // own.
            if (userP.Rank < minRank)
                isAvaible = false;
            product.Id = Id;
            product.Name = name;
            product.Description = description;
            product.ImageName = image;
            product.Price = price;
            // The quantity is stored as given, not clamped, so a count above the cap is shown as
            // is.
            product.Quantity = quant;
            // The cap is stored as a short; the caps set here, at most 200, fit.
            product.MaxQuant = (short)maxQuant;
            product.IsAvaible = isAvaible;
            product.MinRang = minRank;

            return product;
        }

    }

    /// <summary>
    /// Product ids compared by value in GetProduct and getPrice; the switch statements need the ids
    /// they list to stay distinct.
    /// </summary>
    public class ShopProducts
    {
        public const int MAGAZINE_AK = 1;
        public const int AK = 2;
        public const int MAGAZINE_SVD = 5;
        public const int MAGAZINE_PK = 8;
        public const int MAGAZINE_PM = 10;
        public const int MAGAZINE_BARRET = 12;
        public const int MAGAZINE_NSVT = 15;
        public const int MAGAZINE_VAL = 16;
        public const int MAGAZINE_REM870 = 17;

        public const int GRANADE = 18;
        public const int MINE = 20;
        public const int LAND_MINE = 25;

        public const int ARMOR_WEAR = 30;
        public const int COMUFLAGE_WEAR = 35;
        public const int RADIO_SET = 40;
        public const int PROF_RADIO_SET = 45;
        public const int RADIO_EXPLORATION = 50;
        public const int ENGENEERING_EUQIP = 55;
        public const int MUFLLER = 60;
        public const int OPTICAL_SIGHT = 65;
        public const int FIRST_AID_KIT = 70;
        public const int AERO_RECON = 75;
        public const int ARTILLERY = 80;
        public const int MAP = 85;
        public const int SERGEANTS_SCHOOL = 87;
        public const int OFFICER_SCHOOL = 88;
        public const int VIP = 100;
        public const int COINS_1000 = 102;
        public const int COINS_2000 = 90;
        public const int COINS_50 = 1090;
        public const int COINS_100 = 1100;



        /// <summary>
        /// Returns the current PriceList price for the same ids GetProduct prices. The school, VIP
        /// and coin ids are not listed and return 0, as does any other unknown id, for example AK.
        /// </summary>
        public static int getPrice(int ProductId)
        {
            switch (ProductId)
            {
                case ShopProducts.MAGAZINE_AK:
                    return PriceList.get().MAGAZINE_AK;
                case ShopProducts.MAGAZINE_SVD:
                    return PriceList.get().MAGAZINE_SVD;
                case ShopProducts.MAGAZINE_PK:
                    return PriceList.get().MAGAZINE_PK;
                case ShopProducts.MAGAZINE_PM:
                    return PriceList.get().MAGAZINE_PM;
                case ShopProducts.MAGAZINE_BARRET:
                    return PriceList.get().MAGAZINE_BARRET;
                case ShopProducts.MAGAZINE_NSVT:
                    return PriceList.get().MAGAZINE_NSVT;
                case ShopProducts.MAGAZINE_VAL:
                    return PriceList.get().MAGAZINE_VAL;
                case ShopProducts.MAGAZINE_REM870:
                    return PriceList.get().MAGAZINE_REM870;
                case ShopProducts.GRANADE:
                    return PriceList.get().GRANADE;
                case ShopProducts.MINE:
                    return PriceList.get().MINE;
                case ShopProducts.LAND_MINE:
                    return PriceList.get().LAND_MINE;
                case ShopProducts.ARMOR_WEAR:
                    return PriceList.get().ARMOR_WEAR;
                case ShopProducts.COMUFLAGE_WEAR:
                    return PriceList.get().COMUFLAGE_WEAR;
                case ShopProducts.RADIO_SET:
                    return PriceList.get().RADIO_SET;
                case ShopProducts.PROF_RADIO_SET:
                    return PriceList.get().PROF_RADIO_SET;
                case ShopProducts.RADIO_EXPLORATION:
                    return PriceList.get().RADIO_EXPLORATION;
                case ShopProducts.MUFLLER:
                    return PriceList.get().MUFLLER;
                case ShopProducts.OPTICAL_SIGHT:
                    return PriceList.get().OPTICAL_SIGHT;
                case ShopProducts.ENGENEERING_EUQIP:
                    return PriceList.get().ENGENEERING_EUQIP;
                case ShopProducts.FIRST_AID_KIT:
                    return PriceList.get().FIRST_AID_KIT;
                case ShopProducts.AERO_RECON:
                    return PriceList.get().AERO_RECON;
                case ShopProducts.ARTILLERY:
                    return PriceList.get().ARTILLERY;
                case ShopProducts.MAP:
                    return PriceList.get().MAP;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// Image resource names referenced by string; the shop entries are the ones GetProduct assigns
    /// to products.
    /// </summary>
    public class ShopImgs
    {
        public const string MAGAZINE_AK = "ak_ammo";
        public const string AK = "ak_shop";
        public const string AKSU = "aksu_shop";

        public const string MAGAZINE_SVD = "svd_ammo";
        public const string SVD = "svd";

        public const string MAGAZINE_PK = "pk_ammo";
        public const string PK = "pk_shop";

        public const string MAGAZINE_PM = "pm_ammo";
        public const string PM = "pm_shop";

        public const string BARRET = "barret_shop";
        public const string NSVT = "utes";
        public const string VAL = "val";
        public const string REM870 = "remington";

        public const string GRANADE = "granade";
        public const string MINE = "mine";
        public const string LAND_MINE = "land_mine";

        public const string ARMOR_WEAR = "armor_shop";
        public const string COMUFLAGE_WEAR = "comuflage";
        public const string RADIO_SET = "radio_set";
        public const string PROF_RADIO_SET = "prof_radio_set";
        public const string RADIO_EXPLORATION = "rdio_explorat";
        public const string ENGENEERING_EUQIP = "saper_eqip";
        public const string MUFLLER = "mufler";
        public const string OPTICAL_SIGHT = "aim_shop";
        public const string FIRST_AID_KIT = "medicine_shop";
        public const string AERO_RECON = "drone";
        public const string ARTILLERY = "artillery";
        public const string MAP = "map_shop";


        public const string RESTART = "restart";
        public const string COINS_50 = "coins_50";
        public const string COINS_100 = "coins_100";

        public const string COMPASS = "compass";

		public const string GRANADE_S = "granate";
		public const string MINE_S = "mine_s";
		public const string LANDMINE_S = "n_mine_bomb";
		public const string ARTILLERY_SHELL_S = "artillery_shell";
		public const string FIRST_AID_KIT_S = "first_aid";

    }
}
