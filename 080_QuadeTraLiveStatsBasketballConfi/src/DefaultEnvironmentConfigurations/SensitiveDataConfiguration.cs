namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
///  Deals with the default <see cref="SensitiveDataConfiguration"/> that
///  is shared among all leagues.
/// </summary>
internal static class SensitiveDataConfiguration
{
    /// <summary>
    /// The parameter names differ from the keys: clearSignaturesOnFinalization feeds
    /// AutomaticSignaturesCleardownEnabled.
    /// </summary>
    public static Dictionary<string, object> Values(bool clearSignaturesOnFinalization, bool saveStatisticianIdentity)
        => new()
        {
            { "AutomaticSignaturesCleardownEnabled", clearSignaturesOnFinalization },
            { "IsStatisticianIdentityPersisted", saveStatisticianIdentity },
        };
}
