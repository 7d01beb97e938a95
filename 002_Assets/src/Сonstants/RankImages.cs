/*
 * Builds a rank image name by appending the rank number, so 5 gives "rang_5".
 */
namespace RenvaLia.Сonstants
{
    /// <summary>
    /// Rang images
    /// </summary>
    public static class RankImages
    {
        public static string GetImageName(int rankId)
        {
            return "rang_" + rankId;
        }
    }
}
