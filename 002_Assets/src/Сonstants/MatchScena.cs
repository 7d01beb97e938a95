/*
 * Describes a match scenario for display. A scenario number picks a name and a description from
 * Strings and derives an image name from the number. The parameterless constructor leaves all
 * three fields empty. Text is copied when the constructor runs, so later changes to Strings do not
 * reach objects already built.
 */
namespace RenvaLia.Сonstants
{
    public class MatchScena
    {
        public const int TEAMS = 0;
        public const int SURVIVAL = 1;
        public const int BATLE_ROYALE = 2;
        public const int DEADMATCH = 3;

        public string Name = "";
        public string Descript = "";
        public string Image = "";

        public MatchScena()
        {
            
        }
        
        public MatchScena(int ID)
        {
            // IDs outside 0 to 3 match no case, so Name and Descript stay empty while Image is
            // still set.
            switch (ID)
            {
                case TEAMS:
                    Name = Strings.TeamVSteam;
                    Descript = Strings.TeamVSteam_D;
                    break;
                case SURVIVAL:
                    Name = Strings.Survival;
                    Descript = Strings.Survival_D;
                    break;
                case BATLE_ROYALE:
                    Name = Strings.BattleRoyale;
                    Descript = Strings.BattleRoyale_D;
                    break;
                case DEADMATCH:
                    Name = Strings.Deathmatch;
                    Descript = Strings.Deathmatch_D;
                    break;
            }

            // Image names are one-based: ID 2 (BATLE_ROYALE) gives "scene_3".
            Image = "scene_" + (ID + 1);
        }
    }
}
