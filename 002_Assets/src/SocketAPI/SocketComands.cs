/*
 * Holds numeric message codes as short constants, the same type as the command value SocketClient
 * writes into the first two bytes of each frame. The class has no access modifier, so it is
 * internal to its assembly.
 */
namespace RenvaLia.SocketAPI
{
    class SocketComands
    {

        /// <summary>
        /// Every value in this class is distinct, and the values rise in declaration order; a new
        /// code needs an unused number so that no two names share one.
        /// </summary>
        public const short ERROR_ = 2;
        public const short AUTHORIZATION_ = 5;
        public const short AUTHORIZATION_ERROR = 7;
        public const short AUTHORIZATION_OK_ = 10;
        public const short REGISTRATION_ = 15;
        public const short REGISTRATION_ERROR = 17;
        public const short REGISTRATION_OK_ = 19;

        /// <summary>
        /// TEXT_MSG_ (20) and TEXT_MESSAGE (150) are separate codes, so a check against one does
        /// not match the other.
        /// </summary>
        public const short TEXT_MSG_ = 20;
        public const short USER_ALL_DATA__ = 25;
        public const short USER_NAME__ = 27;
        public const short SOUND_MSG_ = 30;

        public const short PLAYER_ = 35;

        public const short CREATE_GAME_ = 37;
        public const short CREATE_GAME_OK_ = 40;
        public const short CREATE_GAME_ERROR_ = 43;

        public const short CHECK_GAME_ = 45;
        public const short GET_GAME_ = 47;
        public const short GET_GAME_OK = 50;

        public const short NOT_GAME_ = 53;
        public const short RESTART_GAME_ = 55;
        public const short STOP_GAME_ = 57;

        public const short RESTART_GAME_OK = 60;
        public const short UPDATE_GAME_OK = 63;

        public const short GET_GAMES_LIST = 65;
        public const short GET_GAMES_LIST_OK = 66;

        public const short CONNECT_TO_GAME = 67;
        public const short CONNECT_TO_GAME_OK = 70;
        public const short EXIT_FROM_GAME = 72;

        public const short UPDATE_PLAYER = 75;
        public const short HIT_IN_PLAYER_ = 77;
        public const short UPDATE_PLAYER_POSITION = 78;

        public const short SET_BOMB_ = 80;
        public const short EXPLOSION_OK_ = 83;
        public const short FX_OK_ = 85;

        /// <summary>
        /// Most reply names ending in OK sit a few numbers above their request name, as PING_TEST_
        /// 87 and PING_TEST_OK_ 90 do.
        /// </summary>
        public const short PING_TEST_ = 87;
        public const short PING_TEST_OK_ = 90;

        public const short GET_USER_ = 95;
        public const short GET_USER_OK_ = 97;

        public const short GET_GAME_UPDATE_ = 100;

        public const short PURCHASE_ = 105;
        public const short PURCHASE_OK = 107;

        public const short GET_PRICES_ = 110;
        public const short GET_PRICES_OK = 115;

        public const short ADD_GIFT = 120;
        public const short DELL_GIFT = 125;

        public const short GET_AVATAR = 127;
        public const short GET_AVATAR_OK = 130;

        public const short TEXT_MESSAGE = 150;

        public const short GET_USERS_LIST = 155;
        public const short RECIEVE_USERS_LIST = 157;

        public const short UPDATE_USER = 160;
        public const short DELETE_PLAYER = 165;
    }
}
