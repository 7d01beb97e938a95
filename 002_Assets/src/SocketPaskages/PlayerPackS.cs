/*
 * Compact form of PlayerPack whose short field names keep JSON keys short. GamePack reads these
 * entries from incoming packs, and Decompress turns each one into a full PlayerPack.
 */
namespace RenvaLia.SocketPaskages
{
    public class PlayerPackS
    {
        public string Lg;
        public string Nm;
        public int Lf;
        public bool CTO;
        public bool Ac;
        public double Lo;
        public double La;
        public int Cd;
        public int Kl;
        public int Sc;

        public PlayerPackS()
        {
            Lg = "";
            Nm = "Player";
            CTO = true;
            Lf = 100;
            Ac = true;
            Cd = 0;
        }

        /// <summary>
        /// Each call returns a new PlayerPack whose AvatarB64 is null.
        /// </summary>
        public PlayerPack Decompress()
        {
            return new PlayerPack()
            {
                Login = Lg,
                Name = Nm,
                LifeLevel = Lf,
                isCTOteam = CTO,
                isActive = Ac,
                LongPosition = Lo,
                LatPosition = La,
                BarCode = Cd,
                Killing = Kl,
                Score = Sc,
                AvatarB64 = null
            };
        }

        /// <summary>
        /// Same rule as PlayerPack.isAlive: alive only while Lf is above 0.
        /// </summary>
        public bool isAlive()
        {
            return Lf > 0;
        }
    }
}
