/*
 * Builds the scoreboard interface settings that clients receive by combining a feature
 * configuration, an enable flag fixed at construction and the active license. The model reports
 * the interface as enabled only when the flag is set and the license allows it, while IsEnabled
 * reports the flag alone.
 */
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;

public class ScoreboardInterfaceConfiguration : IScoreboardInterfaceConfiguration
{
    private readonly FeatureConfiguration _featureConfiguration;
    private readonly bool _isScoreboardInterfaceEnabled;

    public ScoreboardInterfaceConfiguration(FeatureConfiguration featureConfiguration, bool isScoreboardInterfaceEnabled)
    {
        _featureConfiguration = featureConfiguration;
        _isScoreboardInterfaceEnabled = isScoreboardInterfaceEnabled;
    }

    /// <summary>
    /// A missing scoreboard section or a null license each resolve to false here instead of raising
    /// an exception.
    /// </summary>
    public ScoreboardInterfaceConfigurationModel CreateModel(QuadeTra.LiveStats.Licensing.Models.License activeLicense)
    {
        return new ScoreboardInterfaceConfigurationModel
        {
            AutomaticClockEnabled = _featureConfiguration.ScoreboardInterfaceConfiguration?.AutomaticClockEnabled ?? false,
            InterfaceEnabled = _isScoreboardInterfaceEnabled && (activeLicense?.Allow(LicenseOptionName.AllowToEnableScoreboardInterface) ?? false)
        };
    }

    public bool IsEnabled() => _isScoreboardInterfaceEnabled;
}
