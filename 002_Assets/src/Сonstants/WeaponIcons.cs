/*
 * Holds the image names for the weapon and sight icons: AK as a constant and the other ten as
 * reassignable static strings, so code can refer to an icon by weapon name rather than file name.
 */
namespace RenvaLia.Сonstants
{
    public static class WeaponIcons
    {
        public const string AK = "g_ak74";
        public static string AKS74U = "g_aksu";
        public static string PM = "g_pm";
        public static string PK = "g_pk";
        public static string SVD = "g_svd";
        public static string NSV = "g_utes";
        public static string BARRET = "g_barett";
        public static string REMINGTON = "g_rem870";
        public static string VAL = "g_val";
        public static string Collimator = "colimator_game";
        public static string Opticall = "optical_game";
    }          
}
