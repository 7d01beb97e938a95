using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    /// <summary>
    /// Request to join the game identified by GameID. BarCode is stored as MyBarCode, and the
    /// avatar defaults to null.
    /// </summary>
    public class ConnectToGamePack
    {
        public string UserLogin;
        public Guid GameID;
        public int MyBarCode;
        public string AvatarB64;

        public ConnectToGamePack(string UserLogin, Guid GameID, int BarCode, string avatar=null)
        {
            this.UserLogin = UserLogin;
            this.GameID = GameID;
            this.MyBarCode = BarCode;
            this.AvatarB64 = avatar;
        }
    }
}
