using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.eScoresheet.Volleyball.Configuration.Reader;

/// <summary>
/// Configuration Reader of the International League
/// </summary>
[ExcludeFromCodeCoverage]
public class InternationalEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
{
    /// <summary>
    /// Constructor of <see cref="InternationalEnvironmentConfigurationReader"/>
    /// </summary>
    /// <param name="environment">The environment which will be used to get lots of configurations.</param>
    public InternationalEnvironmentConfigurationReader(LiveStatsEnvironmentBase environment)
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
        "https://installers.example/volleyball/international/{0}.release.json";

    /// <inheritdoc />
    protected override string GetRemoteDataStoreApplicationKey(EnvironmentType environmentType) =>
        "YOUR_APPLICATION_KEY";

    /// <inheritdoc />
    protected override string GetEulaContentUrl(EnvironmentType envType) =>
        envType switch
        {
            EnvironmentType.Production =>
                "https://api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/international/eula",
            EnvironmentType.Uat =>
                "https://uat.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/international/eula",
            EnvironmentType.Test =>
                "https://ci.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/international/eula",
            _ => throw new ArgumentOutOfRangeException(nameof(envType), envType, null)
        };

    /// <inheritdoc />
    protected override string GetEulaHashUrl(EnvironmentType envType) =>
        envType switch
        {
            EnvironmentType.Production =>
                "https://api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/international/eula/hash",
            EnvironmentType.Uat =>
                "https://uat.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/international/eula/hash",
            EnvironmentType.Test =>
                "https://ci.api.collection.example/api/v1/applications/scoresheet/sports/volleyball/leagues/international/eula/hash",
            _ => throw new ArgumentOutOfRangeException(nameof(envType), envType, null)
        };

    /// <inheritdoc />
    protected override bool IsPrematchRefreshEnabled() => true;
}
