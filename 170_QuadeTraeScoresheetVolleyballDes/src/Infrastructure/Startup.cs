/*
 * Configures the desktop app's dependency container and web pipeline on top of the shared startup
 * base. Container setup keeps the base registrations and adds the WPF Application as the
 * environment switcher, plus the auto-updater and reporting modules. Pipeline setup initializes
 * CefSharp with the UI folder and the configured remote debugging port, and serves static files
 * from the UI and Assets folders under the application base directory. It also subscribes to power
 * mode changes so the browser reloads after the system resumes.
 */
using System;
using System.IO;
using Autofac;
using CefSharp;
using CefSharp.Wpf;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.DependencyRegistrations;
using QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure;
using QuadeTra.LiveStats.CefSharp;
using QuadeTra.LiveStats.Configuration.Environments;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.FileProviders;
using Microsoft.Win32;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure
{
    public class Startup : StartupBase
    {
        public Startup(LiveStatsEnvironment environment, string profilePath, DesktopBase.ServerConfig configuration) : base(environment, profilePath, configuration)
        {
        }

        protected override void ConfigureContainer(ContainerBuilder builder)
        {
            // The base registrations run first; in Autofac a later registration of the same
            // service becomes the default, so the ones below can override base ones.
            base.ConfigureContainer(builder);

            builder.RegisterInstance(System.Windows.Application.Current).As<IApplicationEnvironmentSwitcher>();
            builder.RegisterModule(new AutoUpdaterRegistrationModule(Environment));
            builder.RegisterModule(new ReportingRegistrationModule());
        }

        protected override void InitializeCefSharpAndStaticFiles(IApplicationBuilder app)
        {
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;

            var uiPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "UI");
            var assetsPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Assets");

            CefSharpInitializer.Initialize(uiPath, Environment.Configuration.CefRemoteDebuggingPortNumber);
            var uiFileProvider = new PhysicalFileProvider(uiPath);
            var assetFileProvider = new PhysicalFileProvider(assetsPath);
            var uiStaticFiles = new StaticFileOptions { FileProvider = uiFileProvider, ServeUnknownFileTypes = true };
            var assetStaticFiles = new StaticFileOptions { FileProvider = assetFileProvider, ServeUnknownFileTypes = true };
            // UI files are matched before assets, so a path found in both folders is served from
            // UI. ServeUnknownFileTypes lets files with unmapped extensions be served as well.
            app.UseStaticFiles(uiStaticFiles);
            app.UseStaticFiles(assetStaticFiles);
        }
        
        /// <summary>
        /// Reloads only on resume, and only when the current main window's content is a
        /// ChromiumWebBrowser; any other power event or window is ignored.
        /// </summary>
        private static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode != PowerModes.Resume)
            {
                return;
            }

            if (!(System.Windows.Application.Current?.MainWindow?.Content is ChromiumWebBrowser browser))
            {
                return;
            }

            browser.Reload();
        }
    }
}
