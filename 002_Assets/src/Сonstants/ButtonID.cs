/*
 * Gives the integer ids for menu and in-game buttons, mostly in steps of five; since they are
 * plain ints, a new id needs an unused value or two buttons become indistinguishable.
 */
namespace RenvaLia.Сonstants
{
    public static class ButtonID
    {
        public const int TO_TRANING = 5;
        public const int TO_CREATE_GAME = 10;
        public const int TO_CONNECT_TO_GAME = 15;
        public const int TO_SETTINGS = 20;
        public const int TO_SHOP = 25;
        /// <summary>
        /// 27 sits between TO_SHOP at 25 and TO_BACK at 30, off the step of five.
        /// </summary>
        public const int MUSIC_ON = 27;
        public const int TO_BACK = 30;
        public const int START_GAME = 35;
        public const int STOP_GAME = 40;
        public const int TO_PLAY = 45;
        public const int CHANGE_TEAM = 50;
        public const int ADD_TARGET = 55;
        /// <summary>
        /// Press and release pairs take neighbouring values off the step: 57 and 58 here, 80 and 82
        /// for the radio set, 95 and 97 for equipment use.
        /// </summary>
        public const int SHOT_DOWN = 57;
        public const int SHOT_UP = 58;
        public const int RELOAD = 60;
        public const int NEXT_WEAPON = 65;
        public const int PREV_WEAPON = 70;
        public const int ZOOM = 75;
        public const int RADIO_SET_DOWD = 80;
        public const int RADIO_SET_UP = 82;
        public const int NEXT_EQUIP = 85;
        public const int PREV_EQUIP = 90;
        public const int USE_EQUIP_DOWN = 95;
        public const int USE_EQUIP_UP = 97;
        /// <summary>
        /// Opening and closing the map are separate ids, 100 and 105, not one toggle.
        /// </summary>
        public const int MAP_OPEN = 100;
        public const int MAP_CLOSE = 105;
        public const int ENEMY_INDICATOR = 110;
        public const int CHANGE_ROLE = 115;
        public const int GAME_ALARM = 120;
        public const int RESET_SETT = 125;
        public const int CHANGE_SCENE = 130;
    }
}
