/*
 * Supplies the English display names and descriptions for shop items as static strings. Each name
 * field is paired with a field of the same name plus the _D suffix, which holds its description
 * text. Most field names match the price fields in PriceList, so the same identifier finds an
 * item's text and its price. The two weapon entries differ: prices use MAGAZINE_VAL and
 * MAGAZINE_REM870, while this class uses VAL and REMINGTON870. The fields are static but not
 * readonly, so any code can overwrite the text at runtime.
 */
using System;
using System.Linq;

namespace RenvaLia.Shop

{
    public  class ProductsNames
    {

        public static String MAGAZINE_AK = "Assault rifle ammo";
        public static String MAGAZINE_SVD = "Snipe rifle ammo";
        public static String MAGAZINE_PK = "Machine-gun belt";
        public static String MAGAZINE_PM = "Pistol ammo";

        /// <summary>
        /// Despite the MAGAZINE prefix, these two entries and their descriptions below are whole
        /// weapons assigned to a role, not ammunition.
        /// </summary>
        public static String MAGAZINE_BARRET = "Barrett M82";
        public static String MAGAZINE_NSVT = "NSV-12.7";
        public static String REMINGTON870 = "Remington 870";
        public static String VAL = "VAL";

        public static String GRANADE = "Grenade";
        public static String MINE = "Mine";
        public static String LAND_MINE = "Radio control mine";
        public static String ARMOR_WEAR = "Armor wear";

        public static String COMUFLAGE_WEAR = "Comuflage wear";

        public static String RADIO_SET = "Radio set";
        public static String PROF_RADIO_SET = "Digital Radio set";
        public static String RADIO_EXPLORATION = "Radio exploration";
        public static String ENGENEERING_EUQIP = "Mine detector";

        public static String MUFLLER = "Rifle silencer";

        public static String OPTICAL_SIGHT = "Optical sight";
        public static String FIRST_AID_KIT = "First Aid Kit";
        public static String AERO_RECON = "Drone reconnaissance";
        public static String ARTILLERY = "Artillery support";
        public static String MAP = "Local map";  //Дать возможность видеть карту и сокомандников
        public static String SERGEANTS_SCHOOL = "Sergeants School";
        public static String OFFICER_SCHOOL = "Officer Candidate School";

        /// <summary>
        /// Description fields follow. Each _D field belongs to the name field with the same stem,
        /// and VAL_D and REMINGTON870_D follow the renamed weapon identifiers above.
        /// </summary>
        public static String MAGAZINE_AK_D = "Additional ammo for the assault rifle or shotgun.";
        public static String MAGAZINE_SVD_D = "Additional ammo (10pcs) magazine for sniper rifle.";
        public static String MAGAZINE_PK_D = "Additional machine-gun belt, 100 ammo.";
        public static String MAGAZINE_PM_D = "Additional ammo for pistol.";

        public static String MAGAZINE_BARRET_D = "Rifle Barrett M99 for a sniper.";
        public static String MAGAZINE_NSVT_D = "Machine gun NSV-12.7 for the machine gunner.";
        public static String VAL_D = "Rifle Val 6P30 for a saboteur";
        public static String REMINGTON870_D = "Shotgun Remington 870 for for a stormtrooper.";

        public static String GRANADE_D = "Additional hand grenade.";
        public static String MINE_D = "Additional anti-personnel mine.";
        public static String LAND_MINE_D = "Additional radio controlled mine.";
        public static String ARMOR_WEAR_D = "Reduces damage from bullets and fragments by 50%.";

        public static String COMUFLAGE_WEAR_D = " Allows you to be imperceptible to the enemy's reconnaissance drones.";

        public static String RADIO_SET_D = "Analogue radio set. Allows you to communicate with your team.";
        public static String PROF_RADIO_SET_D = " Allows you to communicate with your team. Protected from listening.";
        /// <summary>
        /// Several descriptions name another item as a prerequisite: RADIO_EXPLORATION needs a
        /// radio receiver, and AERO_RECON and ARTILLERY need a map. These strings only state the
        /// requirement; nothing here enforces it.
        /// </summary>
        public static String RADIO_EXPLORATION_D = "Allows you to listen to opponents’ analogue radio. Radio receiver is required for operation.";
        public static String ENGENEERING_EUQIP_D = "Mine detector, Allows you to detect mines.";

        public static String MUFLLER_D = "Makes the sound of the shot quieter.";

        public static String OPTICAL_SIGHT_D = "Approaches the sight on automatic rifle and machine gun.";
        public static String FIRST_AID_KIT_D = "Allows you to restore the life of your wounded comrades.";
        public static String AERO_RECON_D = "You will see opponents on the map. A map is required for operation.";
        public static String ARTILLERY_D = "Specifying the enemy coordinates, you can direct the artillery barrage. A map is required for operation.";
        public static String MAP_D = "A map where you can see the location and your comrades.";

        /// <summary>
        /// The two school entries are the rank purchases priced at 1000 and 3000 in PriceList, well
        /// above the default of 10 for equipment.
        /// </summary>
        public static String SERGEANTS_SCHOOL_D = "Raises rank to sergeant. Gives you the opportunity to use the best weapons and equipment. Raises rewards for winning.";
        public static String OFFICER_SCHOOL_D = "Raises rank to lieutenant. Gives you the opportunity to use the best weapons and equipment. Raises rewards for winning.";

    }
}
