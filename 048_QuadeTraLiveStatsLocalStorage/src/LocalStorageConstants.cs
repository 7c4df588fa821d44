/*
 * Version string constants, grouped under nested classes for the license and setup-data areas.
 */
namespace QuadeTra.LiveStats.LocalStorage;

public static class LocalStorageConstants
{
    public static class License
    {
        public const string V2 = "v2";
    }

    public static class SetupData
    {
        public const string V2 = "v2";
    }
}
