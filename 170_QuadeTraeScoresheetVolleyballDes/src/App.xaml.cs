/*
 * Starts the WPF application. It reads command-line options and league.json to set the league, and
 * stops when another instance is already running unless the options mark an environment change. It
 * then hooks unhandled-exception logging and creates a Bootstrapper for the chosen environment.
 * Switching environment closes every window, disposes the bootstrapper, relaunches the executable
 * with the target environment as arguments, and shuts this process down.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure;
using QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.LiveStats.CefSharp;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.Logging;
using Microsoft.Extensions.Configuration;
using Key = System.Windows.Input.Key;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows
{
    public partial class App : IApplicationEnvironmentSwitcher
    {
        private Bootstrapper? _bootstrapper;

        /// <summary>
        /// A new checker is built on every access, keyed by the application display name.
        /// </summary>
        private static SingleInstanceChecker SingleInstanceChecker =>
            new(ApplicationMetadata.Instance.ApplicationDisplayName, true);

        public async Task SwitchEnvironmentAsync(EnvironmentType environmentType)
        {
            // Asking for the current environment does nothing. The null-forgiving operator assumes
            // startup has finished; before that the call throws.
            if (_bootstrapper!.Environment.Details.Type == environmentType)
            {
                return;
            }

            var envTypeArgument = CommandLineOptions.GetEnvironmentTypeArg(environmentType);

            // Windows and the bootstrapper belong to the UI thread, so they are torn down through
            // the dispatcher.
            await Dispatcher.InvokeAsync(() =>
            {
                foreach (Window window in Windows)
                {
                    window.Close();
                }

                _bootstrapper!.Dispose();
                _bootstrapper = null;
            });

            // The new process is started while this one is still alive, and only then is Shutdown
            // requested.
            System.Diagnostics.Process.Start(
                System.Diagnostics.Process.GetCurrentProcess().MainModule!.FileName,
                $"-ce -env {envTypeArgument}");

            await Dispatcher.InvokeAsync(Shutdown);
        }

        /// <summary>
        /// Because this is async void, an exception thrown after the await does not reach a caller;
        /// it goes to the dispatcher's unhandled-exception path.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs args)
        {
            base.OnStartup(args);

            var options = CommandLineOptions.FromCommandLineArguments(args?.Args);

            // This runs before the handlers are attached. A missing league.json (not optional) or
            // an unsupported league throws without being logged here.
            SetLeague(options);

            if (!EnsureSingleAppInstanceRunning(options.ChangingEnvironment))
            {
                // EnsureSingleAppInstanceRunning has already requested shutdown in this case.
                return;
            }

            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            CefSharpAssemblyResolver.Initialize();

            var environmentType = GetEnvironmentType(options);

            await StartBootstrapperAsync(environmentType);
        }

        protected override void OnExit(ExitEventArgs args)
        {
            // Null when shutdown follows a rejected second instance or an environment switch that
            // cleared it.
            _bootstrapper?.Dispose();
            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
            CefSharpAssemblyResolver.Shutdown();

            base.OnExit(args);
        }

        private async Task StartBootstrapperAsync(EnvironmentType? environmentType)
        {
            _bootstrapper = new Bootstrapper(ApplicationMetadata.Instance);
            await _bootstrapper.Start(environmentType);
        }

        private static bool EnsureSingleAppInstanceRunning(bool isChangingEnvironment)
        {
            if (isChangingEnvironment
                || SingleInstanceChecker.IsTheOnlyInstance())
            {
                return true;
            }

            MessageBox.Show("An instance of Volleyball eScoresheet is already running!");
            Current.Shutdown();

            return false;
        }

        private void Application_DispatcherUnhandledException(
            object sender,
            System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            // Dispatcher exceptions always show the error window. Handled is left unchanged.
            HandleException(args.Exception, false);
        }

        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            HandleException((Exception)args.ExceptionObject, args.IsTerminating);
        }

        private static void HandleException(Exception e, bool isTerminating)
        {
            LoggerManager.GetLogger<App>().Error(e, "Unhandled exception.");

            // A terminating app-domain exception is only logged, since the process is ending and
            // no dialog is shown.
            if (isTerminating)
            {
                return;
            }

            var errorDetails = $"Error details: {Environment.NewLine}{e.Message}";
            var errorWindow = new StartupErrorWindow(
                ApplicationMetadata.Instance.ApplicationDisplayName,
                "Unhandled exception. Please check the configuration and try again or ask support for help.",
                errorDetails);
            errorWindow.ShowDialog();
        }

        private static EnvironmentType GetEnvironmentType(CommandLineOptions options)
        {
            // Keys held during startup override the command line. They are checked in the order P,
            // T, U, so holding P and T gives Production.
            EnvironmentType? environmentType = 
                Keyboard.IsKeyDown(Key.P)
                    ? EnvironmentType.Production
                    : Keyboard.IsKeyDown(Key.T)
                        ? EnvironmentType.Test
                        : Keyboard.IsKeyDown(Key.U)
                            ? EnvironmentType.Uat
                            : null;

            // Falls back to the command-line value, then to the enum's default (zero) member.
            return environmentType ?? options.GetEnvironmentType() ?? default(EnvironmentType);
        }

        public VolleyballLeague GetVolleyballLeague(string league)
        {
            // The match is exact and case-sensitive, so "Altavan" throws.
            return league switch
            {
                "altavan" => VolleyballLeague.Altavan,
                "international" => VolleyballLeague.International,
                _ => throw new Exception($"League {league} is not supported"),
            };
        }

        private void SetLeague(CommandLineOptions commandLineOptions)
        {
            var config = new ConfigurationBuilder()
                .SetBasePath(Environment
                 .CurrentDirectory)
                .AddJsonFile($"league.json", optional: false, reloadOnChange: true)
                .Build().Get<LeagueConfig>();

            // A non-empty league on the command line takes precedence over the file's value.
            AppConfig.League = string.IsNullOrEmpty(commandLineOptions.League)
                ? GetVolleyballLeague(config.League)
                : commandLineOptions.GetVolleyballLeague();
        }
    }
}
