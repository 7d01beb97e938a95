/*
 * Holds one player's game state: identity, LifeLevel, team, activity, position, barcode, kills,
 * score and avatar. The constructors create a blank player, the local user from LocalSettings, or
 * a target on the non-CTO team. Update merges a full or compact copy and returns whether the
 * player was hit or healed, which GamePack uses to trigger effects.
 */
using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    public class PlayerPack
    {
        public String Login;
        public String Name;

        public int LifeLevel;
        public bool isCTOteam;
        public bool isActive;

        public double LongPosition;
        public double LatPosition;

        public int BarCode;
        public int Killing;
        public int Score;

        public string AvatarB64;

        public PlayerPack()
        {
            Login = "";
            Name = "Player";
            isActive = true;
            LifeLevel = 100;
            isCTOteam = true;
            this.BarCode = 0;
            Killing = 0;
            Score = 0;
        }

        public PlayerPack(LocalSettings settings)
        {
            Login = settings.Login;
            Name = settings.Name;
            isActive = true;
            LifeLevel = 100;
            this.isCTOteam = true;
            this.BarCode = settings.MyBarCode;
            Killing = 0;
            Score = 0;
        }

        /// <summary>
        /// Login is built from the name argument, not from Name, so a null name with barcode 7
        /// gives Login "target_7" while Name becomes Strings.Target.
        /// </summary>
        public PlayerPack(int barcode, string name = null)
        {
            if (name == null)
            {
                this.Name = Сonstants.Strings.Target;
            }
            else
            {
                this.Name = name;
            }
            Login = "target_" + name + barcode;
            LifeLevel = 100;
            isActive = true;
            this.isCTOteam = false;
            this.BarCode = barcode;
            Killing = 0;
            Score = 0;
        }

        /// <summary>
        /// Appends num to the name, with a space only for the default: Strings.Target + " 3", but
        /// "Bot3" for name "Bot". Login is a new Guid string, so two targets with equal names still
        /// differ.
        /// </summary>
        public PlayerPack(int barcode, int num, string name = null)
        {
            if (name == null)
            {
                this.Name = Сonstants.Strings.Target+" "+num;
            }
            else
            {
                this.Name = name + num;
            }

            Login = Guid.NewGuid().ToString();
            LifeLevel = 100;
            isActive = true;
            this.isCTOteam = false;
            this.BarCode = barcode;
            Killing = 0;
            Score = 0;
        }

        /// <summary>
        /// Returns -1 when the incoming LifeLevel is lower, 1 when it rises to exactly 100, and 0
        /// otherwise. While this player is alive, a rise to anything below 100 is not applied:
        /// local 60 with incoming 80 stays 60 and returns 0. A dead local player takes any incoming
        /// level. Login, Name and AvatarB64 are never changed here.
        /// </summary>
        public short Update(PlayerPack player)
        {
            short isHitPlayer = 0;
            if (player.LifeLevel < this.LifeLevel)
            {
                isHitPlayer = -1;
                this.LifeLevel = player.LifeLevel;
            }
            else
            if ((player.LifeLevel > this.LifeLevel)&&(player.LifeLevel == 100))
            {
                isHitPlayer = 1;
                this.LifeLevel = player.LifeLevel;
            }
            else
            if (!this.isAlive())
                this.LifeLevel = player.LifeLevel;   

            this.isCTOteam = player.isCTOteam;
            this.isActive = player.isActive;
            this.LongPosition = player.LongPosition;
            this.LatPosition = player.LatPosition;
            this.BarCode = player.BarCode;
            this.Killing = player.Killing;
            this.Score = player.Score;
            return isHitPlayer;
        }

        /// <summary>
        /// Applies the same LifeLevel rules as the full overload, reading the compact fields that
        /// PlayerPackS.Decompress maps to the same members.
        /// </summary>
        public short Update(PlayerPackS player)
        {
            short isHitPlayer = 0;
            if (player.Lf < this.LifeLevel)
            {
                isHitPlayer = -1;
                this.LifeLevel = player.Lf;
            }
            else
            if ((player.Lf > this.LifeLevel) && (player.Lf == 100))
            {
                isHitPlayer = 1;
                this.LifeLevel = player.Lf;
            }
            else
            if (!this.isAlive())
                this.LifeLevel = player.Lf;

            this.isCTOteam = player.CTO;
            this.isActive = player.Ac;
            this.LongPosition = player.Lo;
            this.LatPosition = player.La;
            this.BarCode = player.Cd;
            this.Killing = player.Kl;
            this.Score = player.Sc;
            return isHitPlayer;
        }

        /// <summary>
        /// A player counts as alive only while LifeLevel is above 0.
        /// </summary>
        public bool isAlive()
        {
            return this.LifeLevel>0;
        }

        public LatLong GetPosition()
        {
            return new LatLong(LatPosition, LongPosition);
        }

        /// <summary>
        /// Copies every field except AvatarB64, which is set to null, so the copy carries no avatar
        /// data.
        /// </summary>
        public PlayerPack ShortCopy()
        {
            return new PlayerPack()
            {
                Login = Login,
                Name = Name,
                LifeLevel = LifeLevel,
                isCTOteam = isCTOteam,
                isActive = isActive,
                LongPosition = LongPosition,
                LatPosition = LatPosition,
                BarCode = BarCode,
                Killing = Killing,
                Score = Score,
                AvatarB64 = null
            };
        }
    }
}
