using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// Instant messaging goes through the same platform API as WebapiUrl, so it takes that address.
/// </summary>
internal static class InstantMessagingConfigurations
{
    public static Dictionary<string, object> Values(EnvironmentType envType)
        => new()
        {
            { "IsInstantMessagingEnabled", true },
            { "InstantMessagingApiUrl", WebapiConfigurations.Values(envType)["WebapiUrl"] },
        };
}
