using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.eScoresheet.Volleyball.Configuration.Reader;

/// <summary>
/// Configuration Reader of the ALTAVAN League; the International reader's values with the
/// ALTAVAN paths (no part held this reader, EnvironmentConfigurationReaderFactory creates it).
/// </summary>
[ExcludeFromCodeCoverage]
public class AltavanEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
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
    protected override bool GetPublishingEnabled() => true;

    /// <inheritdoc />
    protected override bool GetStatsEngineEnabled() => false;

    /// <inheritdoc />
    protected override string GetSupportEmail() => "volleysupport@scoresheet.example";

    /// <inheritdoc />
    protected override bool GetReportsStoreEnabled() => true;

    /// <inheritdoc />
    protected override string GetAutoUpdaterServiceBaseUrl() =>
        "https://installers.example/volleyball/altavan/{0}.release.json";

    /// <inheritdoc />
    protected override string GetRemoteDataStoreApplicationKey(EnvironmentType environmentType) =>
        "YOUR_APPLICATION_KEY";

    /// <inheritdoc />
    protected override string GetEulaContentUrl(EnvironmentType envType) =>
        envType switch
        {
            EnvironmentType.Production =>
                "https://api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/altavan/eula",
            EnvironmentType.Uat =>
                "https://uat.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/altavan/eula",
            EnvironmentType.Test =>
                "https://ci.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/altavan/eula",
            _ => throw new ArgumentOutOfRangeException(nameof(envType), envType, null)
        };

    /// <inheritdoc />
    protected override string GetEulaHashUrl(EnvironmentType envType) =>
        envType switch
        {
            EnvironmentType.Production =>
                "https://api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/altavan/eula/hash",
            EnvironmentType.Uat =>
                "https://uat.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/altavan/eula/hash",
            EnvironmentType.Test =>
                "https://ci.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/altavan/eula/hash",
            _ => throw new ArgumentOutOfRangeException(nameof(envType), envType, null)
        };

    /// <inheritdoc />
    protected override bool IsPrematchRefreshEnabled() => true;
}
