using System;
using QuadeTra.eScoresheet.Volleyball.Configuration.Reader;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.eScoresheet.Volleyball.Configuration;

/// <summary>
/// Factory that is capable of creating a volleyball environment configuration.
/// </summary>
public sealed class EnvironmentConfigurationReaderFactory : IEnvironmentConfigurationReaderFactory<League>
{
    /// <summary>
    /// Create an Environment Configuration Reader
    /// </summary>
    /// <param name="league">The league to use within the environment configuration reader</param>
    /// <param name="environment">The environment to use within the environment configuration reader</param>
    /// <param name="applicationMetadata">The application metadata to use within the environment configuration reader</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if the league used is not International or ALTAVAN</exception>
    /// <returns>An Environment Configuration Reader of International or ALTAVAN League.</returns>
    public IConfigurationReader Create(
        League league,
        LiveStatsEnvironmentBase environment,
        IApplicationMetadata applicationMetadata)
        => league switch
        {
            League.International => new InternationalEnvironmentConfigurationReader(environment),
            League.Altavan => new AltavanEnvironmentConfigurationReader(environment),
            _ => throw new ArgumentOutOfRangeException(nameof(league), league, null)
        };
}
