/*
 * Carries account data copied from LocalSettings, together with the client version taken from
 * DeviceInfo.Ver.
 */
using RenvaLia.Bean;
using RenvaLia.Сonstants;

namespace RenvaLia.SocketPaskages
{
    public class AuthorPack
    {
        public string Login;
        public string Password;
        public string Name;
        public int Points;
        public int Coins;
        public int Ver;
        public long Time;
        public bool Vip;
        public string Lang;
        public string Email = "";


        /// <summary>
        /// Lang is "en" when the caller gives no language.
        /// </summary>
        public AuthorPack(LocalSettings settings, string lang="en")
        {
            this.Login = settings.Login;
            this.Password = settings.Password;
            this.Name = settings.Name;
            this.Points = settings.Points;
            this.Coins = settings.Coins;
            this.Vip = settings.VIP;
            this.Time = settings.Time;
            this.Ver = DeviceInfo.Ver;
            this.Email = settings.Email;
            this.Lang = lang;
        }

        /// <summary>
        /// Sets blank credentials. Points, Coins, Time and Vip keep their zero or false defaults,
        /// Email keeps the empty string from its initializer, and Lang stays null.
        /// </summary>
        public AuthorPack()
        {
            this.Login = "";
            this.Password = "";
            this.Name = "";
            this.Ver = DeviceInfo.Ver;
        }
    }
}
