/*
 * Holds one internal compile-time string constant named as a server password.
 */
namespace RenvaLia.Сonstants
{
    internal class AppConstants
    {
        public const string SERVER_PASS = "123";
    }
}
