/*
 * Supplies the app-specific pieces that BootstrapperBase calls into: how startup and configuration
 * errors are shown, which splash image fits each environment, the default license type, the
 * environment factory and the extra Autofac modules. ConfigureContainer runs the base
 * registrations first and then adds this app's modules, several of them built from the current
 * environment's configuration or the profile folder path. OnRun runs the base run and then
 * resolves the in-venue feed activator from the built container.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Autofac;
using QuadeTra.LiveStats.Basketball;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.WinDesktop;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Configuration.Environments;
using CommandLineOptions = QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.CommandLineOptions;
using InfrastructureRegistrationModule = QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations.InfrastructureRegistrationModule;
using SignalRHubsRegistrationModule = QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations.SignalRHubsRegistrationModule;
using DataWarehouseRegistrationModule = QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations.DataWarehouseRegistrationModule;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class Bootstrapper : BootstrapperBase {
        public Bootstrapper(IBasketballApplicationMetadata applicationMetadata, CommandLineOptions commandLineOptions) : base(applicationMetadata, commandLineOptions) { }


        /// <summary>
        /// Shown modally with ShowDialog, so the call blocks until the user closes the window; the
        /// window also becomes the application's MainWindow.
        /// </summary>
        protected override void DisplayStartupError(string errorMessage, string errorDetails) {
            Application.Current.MainWindow = new ErrorWindowFactory().CreateStartupErrorWindow(errorMessage, errorDetails);
            Application.Current.MainWindow.ShowDialog();
        }

        /// <summary>
        /// Maps each environment to a relative asset path; Production, Uat and Test are the only
        /// values accepted, and any other value throws NotSupportedException naming the value.
        /// </summary>
        protected override string GetSplashScreenImageAsset(EnvironmentType environmentType) {
            switch (environmentType) {
                case EnvironmentType.Production:
                    return "Assets\\fls_splashscreen.jpg";
                case EnvironmentType.Uat:
                    return "Assets\\fls_splashscreen_uat.jpg";
                case EnvironmentType.Test:
                    return "Assets\\fls_splashscreen_test.jpg";
                default:
                    throw new NotSupportedException($"Unexpected environment type encountered: {environmentType}.");
            }
        }

        protected override DefaultLicenseType DefaultLicenseType =>
            Basketball.Hubs.Licensing.DefaultLicenseType.Altavel;

        /// <summary>
        /// Unlike the startup error window, this one is shown modelessly with Show, so the method
        /// returns while the window stays open as MainWindow.
        /// </summary>
        protected override void DisplayConfigurationError(IEnumerable<string> missingConfigurationKeys) {
            Application.Current.MainWindow = new ErrorWindowFactory().CreateConfigurationErrorWindow(missingConfigurationKeys);
            Application.Current.MainWindow.Show();
        }

        /// <summary>
        /// The factory creates this app's LiveStatsEnvironment subclass, which supplies the league
        /// name and the default configuration reader.
        /// </summary>
        protected override LiveStatsEnvironmentFactoryBase<Basketball.Configuration.LiveStatsEnvironment, Basketball.Configuration.EnvironmentConfiguration> CreateEnvironmentFactory() => new LiveStatsEnvironmentFactory();

        /// <summary>
        /// Base registrations go first; in Autofac a later registration of the same service takes
        /// precedence by default, so the order of these modules decides which implementation gets
        /// resolved.
        /// </summary>
        protected override void ConfigureContainer(ContainerBuilder builder, Startup startModel) {
            base.ConfigureContainer(builder, startModel);

            builder.RegisterModule(new InfrastructureRegistrationModule(Environment.Configuration));
            builder.RegisterModule(new SignalRHubsRegistrationModule(Environment.Configuration, startModel));
            // After the hubs module, whose hub scan would replace the update hub this module builds.
            builder.RegisterModule(new AutoUpdaterRegistrationModule(ApplicationMetadata, Environment));
            builder.RegisterModule(new Basketball.Infrastructure.ALTAVEL.DependencyRegistrations.BoxScoreRegistrationModule());
            builder.RegisterModule(new ReportingServiceRegistrationModule());
            builder.RegisterModule(new DataWarehouseRegistrationModule(Environment.Configuration));
            builder.RegisterModule(new LocalStorageRegistrationModule(Environment.Configuration));
            builder.RegisterModule(new DataTransferRegistrationModule(ProfileFolderPath));
            builder.RegisterModule(new Basketball.Infrastructure.DependencyRegistrations.RemoteDataStoreRegistrationModule(Environment.Configuration));
            builder.RegisterModule(new Basketball.Infrastructure.DependencyRegistrations.InVenueFeedRegistrationModule(Environment.Configuration));
        }

        protected override void OnRun() {
            base.OnRun();
            SetupTvFeedAutoStart();
        }

        /// <summary>
        /// The resolved instance is not kept; resolving it is what constructs the activator, so its
        /// setup runs only once the container exists.
        /// </summary>
        private void SetupTvFeedAutoStart() {
            Container.Resolve<Basketball.Infrastructure.AutoInVenueFeedActivator>();
        }
    }
}
