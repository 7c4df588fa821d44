namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class EulaConfigurations
{
    /// <summary>
    /// The prefix has to end with a separator, because the names are concatenated directly, for
    /// example "…/altavan/" gives "…/altavan/eula".
    /// </summary>
    public static Dictionary<string, object> Values(
        string eulaPrefix,
        bool isEulaSigningEnabled)
        => new()
        {
            { "IsEulaSigningEnabled", isEulaSigningEnabled },
            { "IsRemoteEulaEnabled", true },
            { "EulaContentUrl", GetEulaContentUrl(eulaPrefix) },
            { "EulaHashUrl", GetEulaHashUrl(eulaPrefix) },
        };

    private static string GetEulaContentUrl(string eulaPrefix) => eulaPrefix + "eula";

    /// <summary>
    /// The hash URL sits beneath the content URL, as in "&lt;prefix&gt;eula/hash".
    /// </summary>
    private static string GetEulaHashUrl(string eulaPrefix) => eulaPrefix + "eula/hash";
}
