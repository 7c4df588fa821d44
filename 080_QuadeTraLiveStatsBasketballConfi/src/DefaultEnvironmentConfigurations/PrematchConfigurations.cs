/*
 * Copies the two caller-supplied prematch flags, refresh and automatic mismatch check, into a new
 * dictionary under keys of the same names, adding no fixed values.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class PrematchConfigurations
{
    public static Dictionary<string, object> Values(
        bool isPrematchRefreshEnabled,
        bool isAutomaticPrematchMismatchCheckEnabled)
        => new()
        {
            { "IsPrematchRefreshEnabled", isPrematchRefreshEnabled },
            { "IsAutomaticPrematchMismatchCheckEnabled", isAutomaticPrematchMismatchCheckEnabled }
        };
}
