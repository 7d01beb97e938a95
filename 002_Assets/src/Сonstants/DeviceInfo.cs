/*
 * Static, writable device fields; Strings reads IsAndroid once, when that type initializes.
 */
namespace RenvaLia.Сonstants
{
    public class DeviceInfo
    {
        public static bool IsAndroid = false;
        public static int Ver = 41;
    }
}
