/*
 * Holds the user's local preferences and progress as public fields with defaults: hardware button
 * codes, game type and role, display and sound options, points, coins and VIP flag, server address
 * and account details.
 */
using System.Collections.Generic;
using RenvaLia.PCLHelpers;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;

namespace RenvaLia.Bean
{
    public class LocalSettings
    {
        public int ShotButtonCode = 0;
        public int ShotModeButtonCode = 0;
        public int ZoomButtonCode = 0;
        public int ChangeWeaponsButtonCode = 0;
        public int RadioSetButtonCode = 0;
        public int GameType = 0;
        public int GameRole = 0;
        public bool AutoBright = false;
        public bool IsRate = false;
        public bool ShowPvP = false;
        public int Points = 0;
        public int Coins = 0;
        public string ARPin = null;
        public bool VIP = false;
        /// <summary>
        /// Time and Targets have no initializer, so they start as 0 and null until assigned.
        /// </summary>
        public long Time;
        public List<PlayerPack> Targets;
        public string DefaultGameName = "New Game";


        public int ShotSensitive = 10;
        public float FxVolume = 0.5F;
        /// <summary>
        /// Defaults to the socket address constant in SocketAPI.UrlConst.
        /// </summary>
        public string ServerURL = SocketAPI.UrlConst.SOCKET_IP;
        public bool AutoFocus = true;
        public bool MusicON = true;
        public bool ShowHint = true;
        public bool ShowWeapon = true;
        public string Login = "";
        public string Password = "123";
        public string Name = "Nickname";
        public string Email = "";
        public int MyBarCode = 1000;
        public short showCaut = 1;

        public LocalSettings()
        {
        }

        /// <summary>
        /// Clears only the five button codes and ARPin; points, coins, account and every other
        /// field keep their values.
        /// </summary>
        public void Reset()
        {
            ShotButtonCode = 0;
            ShotModeButtonCode = 0;
            ZoomButtonCode = 0;
            ChangeWeaponsButtonCode = 0;
            RadioSetButtonCode = 0;
            ARPin = null;
        }
    }
}
