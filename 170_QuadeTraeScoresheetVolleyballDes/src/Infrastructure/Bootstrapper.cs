/*
 * Adapts the shared desktop bootstrapper to this Windows app by supplying the pieces the base
 * class asks for. These are starting the web host, the error windows for configuration that fails
 * to load or lacks keys, the splash screen, the startup object and the environment factory. The
 * base class decides when each hook runs; this class only builds and shows the objects.
 */
using System.Windows;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure;
using QuadeTra.LiveStats.Configuration.Environments;
using EnvironmentConfiguration = QuadeTra.eScoresheet.Volleyball.Configuration.EnvironmentConfiguration;
using LiveStatsEnvironmentFactory = QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.Environment.LiveStatsEnvironmentFactory;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure
{
    public class Bootstrapper : BootstrapperBase
    {
        public Bootstrapper(IApplicationMetadata applicationMetadata) : base(applicationMetadata)
        {
        }

        protected override async System.Threading.Tasks.Task InitializeWebHost()
        {
            // Passing default gives CancellationToken.None, so this start cannot be cancelled.
            await WebHost.StartAsync(default);
        }

        protected override void HandleConfigurationLoadError()
        {
            Application.Current.MainWindow = new StartupErrorWindow(ApplicationMetadata.ApplicationDisplayName,
                error: "Error loading configuration",
                details: "Failed to load configuration for the application, ensure that the configuration file is well formed.");
            // ShowDialog blocks until the user closes the window, unlike the missing-keys case,
            // which uses a non-blocking Show.
            Application.Current.MainWindow.ShowDialog();
        }

        protected override void HandleMissingConfigurationKeysError(string[] missingConfigurationKeys)
        {
            Application.Current.MainWindow = new ConfigurationErrorWindow(missingConfigurationKeys);
            Application.Current.MainWindow.Show();
        }

        protected override void ShowSplashScreen()
        {
            // The configured source is relative to the Assets folder, e.g. a value of splash.png
            // gives Assets/splash.png.
            var splashScreenSource = $"Assets/{AppConfig.AppStartupConfig.SplashScreenSource}";
            var splashScreen = new SplashScreen(splashScreenSource);
            // autoClose is true, so the splash closes itself once the application has loaded;
            // topMost is false, so it does not stay above other windows.
            splashScreen.Show(true, false);
        }

        protected override StartupBase CreateDesktopStartup()
        {
            return new Startup(Environment, ProfileFolderPath, ServerConfig);
        }

        protected override LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration> CreateEnvironmentFactory()
        {
            return new LiveStatsEnvironmentFactory(ApplicationMetadata);
        }
    }
}
