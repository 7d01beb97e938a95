/*
 * Turns equipment type numbers into new equipment objects. EquipmentType.Get takes the game
 * screen, a type constant and a count, and builds a fresh object of the matching class on each
 * call. Numbers it does not know yield null, so callers must check the result.
 */
using RenvaLia.ScreenControllers;
using RenvaLia.WeaponAndTools;
namespace RenvaLia.Сonstants
{
    /// <summary>
    /// Номера типов оборудования
    /// </summary>
    public static class EquipmentType
    {
        public const int MinePMN3 = 0;
        public const int GrenadeF1 = 1;
        public const int LandMine = 2;
        public const int Medicine = 3;

        /// <summary>
        /// Получить анонимное оборудование
        /// </summary>
        public static Equipment Get(GameSC game, int type, int count)
        {
            switch (type)
            {
                case GrenadeF1: return new GranadeF1(game, count);
                case MinePMN3:return new MinePMN3(game, count);
                case LandMine: return new LandMine(game, count);
                case Medicine: return new Medicine(game, count);
                // Any type outside 0 to 3 ends here, and the caller gets null rather than an
                // exception.
                default: return null;
            }
        }
    }

}
