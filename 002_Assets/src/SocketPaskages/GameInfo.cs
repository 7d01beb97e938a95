using System;

namespace RenvaLia.SocketPaskages
{
    public class GameInfo
    {
        public Guid Id;
        public bool DefaultTeam;
        public String Name;
        public String Creator;
        public String CreatorLogin;
        public String Count;
        public String PinCode;
        public bool IsStarted;
        public bool IsLockGame;

        /// <summary>
        /// IsStarted starts as true, so a deserialized game that lacks this field reads as started.
        /// </summary>
        public GameInfo()
        {
            IsStarted=true;
        }
    }
}
