using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class LiveStatsEnvironmentFactory : LiveStatsEnvironmentFactoryBase<Configuration.LiveStatsEnvironment, EnvironmentConfiguration> {
        public override Configuration.LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath) =>
            new LiveStatsEnvironment(details, environmentDirectoryPath, ApplicationMetadata.Instance);
    }
}
