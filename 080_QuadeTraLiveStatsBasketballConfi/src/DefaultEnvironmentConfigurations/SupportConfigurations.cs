/*
 * Copies the caller's support link flag, support and manual addresses and language selector flag
 * into a new dictionary, with the startup tip message always off.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class SupportConfigurations
{
    public static Dictionary<string, object> Values(
        bool areSupportLinksEnabled,
        string supportUrl,
        string userManual,
        bool isLanguageSelectorEnabled)
        => new()
        {
            { "SupportUrl", supportUrl },
            { "UserManualUrl", userManual },
            { "AreSupportLinksEnabled", areSupportLinksEnabled },
            { "IsStartupTipMessageEnabled", false },
            { "IsLanguageSelectorEnabled", isLanguageSelectorEnabled },
        };
}
