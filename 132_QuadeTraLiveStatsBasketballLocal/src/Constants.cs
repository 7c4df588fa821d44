/*
 * Holds the setup data format tag that GameSetupExtensions.Update stores with each game.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage;

public static class Constants
{
    public static class SetupData
    {
        public const string LatestVersion = "v2";
    }
}
