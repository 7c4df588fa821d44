/*
 * Shared constants; SetupData.LatestVersion holds the newest setup-data version tag.
 */
namespace QuadeTra.eScoresheet.Volleyball.LocalStorage;

public static class Constants
{
    public static class SetupData
    {
        public const string LatestVersion = "v2";
    }
}
