using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    internal class LiveStatsEnvironment : Configuration.LiveStatsEnvironment {
        public LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IApplicationMetadata applicationMetadata) : base(details, directoryPath, applicationMetadata) { }

        protected override IConfigurationReader GetDefaultsReader() => new DefaultEnvironmentConfigurationReader(this);
    }
}
