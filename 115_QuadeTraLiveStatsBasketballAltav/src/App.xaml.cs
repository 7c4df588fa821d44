/*
 * Starts the desktop application: OnStartup parses the command-line arguments and stops early if
 * another instance is running, unless this launch is an environment change. It then hooks the
 * unhandled-exception handler, initialises the CefSharp resolver, and builds and starts the
 * Bootstrapper. OnExit disposes the bootstrapper and undoes those hooks. Environment switches go
 * to EnvironmentSwitcher together with this application and the current bootstrapper.
 */
using System;
using System.Windows;
using QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Configuration.Environments;
using CommandLineOptions = QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.CommandLineOptions;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.Logging;
using QuadeTra.LiveStats.CefSharp;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : ILiveStatsEnvironmentSwitcher {
        /// <summary>
        /// Stays null when startup returns early for a duplicate instance, which is why OnExit
        /// disposes it through a null check.
        /// </summary>
        private Bootstrapper bootstrapper;
        private static readonly SingleInstanceChecker SingleInstanceChecker = new SingleInstanceChecker(ApplicationMetadata.Instance.ApplicationDisplayName);
        public void SwitchEnvironment(EnvironmentType environmentType) {
            EnvironmentSwitcher.SwitchEnvironment(environmentType,this,bootstrapper);
        }

        protected override void OnStartup(StartupEventArgs args) {
            base.OnStartup(args);

            var commandLineOptions = CommandLineOptions.FromCommandLineArguments(args?.Args);
            if (EnsureSingleAppInstanceRunning(commandLineOptions) is false) {
                return;
            }

            AppDomain.CurrentDomain.UnhandledException += GlobalExceptionHandler<ErrorWindowFactory>.UnhandledExceptionHandler;
            
            CefSharpAssemblyResolver.Initialize();

            bootstrapper = new Bootstrapper(ApplicationMetadata.Instance, commandLineOptions);
            bootstrapper.Start(commandLineOptions.GetStartup());
        }

        private static bool EnsureSingleAppInstanceRunning(CommandLineOptions args) {
            // A launch flagged as ChangingEnvironment passes without consulting the checker; any
            // other launch passes only if the checker reports this as the only instance.
            if (args.ChangingEnvironment || SingleInstanceChecker.IsTheOnlyInstance()) {
                return true;
            }

            MessageBox.Show("An instance of ALTAVEL LiveStats is already running!");
            // Shuts down with exit code 2; returning false makes OnStartup stop before any handler
            // or bootstrapper is set up.
            Current.Shutdown(2);
            return false;
        }

        protected override void OnExit(ExitEventArgs args) {
            bootstrapper?.Dispose();

            AppDomain.CurrentDomain.UnhandledException -= GlobalExceptionHandler<ErrorWindowFactory>.UnhandledExceptionHandler;
            CefSharpAssemblyResolver.Shutdown();
            base.OnExit(args);
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args) {
            GlobalExceptionHandler<ErrorWindowFactory>.HandleException(args.Exception, false);
        }
    }

    public class ErrorWindowFactory : ErrorWindowFactoryBase {
        public ErrorWindowFactory() : base(ApplicationMetadata.Instance) { }
    }
}
