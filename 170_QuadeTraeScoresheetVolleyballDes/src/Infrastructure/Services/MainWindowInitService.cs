/*
 * Hosted service that, when the host starts, builds a window around an embedded Chromium browser,
 * makes it the application's main window, and points the browser at the local web host's port.
 * When the auto-updater is enabled outside development, it also starts an update check. All this
 * work runs synchronously inside StartAsync, which returns a completed task either way; any
 * exception is logged and shuts the application down. StopAsync does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.Logging;
using Microsoft.Extensions.Hosting;
using CefSharp.Wpf;
using QuadeTra.LiveStats.CefSharp;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using Microsoft.Extensions.Configuration;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.Services
{
    public class MainWindowInitService : IHostedService
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<MainWindowInitService>();
        
        private readonly IAutoUpdater _autoUpdater;
        private readonly LiveStatsEnvironment _environment;

        public MainWindowInitService(
            LiveStatsEnvironment environment,
            IAutoUpdater autoUpdater)
        {
            _environment = environment;
            _autoUpdater = autoUpdater;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                ShowMainAppWindowAndCheckForUpdates();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to start the CefSharpBootstrap service. Exiting application...");
                // Because the exception is caught here, a startup failure ends the app rather than
                // reaching the host.
                System.Windows.Application.Current.Shutdown();
            }

            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        private void ShowMainAppWindowAndCheckForUpdates()
        {
            var browser = CreateChromiumWebBrowser();
            var shell = CreateShell(browser);
            System.Windows.Application.Current.MainWindow = shell;
            shell?.Show();

            // This runs after the shell becomes MainWindow, because NavigateToIndexPage dispatches
            // through MainWindow and skips the load when MainWindow is null.
            NavigateToIndexPage(browser, _environment.Configuration.GetWebHostPort());

            // The update check runs only when configuration enables it and the metadata marks this
            // as a non-development build.
            if (_environment.Configuration.IsAutoUpdaterEnabled && !_environment.ApplicationMetadata.IsDevelopment)
            {
                _autoUpdater.CheckAndUpdate();
            }
        }

        private static ChromiumWebBrowser CreateChromiumWebBrowser()
        {
            var browser = new CefSharp.Wpf.Experimental.ChromiumWebBrowserWithTouchSupport
            {
                MenuHandler = CefSharpInitializer.GetNoopContextMenuHandler(),
                RequestHandler = new CefSubprocessWatcherRequestHandler()
            };
            
            // A load failure is only logged, with its URL, error code and text; nothing here
            // retries or reports it further.
            browser.LoadError += (sender, loadErrorEventArgs) =>
            {
                Logger.Error($"Chromium load error. Url: {loadErrorEventArgs.FailedUrl}, Code: {loadErrorEventArgs.ErrorCode}, Text: {loadErrorEventArgs.ErrorText}");
            };

            return browser;
        }

        private static Window CreateShell(IInputElement browser)
        {
            // Builds a borderless, non-resizable window that fills the primary screen's work area,
            // with its height capped at the maximized primary screen height and a floor of 768.
            var shell = new Window
            {
                WindowStyle = WindowStyle.None,
                WindowState = WindowState.Normal,
                ResizeMode = ResizeMode.NoResize,
                Left = SystemParameters.WorkArea.Left,
                Top = SystemParameters.WorkArea.Top,
                Height = SystemParameters.WorkArea.Height,
                Width = SystemParameters.WorkArea.Width,
                MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight,
                MinHeight = 768,

                Content = browser,
                Title = AppConfig.AppStartupConfig.ApplicationDisplayName
            };

            browser.Focus();

            return shell;
        }

        private static void NavigateToIndexPage(ChromiumWebBrowser browser, int port)
        {
            System.Windows.Application.Current.MainWindow
                ?.Dispatcher.Invoke(() => browser.Load($"http://localhost:{port}"));
        }
    }
}
