using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Football.Configuration.ConfigurationReader;

/// <summary>
/// The default environment configuration of the ALTAVAN league.
/// </summary>
public sealed class AltavanDefaultEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
{
    public AltavanDefaultEnvironmentConfigurationReader(LiveStatsEnvironmentBase environment)
        : base(environment, "altavan")
    {
    }
}
