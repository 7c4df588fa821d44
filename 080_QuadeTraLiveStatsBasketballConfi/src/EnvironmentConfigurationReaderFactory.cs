using QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.Scoresheet;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using System;
using LiveStatsReaders = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.LiveStats;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    /// <summary>
    /// Picks the built-in default reader for a league and application kind; only the FIBA league
    /// has a Scoresheet reader, while the other application kinds have FIBA and ALTAVAN readers.
    /// </summary>
    public sealed class EnvironmentConfigurationReaderFactory : IEnvironmentConfigurationReaderFactory<League>
    {
        public IConfigurationReader Create(League league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata)
        {
            // Scoresheet is tested first because both branches hold a reader class named
            // FibaDefaultEnvironmentConfigReader, and each branch must reach its own namespace.
            if (applicationMetadata.ApplicationType == ApplicationType.Scoresheet)
            {
                // Any league other than FIBA is rejected for Scoresheet, ALTAVAN included.
                return league switch
                {
                    League.Fiba => new FibaDefaultEnvironmentConfigReader(environment, applicationMetadata),
                    _ => throw new ArgumentOutOfRangeException(nameof(league), league, null)
                };
            }
            // Every application type other than Scoresheet falls through to the LiveStats readers.
            return league switch
            {
                League.Fiba => new LiveStatsReaders.FibaDefaultEnvironmentConfigReader(environment, applicationMetadata),
                League.Altavan => new LiveStatsReaders.AltavanDefaultEnvironmentConfigReader(environment, applicationMetadata),
                _ => throw new ArgumentOutOfRangeException(nameof(league), league, null)
            };
        }
    }
}
