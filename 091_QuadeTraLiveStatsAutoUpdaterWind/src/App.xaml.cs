/*
 * Runs the updater's startup. It sets up logging, parses the command line, and shows one of two
 * windows. Invalid arguments open a window with the usage help. Valid ones are turned into
 * InstallationOptions and wired into an InstallationProcessor and view model, and the view model's
 * Start begins the update. The constructor sends three kinds of unhandled exceptions to the
 * logger. Logging must be started before the first log call in OnStartup, and OnExit shuts it down
 * again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CommandLine;
using GalaSoft.MvvmLight.Threading;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels.Impl;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Views;
using QuadeTra.Logging;
using Log4NetLoggerImplementation = QuadeTra.Logging.Log4Net.Log4NetLoggerImplementation;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner
{
    public partial class App : Application
    {
        /// <summary>
        /// Each handler only logs. None sets a Handled flag, so the runtime's default handling
        /// still follows.
        /// </summary>
        public App()
        {
            DispatcherUnhandledException += LogDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += LogUnhandledException;
            TaskScheduler.UnobservedTaskException += LogUnobservedTaskException;
        }

        protected override void OnStartup(StartupEventArgs e)
        {

            // The arguments are joined with spaces only for the log line. The parser receives the
            // original e.Args array, so quoting is lost in the log text but not in parsing.
            var args = String.Join(" ", e.Args);
            // This must run before the next line so that the startup message reaches a configured
            // logger.
            StartLogging();
            Logger.Info("Starting application with arguments: {0}", args);

            // ParseArguments fails when any required option is missing, unknown or cannot be
            // converted.
            var commandLineParseResult = Parser.Default.ParseArguments<CommandLineArguments>(e.Args);
            // Any missing required option, unknown option or unconvertible value gives NotParsed.
            var isValid = commandLineParseResult.Tag == ParserResultType.Parsed;

            if (!isValid)
            {
                Logger.Error($"Invalid Command Line Arguments supplied. Args: {args}");
                var usage = CommandLineArguments.GetUsage(commandLineParseResult);
                // No installation work is created on this path; the window only shows the raw
                // arguments and the usage text.
                Current.MainWindow = new InvalidArgumentsSuppliedView(new InvalidArgumentsViewModel(e.Args, usage));
                Current.MainWindow.Show();
            }
            else
            {
                Logger.Info("Startup arguments are valid");
                // This captures the UI dispatcher. InstallationViewModel relies on it to move
                // processor status updates onto the UI thread, so it must run before Start.
                DispatcherHelper.Initialize();
                // The two version strings are converted here. A value that parsed as a string but
                // is not a valid Version throws at this point.
                var installationOptions = InstallationOptions.FromCommandLineArguments(commandLineParseResult.Value);

                var installationProcessor = CreateInstallationProcessor(installationOptions);
                var applicationLauncher = new OwningApplicationLauncher();
                var viewModel = new InstallationViewModel(installationOptions, installationProcessor, applicationLauncher);
                Logger.Info("Launching main Installation View");
                Current.MainWindow = new InstallationView(viewModel);
                Current.MainWindow.Show();
                Logger.Info("Start update process");
                // Start is called after the window is shown, so status updates have a visible
                // window to bind to.
                viewModel.Start();

            }
        }

        private static readonly ILogger Logger = LoggerManager.GetLogger<App>();

        protected override void OnExit(ExitEventArgs e)
        {
            LoggerManager.Shutdown();
            base.OnExit(e);
        }

        private static void StartLogging()
        {
            // APP_CONFIG_FILE holds the path of the application's configuration file, and the
            // log4net logger is set up from it.
            var configPath = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE").ToString();
            LoggerManager.AddLogger(new Log4NetLoggerImplementation(configPath, true, true));
            LoggerManager.Start();
        }

        private static IInstallationProcessor CreateInstallationProcessor(InstallationOptions installationOptions)
        {
            // This is a per-user folder under local application data, for example
            // ...\AppData\Local\QuadeTra\Livestats.AutoUpdater.Windows.Runner, and it is passed to
            // the processor.
            var ourStateFolder = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "QuadeTra",
                "Livestats.AutoUpdater.Windows.Runner");
            var msiDownloader = new MsiDownloader();
            var msiInstaller = new MsiInstaller();
            var processorWatcher = new ProcessorWatcher();
            var fileSystemAccessor = new FileSystemAccessor();

            return new InstallationProcessor(ourStateFolder, installationOptions, processorWatcher, msiDownloader, msiInstaller, fileSystemAccessor);
        }

        static void LogDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "Unhandled Dispatcher Exception!");
        }

        static void LogUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object and need not be an Exception. In that case it is
            // logged through string formatting instead.
            if (e.ExceptionObject is Exception ex)
            {
                Logger.Error(ex, "Unhandled Exception!");
            }
            else
            {
                Logger.Error("Unhandled Exception! {0}", e.ExceptionObject);
            }
        }

        static void LogUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "Unobserved Task Exception!");
        }
    }
}
