using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.eScoresheet.Volleyball.Configuration.Reader;

/// <summary>
/// Configuration Reader of the ALTAVAN League; the International reader's values with the
/// ALTAVAN paths (no part held this reader, EnvironmentConfigurationReaderFactory creates it).
/// </summary>
[ExcludeFromCodeCoverage]
public class AltavanEnvironmentConfigurationReader : InternationalEnvironmentConfigurationReader
{
    /// <summary>
    /// Constructor of <see cref="AltavanEnvironmentConfigurationReader"/>
    /// </summary>
    /// <param name="environment">The environment which will be used to get lots of configurations.</param>
    public AltavanEnvironmentConfigurationReader(LiveStatsEnvironmentBase environment)
        : base(environment)
    {
    }

    /// <inheritdoc />
    protected override string GetAutoUpdaterServiceBaseUrl() => ForAltavan(base.GetAutoUpdaterServiceBaseUrl());

    /// <inheritdoc />
    protected override string GetEulaContentUrl(EnvironmentType envType) => ForAltavan(base.GetEulaContentUrl(envType));

    /// <inheritdoc />
    protected override string GetEulaHashUrl(EnvironmentType envType) => ForAltavan(base.GetEulaHashUrl(envType));

    private static string ForAltavan(string url) => url.Replace("/international/", "/altavan/");
}
