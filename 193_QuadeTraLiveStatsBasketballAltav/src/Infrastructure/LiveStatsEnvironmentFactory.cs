/*
 * Creates the Altavan environment for the basketball configuration. Each created environment
 * carries the shared application metadata, reports its league as Altavan and reads its defaults
 * through a reader that puts the Altavan feature configuration in place.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.LiveStats;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;
using LiveStatsEnvironment = QuadeTra.LiveStats.Basketball.Configuration.LiveStatsEnvironment;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure
{
    public class LiveStatsEnvironmentFactory : LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration>
    {
        public override LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath)
        {
            // Every environment gets the single ApplicationMetadata.Instance, whatever the details
            // or directory.
            return new AltavanLiveStatsEnvironment(details, environmentDirectoryPath, ApplicationMetadata.Instance);
        }

        private sealed class AltavanLiveStatsEnvironment : LiveStatsEnvironment
        {
            public AltavanLiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IBasketballApplicationMetadata applicationMetadata)
                : base(details, directoryPath, applicationMetadata)
            {
            }

            protected override IConfigurationReader GetDefaultsReader()
            {
                // A new reader is built on each call, with this environment and its metadata.
                return new AltavanDefaultsReader(this, ApplicationMetadata);
            }

            public override string GetLeague()
            {
                // This is the enum member's name, so the league string reads "Altavan".
                return League.Altavan.ToString();
            }
        }

        /// <summary>
        /// The Altavan defaults, with the Altavan feature configuration as the default one; a remote
        /// feature configuration, when enabled, replaces it once loaded.
        /// </summary>
        private sealed class AltavanDefaultsReader : AltavanDefaultEnvironmentConfigReader
        {
            public AltavanDefaultsReader(LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata)
                : base(environment, applicationMetadata)
            {
                // The base constructor has already run at this point, so this entry overwrites any
                // default it set for that key. The value depends on the application type as well
                // as the league.
                DefaultValues[nameof(EnvironmentConfiguration.FeatureConfiguration)] =
                    GetDefaultFeatureConfiguration(League.Altavan, applicationMetadata.ApplicationType);
            }
        }
    }
}
