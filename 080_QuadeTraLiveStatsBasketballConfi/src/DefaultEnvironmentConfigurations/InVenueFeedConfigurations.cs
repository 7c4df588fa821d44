using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// The in-venue (TV) feed listener; an unsupported environment throws like the other groups.
/// </summary>
internal static class InVenueFeedConfigurations
{
    public static Dictionary<string, object> Values(EnvironmentType envType, bool isInVenueFeedEnabled)
        => envType is EnvironmentType.Production or EnvironmentType.Uat or EnvironmentType.Test
            ? new()
            {
                { "IsInVenueFeedEnabled", isInVenueFeedEnabled },
                { "TvFeedListenerPort", 7677 },
            }
            : throw new NotSupportedException($"Environment '{envType}' is not supported.");
}
