using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Football.Configuration.ConfigurationReader;

/// <summary>
/// The default environment configuration of the international league.
/// </summary>
public sealed class InternationalDefaultEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
{
    public InternationalDefaultEnvironmentConfigurationReader(LiveStatsEnvironmentBase environment)
        : base(environment, "international")
    {
    }
}
