/*
 * Maps a league to a new configuration reader built for the given environment: Altavan gets the
 * Altavan default reader and Intl gets the international one.
 */
using System;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Football.Configuration.ConfigurationReader;


namespace QuadeTra.LiveStats.Football.Configuration;

public sealed class EnvironmentConfigurationReaderFactory: IEnvironmentConfigurationReaderFactory<League>
{
    /// <summary>
    /// A League value other than Altavan or Intl, including an undefined value cast to League,
    /// throws ArgumentOutOfRangeException naming the league parameter.
    /// </summary>
    public IConfigurationReader Create(League league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata) =>
        league switch
        {
            League.Altavan => new AltavanDefaultEnvironmentConfigurationReader(environment),
            League.Intl => new InternationalDefaultEnvironmentConfigurationReader(environment),
            _ => throw new ArgumentOutOfRangeException(nameof(league), league, null),
        };
}
