/*
 * Starts the WPF application. OnStartup loads settings from config.json in the local app-data
 * folder, or uses defaults if the file is missing or unreadable. It then sets up log4net and an
 * optional Graylog logger, logs the settings, builds the Autofac container, shows the shell
 * window, wires status events and runs the auto-updater unless it is disabled. Configuration is
 * static and must be assigned before SetupLogging, because the static TryAddGraylogLogger reads
 * it. Publisher status changes go through ApplicationErrorStatusTracker, and its error flag is
 * shown as the taskbar progress state. Handlers hooked in the constructor log unhandled
 * dispatcher, app-domain and unobserved task exceptions.
 */
using Autofac;
using QuadeTra.Logging;
using QuadeTra.Logging.Gelf;
using QuadeTra.Logging.Log4Net;
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Shells;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility
{
    public partial class App : Application
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<App>();

        public static SportType SelectedSportType;

        /// <summary>
        /// Assigned in OnStartup before the container is built, and passed to IocContainerBuilder.
        /// </summary>
        public static Configuration Configuration;

        /// <summary>
        /// Every service and view used here is resolved from this container, and it is disposed in
        /// OnExit.
        /// </summary>
        private IContainer container;
        /// <summary>
        /// Kept as fields so the publisher status handler can forward updates to the tracker that
        /// StartServices subscribed to.
        /// </summary>
        private ApplicationErrorStatusTracker applicationErrorStatusTracker;
        private IPublishingService publishingService;

        public App()
        {
            // Hooked in the constructor so the handlers are already in place when OnStartup runs.
            DispatcherUnhandledException += LogDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += LogUnhandledException;
            TaskScheduler.UnobservedTaskException += LogUnobservedTaskException;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Has to come before SetupLogging, which reads the Graylog settings from the static
            // Configuration.
            Configuration = GetConfiguration(GetAppDataPath());

            SetupLogging();
            LogConfiguration(Configuration);

            container = new IocContainerBuilder().Create(Configuration);

            // The window is shown before the services are wired, and the shell's Loaded handler
            // performs the first navigation.
            CreateAndShowMainWindow();
            StartServices();

            // The update check runs last, after the window is visible and the services are wired.
            if (!Configuration.IsAutoUpdaterDisabled)
                container.Resolve<IAutoUpdater>().CheckAndUpdate();
        }

        private static void LogConfiguration(Configuration configuration)
        {
            var configurationOutput = new StringBuilder("Configuration settings:")
                .AppendLine();

            AddConfigurationSettingLine(configurationOutput, "IsAutoUpdaterDisabled", configuration.IsAutoUpdaterDisabled.ToString());
            AddConfigurationSettingLine(configurationOutput, "IsIceHockeyDisabled", configuration.IsIceHockeyDisabled.ToString());

            Logger.Notice(configurationOutput.AppendLine().ToString());
        }

        private static void AddConfigurationSettingLine(StringBuilder sb, string settingName, string value)
        {
            // Each setting starts on a new line, and "{0, -30}" left-aligns the name in 30
            // characters. For example, "IsAutoUpdaterDisabled" (21 characters) gets 9 padding
            // spaces before ": True".
            sb.AppendLine().AppendFormat("{0, -30}: {1}", settingName, value);
        }

        private static void SetupLogging()
        {
            var versionInfo = new VersionInformationProvider().GetAssemblyVersionInformation(Assembly.GetExecutingAssembly());
            // log4net reads its configuration from the application's config file, whose path comes
            // from the AppDomain's APP_CONFIG_FILE data.
            LoggerManager.AddLogger(new Log4NetLoggerImplementation(AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE").ToString(), true, true, "Log4Net"));

            // A Graylog setup failure is held as text and logged only after LoggerManager.Start,
            // so it passes through the started loggers.
            var warnMessage = TryAddGraylogLogger(versionInfo.FullVersion);

            LoggerManager.Start();

            Logger.Notice(FormatStartLogMessage(versionInfo));

            if (!string.IsNullOrEmpty(warnMessage))
                Logger.Warn(warnMessage);
        }

        private static string FormatStartLogMessage(VersionInformation versionInfo)
        {
            // The "{0,-10}" format pads each label to 10 characters so the values line up.
            var logFormat = "{0,-10}: {1}";
            var startMessage = new StringBuilder("Application starting...")
                .AppendLine()
                .AppendLine()
                .Append('=', 50).AppendLine()
                .AppendFormat("ALTAVAN LiveStats In-Arena Utility {0}", versionInfo.ReleaseVersion).AppendLine()
                .Append('=', 50).AppendLine()
                .AppendFormat(logFormat, "Version", versionInfo.FullVersion).AppendLine()
                .AppendFormat(logFormat, "Build", versionInfo.BuildVersion).AppendLine()
                .AppendFormat(logFormat, "Built at", versionInfo.BuildTimestampUtc?.ToString("R")).AppendLine()
                .ToString();

            return startMessage;
        }

        private static string TryAddGraylogLogger(string versionInformation)
        {
            try
            {
                // With no host name configured, Graylog is skipped without a warning.
                if (string.IsNullOrEmpty(Configuration.GraylogHostName))
                    return null;

                string password = DecryptUtils.Decrypt(Configuration.GraylogPassword);

                LoggerManager.AddLogger(new GelfLoggerImplementation(Configuration.GraylogHostName, Configuration.GraylogPort,
                    Configuration.GraylogUserName, password, LogLevel.Info,
                    message =>
                    {
                        message.Add("Application", "InArenaUtility");
                        message.Add("ProductGroup", "LiveStats");
                        message.Add("Version", versionInformation);
                    }));
            }
            catch (Exception ex)
            {
                // Any failure, whether in decrypting the password or creating the GELF logger,
                // becomes a returned message instead of an exception, so startup continues with
                // log4net only.
                return ex.Message;
            }
            return null;
        }

        private static string GetAppDataPath()
        {
            // Gives a path like %LOCALAPPDATA%\QuadeTra\LiveStats.ALTAVAN.InArenaUtility.
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "QuadeTra",
                "LiveStats.ALTAVAN.InArenaUtility");
        }

        private static Configuration GetConfiguration(string appDataPath)
        {
            if (!Directory.Exists(appDataPath))
                Directory.CreateDirectory(appDataPath);

            // A null result, meaning a missing or unreadable file, falls back to a default
            // Configuration.
            var config = LoadConfiguration(appDataPath) ?? new Configuration();

            // Both paths are always overwritten, so any values for them in config.json are
            // ignored.
            config.ProgramDataPath = appDataPath;
            config.LogFilePath = Path.Combine(appDataPath, "logs", "InArenaUtility.log");

            return config;
        }

        private static Configuration LoadConfiguration(string programDataPath)
        {
            var path = Path.Combine(programDataPath, "config.json");
            if (!File.Exists(path))
                return null;

            try
            {
                using (var file = new StreamReader(path))
                using (var reader = new JsonTextReader(file))
                {
                    return new JsonSerializer().Deserialize<Configuration>(reader);
                }
            }
            catch (Exception ex)
            {
                // A malformed file is logged and null is returned, so startup goes on with
                // defaults.
                Logger.Error(ex, "Failed to load configuration from file {0}. Using default configuration settings.", path);
            }
            return null;
        }

        private void CreateAndShowMainWindow()
        {
            var shell = container.Resolve<Shell>();

            // Navigation to the sports selection view is deferred until the shell has loaded.
            shell.Loaded += (x, y) => container.Resolve<RegionManager>().NavigateTo<SportsSelectionView>();
            Current.MainWindow = shell;
            Current.MainWindow.Show();
        }

        private void StartServices()
        {
            applicationErrorStatusTracker = container.Resolve<ApplicationErrorStatusTracker>();
            publishingService = container.Resolve<IPublishingService>();

            applicationErrorStatusTracker.ErrorStatusChanged += HandleApplicationErrorStatus;

            publishingService.StatusChanged += HandlePublisherStatusChanged;
        }

        private void HandlePublisherStatusChanged(object sender, PublishingServiceStatusChangedArgs e)
        {
            // One or more failing publishers counts as a publisher error.
            applicationErrorStatusTracker.UpdatePublisherStatus(e.Failing > 0);
        }

        private void HandleApplicationErrorStatus(object sender, bool errorStatus)
        {
            var status = errorStatus
                ? System.Windows.Shell.TaskbarItemProgressState.Error
                : System.Windows.Shell.TaskbarItemProgressState.None;

            // InvokeAsync runs the taskbar update on the UI thread, whichever thread raised the
            // event.
            Dispatcher?.InvokeAsync(() =>
            {
                // If the window has no TaskbarItemInfo, the status is not shown at all.
                if (Current.MainWindow?.TaskbarItemInfo != null)
                {
                    // A progress value is set together with the state so an Error state has a bar
                    // to colour, while None shows no bar.
                    Current.MainWindow.TaskbarItemInfo.ProgressValue = 99;
                    Current.MainWindow.TaskbarItemInfo.ProgressState = status;
                }
            });
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The null-conditional covers exits that happen before the container was built.
            container?.Dispose();
            base.OnExit(e);
        }

        private static void LogDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "Unhandled Dispatcher Exception!");
            // Handled is not set, so after the message box WPF's default unhandled-exception
            // handling goes on.
            MessageBox.Show(e.Exception.ToString());
        }

        private static void LogUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is not always an Exception, so other objects are logged through the
            // format argument.
            if (e.ExceptionObject is Exception ex)
            {
                Logger.Error(ex, "Unhandled Exception!");
            }
            else
            {
                Logger.Error("Unhandled Exception! {0}", e.ExceptionObject);
            }
        }

        private static void LogUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "Unobserved Task Exception!");
        }
    }
}
