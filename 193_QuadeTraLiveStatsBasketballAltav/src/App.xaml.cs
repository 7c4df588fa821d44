/*
 * Runs the WPF desktop application. On startup it parses the command line, stops if another
 * instance is already running, hooks global exception and assembly-resolve handlers, works out a
 * profile folder and hands start-up to a Bootstrapper. Switching environment closes every window
 * and disposes the bootstrapper on the UI thread, then starts a new copy of the executable with
 * the change switch and the target environment switch, and shuts this process down. OnExit
 * disposes any bootstrapper still held and unhooks both handlers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Autofac;
using CommandLine;
using QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.CefSharp;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.Logging;
using Application = System.Windows.Application;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ILiveStatsEnvironmentSwitcher
    {
        /// <summary>
        /// Always passed first in the relaunch arguments, followed by one of the three environment
        /// switches below.
        /// </summary>
        private const string ChangeEnvironmentSwitch = "--ce";

        private const string ProdEnvironmentSwitch = "--prod";

        private const string TestEnvironmentSwitch = "--test";

        private const string UatEnvironmentSwitch = "--uat";

        /// <summary>
        /// Static, so it is created once per process, when the App type is first used.
        /// </summary>
        private static readonly SingleInstanceChecker SingleInstanceChecker =
            new SingleInstanceChecker(ApplicationMetadata.Instance.ApplicationDisplayName, true);

        /// <summary>
        /// Assigned in OnStartup and set back to null after disposal during an environment switch,
        /// so OnExit disposes it at most once.
        /// </summary>
        private Bootstrapper bootstrapper;

        public void SwitchEnvironment(EnvironmentType environmentType)
        {
            // Relies on OnStartup having already created the bootstrapper.
            if (bootstrapper.Environment.Details.Type == environmentType)
                // Already in the requested environment. No need to switch.
            {
                return;
            }

            string environmentSwitch;
            // Only these three environment types have a switch, so any other value throws before
            // any window is closed and the running app is untouched.
            switch (environmentType)
            {
                case EnvironmentType.Production:
                    environmentSwitch = ProdEnvironmentSwitch;

                    break;
                case EnvironmentType.Uat:
                    environmentSwitch = UatEnvironmentSwitch;

                    break;
                case EnvironmentType.Test:
                    environmentSwitch = TestEnvironmentSwitch;

                    break;
                default:
                    {
                        throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null);
                    }
            }

            // Invoke runs the block synchronously on the UI thread, because windows can only be
            // closed by the thread that owns them and this method may be called from elsewhere.
            Dispatcher.Invoke(
                () =>
                    {
                        // Close all existing windows prior to instantiating the new process
                        foreach (Window w in Windows)
                        {
                            w.Close();
                        }

                        // Finish shutdown before instantiating the new process.
                        bootstrapper.Dispose();
                        // Cleared so that OnExit's null-conditional dispose does not dispose it a
                        // second time.
                        bootstrapper = null;
                    });

            // Instantiate new process with environment switch
            Process.Start(Process.GetCurrentProcess().MainModule.FileName, string.Format("{0} {1}", ChangeEnvironmentSwitch, environmentSwitch));

            // The new process is already running when shutdown is queued; for Uat it was started
            // with the arguments "--ce --uat".
            Dispatcher.Invoke(new Action(Shutdown));
        }

        protected override void OnStartup(StartupEventArgs args)
        {
            base.OnStartup(args);

            var options = new CommandLineOptions();
            // With no arguments, the defaults of a fresh CommandLineOptions are used.
            if (args != null && args.Args.Any())
            {
                Parser.Default.ParseArguments(() => options, args.Args);
            }

            // Returning here leaves the handlers unhooked and the bootstrapper null, which OnExit
            // tolerates.
            if (!EnsureSingleAppInstanceRunning(options))
            {
                return; // App is couldn't start because only one instance is expected to run
            }

            // Hooked only once the single-instance check has passed, and removed again in OnExit.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            AppDomain.CurrentDomain.AssemblyResolve += CefSharpInitializer.Resolver;

            var profileFolderPath = GetProfilePath(options);

            bootstrapper = new Bootstrapper(ApplicationMetadata.Instance, profileFolderPath);
            var startup = options.GetStartup();
            bootstrapper.Start(startup);
        }

        private static string GetProfilePath(CommandLineOptions options)
        {
            var profileFolderPath = options.ProfilePath;
            // The fallback is LocalApplicationData\QuadeTra\<ApplicationId>, one profile folder per
            // application id.
            if (String.IsNullOrWhiteSpace(profileFolderPath))
            {
                // The fallback is one folder per application id under
                // LocalApplicationData\QuadeTra.
                profileFolderPath = Path.Combine(
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.LocalApplicationData), "QuadeTra",
                    ApplicationMetadata.Instance.ApplicationId);
            }

            // CommandLineParser adds extra quotes to the profile path when it starts with
            // a double quote (I suspect this happens when a double-quoted path also ends
            // with a double-quote, and ending up with double double-quotes confuses the
            // parser).
            // The following code is to remove the erroneous extra double-quotes inserted by
            // the CommandLineParser.
            if (profileFolderPath.Length >= 2 && profileFolderPath[0] == '\"')
            {
                // Drops the first and last character without checking that the last one is a
                // quote, so "C:\Stats" wrapped in quotes (10 characters) becomes Substring(1, 8),
                // which is C:\Stats; the length guard keeps a lone quote unchanged.
                profileFolderPath = profileFolderPath.Substring(1, profileFolderPath.Length - 2);
            }

            return profileFolderPath;
        }

        private static bool EnsureSingleAppInstanceRunning(CommandLineOptions args)
        {
            // A process whose options report a change of environment skips the check, because the
            // process that launched it may still be running at that moment.
            if (!args.ChangingEnvironment &&
                !SingleInstanceChecker.IsTheOnlyInstance())
            {
                MessageBox.Show(
                    string.Format(
                        "An instance of {0} is already running!",
                        ApplicationMetadata.Instance.ApplicationDisplayName));
                // Shutdown is requested here, but OnStartup still has to return on its own, which
                // is why the result is checked.
                Current.Shutdown();

                return false;
            }

            return true;
        }

        protected override void OnExit(ExitEventArgs args)
        {
            // Null if startup stopped at the single-instance check or after an environment switch.
            bootstrapper?.Dispose();

            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
            AppDomain.CurrentDomain.AssemblyResolve -= CefSharpInitializer.Resolver;

            base.OnExit(args);
        }

        private void Application_DispatcherUnhandledException(
            object sender,
            System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            // Dispatcher exceptions are always treated as non-terminating, so the error window is
            // shown.
            HandleException(args.Exception, false);
        }

        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed as object, so it is cast before being passed on.
            HandleException((Exception)args.ExceptionObject, args.IsTerminating);
        }

        private static void HandleException(Exception e, bool isTerminating)
        {
            // Every unhandled exception is logged, whether or not the process is terminating.
            LoggerManager.GetLogger<App>().Error(e, "Unhandled exception.");

            // The modal error window is shown only when the process will keep running.
            if (!isTerminating)
            {
                var errorDetails = $"Error details: {Environment.NewLine}{e.Message}";
                var errorWindow = new StartupErrorWindow(
                    "Unhandled exception. Please check the configuration and try again or ask support for help.",
                    errorDetails);

                errorWindow.ShowDialog();
            }
        }
    }
}
