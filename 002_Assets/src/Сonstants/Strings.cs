/*
 * Central table of the game's English display text, kept as public static fields that are not
 * readonly, so any code may overwrite them at runtime. The helper methods read these fields at
 * call time and return whatever values are current. Copies taken earlier, such as the ones
 * MatchScena makes, keep the old text. Helpers map role, rank and team numbers to names, build
 * end-of-match messages and draw a text progress bar. Update_Ver_link is chosen only once, when
 * the type initializes.
 */
namespace RenvaLia.Сonstants
{
    public class Strings
    {
        #region рабочие статусы  Выводятся на дисплей системные сообщения

        // Подключение
        public static string Connecting = "Connecting...";

        // Авторизация на сервере игры
        public static string Authorization = "Authorization...";

        // Ошибка авторизации
        public static string Authorization_error = "Authorization error";


        // Нет соединения с Сервером
        public static string Connecting_error = "Connecting error";

        // Игра создана
        public static string Game_created = "Game created";


        // Игра завершена
        public static string Game_stoped = "Game stoped";


        // Авторизация на сервере прошла успешно, игра создана
        public static string Authorization_Ok = "You are connected!";


        // Игрок вошел в игру
        public static string You_in_game = "You in game!";


        // Pin-код
        public static string Pin_code = "Pin:";

        // Pin-код
        public static string Enter_pin_code = "Enter pin-code";

        // wrong pin-code
        public static string Wrong_pin_code = "Wrong pin-code!";

        // Название команды ЦТО
        public static string CTO_team = "Anti Тerror";

        // Название команды Террористы
        public static string Terrorist_team = "Terrorists";

        // Название команды ЦТО short
        public static string CTO_ = "Anti Terror";

        // Название команды Террористы short
        public static string Terror_ = "Terrorists";
        #endregion

        #region Roles
        /// <summary>
        /// Display names for the four Roles numbers; GetRoleName below returns one of these fields.
        /// </summary>
        public static string Stormtrooper = "Stormtrooper";
        public static string Machine_gunner = "Gunner";
        public static string Sniper = "Sniper";
        public static string Saboteur = "Saboteur";

        /// <summary>
        /// Maps a rank number to its display name. The case labels are Ranks constants, which a
        /// switch requires to be compile-time values of a type that fits short. Any number not
        /// listed, negatives included, falls through to Recruit, so an unknown rank still shows a
        /// name instead of raising an error. The strings returned are the rank fields declared at
        /// the end of this class, read at call time.
        /// </summary>
        public static string GetRankName(short id)
        {
            switch (id)
            {
                case Ranks.Recruit: return Recruit;
                case Ranks.Private: return Private;
                case Ranks.Corporal: return Corporal;
                case Ranks.Sergeant: return Sergeant;
                case Ranks.StaffSergeant: return StaffSergeant;
                case Ranks.FirstClassSergeant: return FirstClassSergeant;
                case Ranks.MasterSergeant: return MasterSergeant;
                case Ranks.FirstSergeant: return FirstSergeant;
                case Ranks.SergeantMajor: return SergeantMajor;
                case Ranks.SecondLieutenant: return SecondLieutenant;
                case Ranks.FirstLieutenant: return FirstLieutenant;
                case Ranks.Captain: return Captain;
                case Ranks.Major: return Major;
                case Ranks.LieutenantColonel: return LieutenantColonel;
                case Ranks.Colonel: return Colonel;
                case Ranks.General: return General;
                case Ranks.GeneraloftheArmy: return GeneraloftheArmy;
                default: return Recruit;
            }
        }

        #endregion

        public static string You_left_the_game = "you left the game";

        public static string Training_game = "Training game";

        public static string Adding_a_new_target = "Adding a new target";


        public static string Target_barcode = "Target barcode:";


        public static string No_connection_to_server = "No connection to server";

        #region Weapon

        /// <summary>
        /// Пистолет
        /// </summary>
        public static string Pistol = "Pistol";

        /// <summary>
        /// Штурмовая винтовка
        /// </summary>
        public static string Assault_rifle = "Assault_rifle";

        /// <summary>
        /// Пулемет
        /// </summary>
        public static string Machine_gun = "Machine gun";

        /// <summary>
        /// Винтовка снайперская
        /// </summary>
        public static string Snipe_rifle = "Snipe rifle";

        /// <summary>
        /// Model names shown in weapon lists; they are plain labels that carry no weapon stats.
        /// </summary>
        public static string PM = "PM";

        public static string AK74 = "AK-74";

        public static string AKS74U = "AKS-74U";

        public static string PK = "PK";

        public static string SVD  ="SVD";

        public static string NSV = "NSV 12.7";

        public static string BARRETT = "Barret 82";

        public static string Remington870 = "Remington 870";

        public static string Val = "Val";

        /// <summary>
        /// You_killed and Killed are both prefixes. GetGameOverMsg adds ": " after the first, while
        /// the second already ends with a colon and a space.
        /// </summary>
        public static string You_killed = "You eliminated";

        public static string You_are_lose = "You are lose";

        /// <summary>
        /// Starts in lowercase with no subject, so it reads as the end of a sentence that follows a
        /// name.
        /// </summary>
        public static string Left_the_game = "left the game";

        /// <summary>
        /// Builds the team-match result. True picks Cto_team_win and false picks Terror_team_win,
        /// and the kill count goes on a second line after a '\n' char. For example, team false with
        /// killing 4 gives "Terrorists win! \nYou eliminated: 4. ", which keeps a space before the
        /// newline and one after the final period.
        /// </summary>
        public static string GetGameOverMsg(bool team, long time, int killing)
        {
            if(team)
                return Cto_team_win + " " + '\n' +
                       You_killed + ": " + killing + ". ";
            return Terror_team_win + " " + '\n' +
                    You_killed + ": " + killing + ". ";
        }

        /// <summary>
        /// Uses the same layout as GetGameOverMsg, but the winner's name takes the place of the
        /// team line. For example, "Bravo" with killing 0 gives "Winner: Bravo \nYou eliminated: 0.
        /// ". A null name adds nothing, which leaves an empty gap after "Winner: ".
        /// </summary>
        public static string GetGameOverMsgSurv(string winerName, long time, int killing)
        {
            return Winner + ": " + winerName + " "+ '\n' +
                   You_killed + ": " + killing + ". ";
        }

        /// <summary>
        /// Read by GetGameOverMsg each time it runs, so assigning new text here changes the next
        /// message.
        /// </summary>
        public static string Terror_team_win = "Terrorists win!";

        public static string Cto_team_win = "Antiterror win!";

        #endregion

        public static string Game_restarted = "Game restarted";

        public static string Game_over = "Game over";

        public static string in_game = "in game";

        public static string mes_you_want_logout_from_game = "Do you want logout from current match?";

        public static string no_players_in_the_ATO_team = "There are no players in the ATO team!";

        public static string no_players_in_the_Terror_team = "There are no players in the Terror team!";

        public static string Granade_F1 = "Granade F1";

        public static string Mine_PMN3    = "Mine PMN3";

        public static string Mine_MON50   = "Mine MON50";

        public static string Land_mine    = "Landmine";

        public static string Your_device_must_be_signed = "Your device must be signed in Google! ";

        public static string You_need_permissions   = "You need to get all permissions!";

        public static string Enter_your_barcode     = "Enter your barcode in the settings";

        public static string The_mine_will_be_activated = "The mine will be activated after 10 seconds.Step away!";

        public static string Can_not_determine_your_position = "Can not determine your position";

        /// <summary>
        /// Time and Killed end with a space so a value can follow directly: Killed + 3 gives
        /// "Enemies eliminated: 3".
        /// </summary>
        public static string Time = "Time: ";

        public static string Killed = "Enemies eliminated: ";


        /// <summary>
        /// Ends with a space so a code or message can be appended right after it.
        /// </summary>
        public static string Error = "Error ";

        public static string To_connect_the_bluetooth_gun = "To connect the bluetooth gun - press the trigger and the START button.";

        public static string Caution = "Caution! Children should play under the parental supervision. Please be aware of your surroundings in the real world. There is a possibility of physical danger, be careful.";

        /// <summary>
        /// YouAddedCoins ends with a space and Coins has none, so joining them needs a space
        /// between the number and Coins, as in "You added 50 coins".
        /// </summary>
        public static string YouAddedCoins = "You added ";

        public static string Coins = "coins";

        public static string Quantity = "Quantity";

        public static string FirstAidKit = "First Aid Kit";

        public static string Nobody = "Nobody";

        public static string AR_gun_saved = "AR gun saved!";
        public static string Please_add_targets = "Please add targets.";
        public static string Not_have_enough_coins = "You do not have enough coins to buy. Would you like to buy 1000 coins?";

        #region Scenarios
        /// <summary>
        /// Scenario names, each paired with a description that has the same name plus a _D suffix.
        /// MatchScena copies both by scenario number.
        /// </summary>
        public static string TeamVSteam = "Team vs team";
        public static string Survival = "Survival";
        public static string BattleRoyale = "Battle Royale";
        public static string Deathmatch = "DeathMatch";

        public static string TeamVSteam_D = "Antiterror team against terrorists team. A team with live players wins. Terrorists must detonate point X with a radio-controlled bomb.";
        public static string Survival_D = "Everybody against everybody. The last surviving player wins.";
        public static string BattleRoyale_D = "Everybody appear without weapons. Weapons are scattered within a radius of 200 meters from the game creator. Your task is to find weapons and eliminate opponents. The battlefield is constantly shelled by artillery, first moving from the edge towards the center.";
        public static string Deathmatch_D = "All against all. One round 10 minutes. The goal of the game is to collect more frags. If you lose - go to the spawn point (Respawn barcode or point X on the map) - revive yourself - go back to battle. The spawn point (X) is set by the creator of the game before the start of the battle.";
        public static string Score = "Score";
        public static string Winner = "Winner";


        #endregion

        /// <summary>
        /// Turns a Roles constant into its current name. Numbers outside 0 to 3 fall back to
        /// Stormtrooper, so a bad role still shows a name.
        /// </summary>
        public static string GetRoleName(int id)
        {
            switch (id)
            {
                case Roles.Stormtrooper: return Stormtrooper;
                case Roles.Machine_gunner: return Machine_gunner;
                case Roles.Sniper: return Sniper;
                case Roles.Saboteur: return Saboteur;
                default: return Stormtrooper;
            }
        }

        /// <summary>
        /// True gives the long CTO_team name and false gives Terrorist_team.
        /// </summary>
        public static string GetTeamName(bool isCTOteam)
        {
                    if (isCTOteam)
                        return CTO_team;
                    return Terrorist_team;
        }

        /// <summary>
        /// Makes the same choice as GetTeamName, using the short-name fields CTO_ and Terror_.
        /// </summary>
        public static string GetTeamShortName(bool isCTOteam)
        {
            if (isCTOteam)
                return CTO_;
            return Terror_;
        }

        /// <summary>
        /// Draws a bar of block characters, one for each full ten plus one more. Zero or a negative
        /// value gives an empty string. Otherwise value/10 truncates and the inclusive loop runs
        /// count+1 times: 5 gives 1 block, 25 gives 3 and 100 gives 11. Any positive value
        /// therefore shows at least one block.
        /// </summary>
        public static string GetProgressText(int value)
        {
            var result = "";
            if (value <= 0) return result;
            int count = value/10;

            for (int i = 0; i <= count; i++)
            {
                result += "█";
            }

            return result;
        }

        public static string GetGift = "Get";
        public static string Target = "Target";
        public static string AddTargetsInfo = "Point to the target and click on the screen to add it on the list";
        public static string Find_the_targets = "You can find the targets on the site targets.example";

        public static string Please_rate_it = "If you like our game please rate it.";
        public static string This_class_only_for_VIP = "This class is available only for VIP players.";
        public static string Edit_avatar_only_for_VIP = "Edit avatar is available only for VIP players.";
        public static string Option_only_for_VIP = " This game option is for VIP players only. ";
        public static string Do_you_want_VIP = " Do you want to buy VIP status?";
        public static string For_connect_gun = " To connect AR gun, you need enter the pin code in the settings. Or buy VIP status.";
        /// <summary>
        /// Multi-line help texts join their pieces with \r\n so each step starts on a new line; the
        /// compiler folds these literal joins into one string.
        /// </summary>
        public static string Hi_dogface = "Hello, dogface. Need some training? " +
                                             "\r\n Game tutorial";
        public static string To_start_a_battle = "To start a battle, you need: " +
                                             "\r\n1. Go to game-site.example . " +
                                             "\r\n2. Download and print barcodes for the game. " +
                                             "\r\n3. Stick a printed barcode on yourself, and specify the barcode number in the SETTINGS.";
        public static string VIP_free = "1. Make a video how you play AR Warriors with friends. " +
                                        "\r\n2. Post this video on a social network (YouTube, Instagram, etc.). " +
                                        "\r\n3. Send us the link to support@game-site.example " +
                                        "\r\n4. Get VIP status and 10 coins for each 'like' under your video. " +
                                        "\r\nThank you for your help!";
        public static string MultiplayerGame = "Game with friends. " +
                                            "\r\n1. In the 'CREATE' menu, enter the name of the game and run it.(Barcode 1000) " +
                                            "\r\n2. In the 'CONNECT' menu your friends can find your game and join you. " +
                                            "\r\n3. Scan the colors of the clothes of opponents.You can play! " +
                                            "\r\n* If there's no one to play with, try 'Training' mode. " +
                                            "\r\nMore information on the site: game-site.example";
        public static string BottlesShooting = "Practice shooting. " +
                                                "\r\nShoot at: bottles, computers, cars... " +
                                                "\r\nPlease do not shoot at real people!";
        public static string ScanColors = "Scan colors for all opponents!";
        public static string WeaponAnimation = "Weapons animations on this device may cause problems.";

        public static string Color = "Color";
        public static string WeaponsAndEquipment = "Weapons and equipment";
        #region Buttons

        /// <summary>
        /// Labels for buttons, menus, list columns and settings, followed by link addresses.
        /// </summary>
        public static string StartBtn = "Start";
        public static string StopBtn = "Stop";
        public static string TrainingBtn = "Training";
        public static string CreateGameBtn = "Create match";
        public static string ConectToGameBtn = "Connect";
        public static string SettingsBtn = "Settings";
        public static string ShopBtn = "Shop";
        public static string Opponents = "Opponents";
        public static string Team = "Team";
        public static string Barcode = "Barcode";
        public static string Buy = "Buy";
        public static string GameName = "Game name";
        public static string PinCode = "Pin code";
        public static string AvaibleGames = "Avaible games";
        public static string PlayersCount = "Players count";
        public static string MinRank = "Min. rank";
        public static string Scene = "Scene";
        public static string Antiterror = "Antiterrorism";
        public static string Arena = "Arena";
        public static string Search = "Search";
        public static string Name = "Name";
        public static string Creator = "Creator";
        public static string ButtonShot = "Button shot";
        public static string ButtonReload = "Button reload";
        public static string ButtonZoom = "Button zoom";
        public static string ButtonRadio = "Button radioset";
        public static string AutoFocus = "Auto focus";
        public static string ShowWeapon = "Show weapon";
        public static string ShowBlood = "Show blood";
        public static string Volume = "Volume";
        public static string Server = "Server";
        public static string Reset = "Reset AR Gun";
        public static string ChangeWeapon = "Change weapon";
        public static string Ready = "Ready";
        public static string How_to_play = "How to play?";
        public static string How_to_play_link = "https://www.youtube.com/embed/VIDEO_ID";
        public static string Buy_gun_link = "http://game-site.example/uk.html";
        /// <summary>
        /// Picked from DeviceInfo.IsAndroid only once, when Strings initializes. Changing IsAndroid
        /// later leaves this field as it was. The flag therefore has to be set before the type
        /// initializes, which happens no later than the first access to any Strings field.
        /// </summary>
        public static string Update_Ver_link = DeviceInfo.IsAndroid ? "https://play.google.com/store/apps/details?id=APP_ID" : "https://apps.apple.com/us/app/APP_NAME/idAPP_ID?";


        //Ranks
        public static string Create = "Create";
        /// <summary>
        /// Rank names returned by GetRankName. They are declared after that method, but as static
        /// field initializers they are already set before it can read them.
        /// </summary>
        public static string Recruit = "Recruit";
        public static string Private = "Private";
        public static string Corporal = "Corporal";
        public static string Sergeant = "Sergeant";
        public static string StaffSergeant = "Staff Sergeant";
        public static string FirstClassSergeant = "First Class Sergeant";
        public static string MasterSergeant   = "Master Sergeant";
        public static string FirstSergeant   = "First Sergeant";
        public static string SergeantMajor   = "Sergeant Major";
        public static string SecondLieutenant   = "Second Lieutenant";
        public static string FirstLieutenant  = "First Lieutenant";
        public static string Captain   = "Captain";
        public static string Major   = "Major";
        public static string LieutenantColonel   = "Lieutenant Colonel";
        public static string Colonel   = "Colonel";
        public static string General   = "General";
        public static string GeneraloftheArmy   = "General of the Army";

        #endregion
    }
}
