/*
 * Specialises the basketball environment for this app: it reports League.Altavel as its league
 * name and supplies a DefaultEnvironmentConfigurationReader bound to itself as the source of
 * default configuration values.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    internal class LiveStatsEnvironment : Basketball.Configuration.LiveStatsEnvironment {
        public LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IBasketballApplicationMetadata applicationMetadata) : base(details, directoryPath, applicationMetadata) { }

        public override string GetLeague() => League.Altavel.ToString();
        protected override IConfigurationReader GetDefaultsReader() => new DefaultEnvironmentConfigurationReader(this);
    }
}
