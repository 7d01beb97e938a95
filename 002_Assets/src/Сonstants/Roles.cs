/*
 * Role numbers 0 to 3; Strings.GetRoleName turns them into display names and falls back to
 * Stormtrooper.
 */
namespace RenvaLia.Сonstants
{
    /// <summary>
    /// Номера игровых ролей
    /// </summary>
    public class Roles
    {
        public const int Stormtrooper   = 0;
        public const int Machine_gunner = 1;
        public const int Sniper         = 2;
        public const int Saboteur       = 3;
    }

}
