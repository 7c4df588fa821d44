/*
 * Fills in the CefSharp bootstrapper for the basketball desktops. It registers the shared
 * basketball services in Autofac and swaps in a remote feature configuration when one is enabled.
 * It resolves the aggregators and hub broadcasters so they are built before use. It then opens a
 * maximised WPF window whose only content is a Chromium browser on the UI address. A splash screen
 * is shown first and closed once that window appears, and the browser reloads when the computer
 * resumes. Derived programs choose the default license type and can add work in OnRun.
 */
using System;
using System.IO;
using System.Windows;
using Autofac;
using CefSharp.Wpf;
using Microsoft.Win32;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.FeatureConfiguration;
using QuadeTra.LiveStats.CefSharp;
using ILiveStatsEnvironmentSwitcher = QuadeTra.LiveStats.Configuration.Environments.ILiveStatsEnvironmentSwitcher;
using QuadeTra.LiveStats.DesktopBase.AspNet.CefSharp;
using Shared = QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Start of the basketball desktops: the OWIN host of the hubs and API, shown in an embedded
    /// browser window. The programs supply the splash image, the error windows, the environment
    /// factory and their own registrations.
    /// </summary>
    public abstract class BootstrapperBase : CefSharpBootstrapperBase<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
    {
        /// <summary>
        /// Set when the splash is shown and closed from CreateCefSharpWindow. It may be null there,
        /// so the close is null-conditional.
        /// </summary>
        private SplashScreen splashScreen;

        /// <summary>
        /// Both constructors end here; the second only wraps the profile path into command-line
        /// options.
        /// </summary>
        protected BootstrapperBase(IBasketballApplicationMetadata applicationMetadata, CommandLineOptions commandLineOptions)
            : base(applicationMetadata, commandLineOptions)
        {
        }

        /// <summary>
        /// For a program that works out the profile folder itself.
        /// </summary>
        protected BootstrapperBase(IBasketballApplicationMetadata applicationMetadata, string profileFolderPath)
            : this(applicationMetadata, new CommandLineOptions { ProfilePath = profileFolderPath })
        {
        }

        protected override string LogFileName => "StatsCapture.Log";

        protected override string LiveStreamLogFileName => "StatsCapture-LiveStream.log";

        /// <summary>
        /// Read from GameManager on each access, so it reflects whichever fixture is active when
        /// the base class asks.
        /// </summary>
        protected override string ActiveFixtureId => GameManager.ActiveFixtureId;

        /// <summary>
        /// The enum's zero value, unless a program overrides it.
        /// </summary>
        protected virtual DefaultLicenseType DefaultLicenseType => default;

        /// <summary>
        /// Runs once the API is up and the window is open.
        /// </summary>
        protected virtual void OnRun()
        {
        }

        /// <summary>
        /// The order matters: the default license type is set before the base start work, and the
        /// program's OnRun runs only after it.
        /// </summary>
        protected override void RunAfterApiStart()
        {
            DefaultLicenseProvider.SetDefaultLicenseType(DefaultLicenseType);
            base.RunAfterApiStart();
            OnRun();
        }

        protected override void ConfigureContainer(ContainerBuilder builder, Startup startModel)
        {
            // Several modules receive Environment or Environment.Configuration as they stand when
            // the container is configured.
            builder.RegisterModule(new Shared.LiveStatsEnvironmentRegistrationModule(Environment));
            builder.RegisterModule(new GlobalConfigManagerRegistrationModule(Environment.ConfigDirectoryPath));
            builder.RegisterModule(new LicensingRegistrationModule(Environment.Configuration));
            builder.RegisterModule(new Shared.StatisticianNetworkRegistrationModule(Environment.Configuration));
            builder.RegisterModule(new PlayByPlayRegistrationModule());
            builder.RegisterModule(new SupportAggregatorsRegistrationModule());
            builder.RegisterModule(new WebApiRegistrationModule());

            // The services of the hubs, as the basketball servers register them; the programs' modules
            // that follow replace what they register again.
            builder.RegisterModule(new Shared.EventStreamSubscribersRegistrationModule());
            builder.RegisterModule(new Shared.PreMatchTestsRegistrationModule(Environment));
            builder.RegisterModule(new Shared.ScoreboardInterfaceRegistrationModule(Environment));
            builder.RegisterModule(new Shared.ReportingServiceRegistrationModule());
            builder.RegisterModule(new Shared.GameServicesRegistrationModule(Environment));
            // The services written for Microsoft.Extensions.Logging log through the program's logger.
            builder.RegisterGeneric(typeof(Shared.MicrosoftLoggerWrapper<>)).As(typeof(Microsoft.Extensions.Logging.ILogger<>)).SingleInstance();
        }

        /// <summary>
        /// A remote feature configuration, when enabled and reachable, replaces the configured one
        /// and is saved with the environment.
        /// </summary>
        protected override void OnConfigurationLoaded()
        {
            // When the remote URL gives nothing back, the configured feature set stays as it is
            // and nothing is saved.
            if (Environment.Configuration.RemoteFeatureConfigurationEnabled)
            {
                var featureConfiguration = FeatureConfigurationProvider.GetFeatureConfiguration(Environment.Configuration.RemoteFeatureConfigurationUrl);
                if (featureConfiguration != null)
                {
                    Environment.Configuration.SetFeatureConfiguration(featureConfiguration);
                    Environment.SaveConfiguration();
                }
            }

            // Runs after the swap, so the base class sees the remote feature configuration.
            base.OnConfigurationLoaded();
        }

        protected override void DisplaySplashScreen()
        {
            // The splash image is chosen from the environment type. Show(false) keeps the splash
            // open until CreateCefSharpWindow closes it.
            splashScreen = new SplashScreen(GetSplashScreenImageAsset(Environment.Details.Type));
            splashScreen.Show(false);
        }

        protected override void RegisterEnvironmentSwitcher(ContainerBuilder builder)
        {
            // The running Application itself is the switcher, so the program's Application class
            // must implement ILiveStatsEnvironmentSwitcher or this cast throws.
            builder.RegisterInstance((ILiveStatsEnvironmentSwitcher)Application.Current).As<ILiveStatsEnvironmentSwitcher>();
        }

        protected override void RegisterMetadata(ContainerBuilder builder)
        {
            // One shared metadata instance, resolvable by every interface it implements.
            builder.RegisterInstance(ApplicationMetadata).AsImplementedInterfaces().SingleInstance();
        }

        protected override Autofac.Module GetEventStreamSubscriberRegistrationModule()
        {
            // This is the unqualified module, not the Shared one registered in ConfigureContainer.
            return new EventStreamSubscribersRegistrationModule();
        }

        protected override string GetProfilePathDirectory()
        {
            return ApplicationMetadata.ProfilePathDirectory;
        }

        protected override string GetStaticFilesDirectoryPath()
        {
            // The UI files are expected in a UI folder beside the program's binaries.
            return Path.Combine(AppContext.BaseDirectory, "UI");
        }

        /// <summary>
        /// Resolving the read-model aggregators builds them, so they follow the event streams from
        /// the start.
        /// </summary>
        protected override void StartGlobalAggregators()
        {
            Container.Resolve<ExistingGamesReadModelAggregator>();
            Container.Resolve<MatchReadModelAggregator>();
            Container.Resolve<GameSetupReadModelAggregator>();
            Container.Resolve<InVenueFeedReadModelAggregator>();
            Container.Resolve<MatchWarehouseReadModelAggregator>();
        }

        protected override void StartSignalRBroadcasters()
        {
            // Like the aggregators, these are resolved only so that they are created; the results
            // are not kept here.
            Container.Resolve<InVenueFeedHubBroadcaster>();
            Container.Resolve<GameSetupHubBroadcaster>();
            Container.Resolve<ReportingHubBroadcaster>();
            Container.Resolve<MatchHubBroadcaster>();
            Container.Resolve<ScoreboardHubBroadcaster>();
            Container.Resolve<InstantMessagingHubBroadcaster>();
        }

        protected override void InitializeCefSharp()
        {
            // The remote debugging port comes from the environment configuration and may be
            // absent.
            InitializeCefSharp(GetStaticFilesDirectoryPath(), Environment.Configuration.CefRemoteDebuggingPortNumber);
        }

        protected override void InitializeCefSharp(string staticFilesDirectoryPath, int? debugPortNumber)
        {
            CefSharpInitializer.Initialize(staticFilesDirectoryPath, debugPortNumber);
        }

        /// <summary>
        /// The main window holds the browser on the UI address; the splash screen closes once it is
        /// shown.
        /// </summary>
        protected override void CreateCefSharpWindow(int port)
        {
            // The browser has no context menu and uses a request handler that watches its
            // subprocesses; its address is built from the given port.
            var browser = new ChromiumWebBrowser
            {
                MenuHandler = CefSharpInitializer.GetNoopContextMenuHandler(),
                RequestHandler = new CefSubprocessWatcherRequestHandler(),
                Address = GetUiAddress(port)
            };

            var window = new Window
            {
                Title = ApplicationMetadata.ApplicationDisplayName,
                WindowState = WindowState.Maximized,
                Content = browser
            };

            // Set as MainWindow before showing, because OnPowerModeChanged finds the browser
            // through Application.Current.MainWindow.
            Application.Current.MainWindow = window;
            window.Show();
            browser.Focus();
            // TimeSpan.Zero closes the splash at once, without a fade.
            splashScreen?.Close(TimeSpan.Zero);
        }

        protected override void BindOnPowerModeChanged()
        {
            // The typed private handler is what subscribes, and it forwards to the overridable
            // one.
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
        }

        /// <summary>
        /// After the computer resumes, the browser in the main window reloads its page.
        /// </summary>
        protected override void OnPowerModeChanged(object sender, object e)
        {
            // Only a resume reloads the browser. Suspend, status changes and any other argument
            // type do nothing.
            if (!(e is PowerModeChangedEventArgs args) || args.Mode != PowerModes.Resume)
            {
                return;
            }

            // The browser is a UI object, so the reload is marshalled onto the application's
            // dispatcher. If the main window holds anything other than the browser, nothing
            // happens.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                if (Application.Current.MainWindow?.Content is ChromiumWebBrowser browser)
                {
                    browser.Reload();
                }
            });
        }

        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // The cast to object selects the overridable overload. Without it, this call would
            // pick this same method and recurse.
            OnPowerModeChanged(sender, (object)e);
        }
    }
}
