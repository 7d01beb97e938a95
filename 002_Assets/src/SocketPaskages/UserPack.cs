/*
 * Holds a user's account profile: credentials, rank, points, money, VIP flag and time, counts of
 * extra magazines, grenades, mines and support items, and flags for owned equipment. Update copies
 * another instance's values into this one, field by field.
 */
using System;

namespace RenvaLia.SocketPaskages
{
    public class UserPack
    {
        /// <summary>
        /// Update does not copy ID, Ver or DataRegistration, so they keep this instance's values.
        /// </summary>
        public Guid ID;
        public String Login;
        public String Password;
        public String Name;
        public int Ver;
        public bool ShowPvP;
        public long DataRegistration;
        public int Rank;
        public int Points; 
        public int Money;
        public int ArmorWear;
        public bool CamouflageWear;
        public bool RadioSet;
        public bool ProfRadioSet;
        public bool RadioExploration;
        public bool EngeneeringEuqip;
        public bool Muffler;
        public bool OpticalSight;
        public bool Map;

        public int FirstAidKit;
        public int AeroReconnaissance;
        public int Artillery;

        public int AddMagazinesAK;
        public int AddMagazinesPK;
        public int AddMagazinesSVD;
        public int AddMagazinesNSVT;
        public int AddMagazinesBarret;
        public int AddMagazinesVAL;
        public int AddMagazinesRem870;
        public int AddMagazinesPM;
        public int AddGranades;
        public int AddMines;
        public int AddLandMine;

        public bool Vip;

        public long Time;

        /// <summary>
        /// Sets only login, password, name, rank, points, money and time; every other count and
        /// flag keeps its zero or false default.
        /// </summary>
        public UserPack(String login, String password, String name, int rank, int points, int money, long time=0)
        {
            Login = login;
            Password = password;
            Name = name;
            Rank = rank;
            Points = points;
            Money = money;
            Time = time;
        }

        /// <summary>
        /// Builds a guest profile with login and name "guest". AddMagazinesVAL is not listed, but
        /// it is already 0 as an int field default.
        /// </summary>
        public UserPack()
        {
            Login = "guest";
            Password = "";
            Name = "guest";
            Rank = 0;
            Points = 0;
            Money = 0;
            AddMagazinesAK = 0;
            AddMagazinesPK = 0;
            AddMagazinesSVD = 0;
            AddMagazinesNSVT = 0;
            AddMagazinesBarret = 0;
            AddMagazinesRem870 = 0;
            AddMagazinesPM = 0;
            AddGranades = 0;
            AddMines = 0;
            AddLandMine = 0;
        }

        /// <summary>
        /// Overwrites every field except ID, Ver and DataRegistration with the values from user, so
        /// a new field added to the class also needs a line here to be copied.
        /// </summary>
        public void Update(UserPack user)
        {
            Login = user.Login;
            Password = user.Password;
            Name = user.Name;
            Rank = user.Rank;
            Points = user.Points;
            Money = user.Money;
            Vip = user.Vip;

            AddMagazinesAK = user.AddMagazinesAK;
            AddMagazinesPK = user.AddMagazinesPK;
            AddMagazinesSVD = user.AddMagazinesSVD;
            AddMagazinesNSVT = user.AddMagazinesNSVT;
            AddMagazinesBarret = user.AddMagazinesBarret;
            AddMagazinesRem870 = user.AddMagazinesRem870;
            AddMagazinesVAL = user.AddMagazinesVAL;
            AddMagazinesPM = user.AddMagazinesPM;
            AddGranades = user.AddGranades;
            AddMines = user.AddMines;
            AddLandMine = user.AddLandMine;
            ArmorWear = user.ArmorWear;
            CamouflageWear = user.CamouflageWear;
            RadioSet = user.RadioSet;
            ProfRadioSet = user.ProfRadioSet;
            RadioExploration = user.RadioExploration;
            EngeneeringEuqip = user.EngeneeringEuqip;
            Muffler = user.Muffler;
            OpticalSight = user.OpticalSight;
            Map= user.Map;
            FirstAidKit = user.FirstAidKit;
            AeroReconnaissance = user.AeroReconnaissance;
            Artillery = user.Artillery;
            ShowPvP = user.ShowPvP;
            Time = user.Time;
        }
    }
}
