/*
 * Supplies the Altavan-specific pieces that BootstrapperBase asks for: startup and configuration
 * error windows, a splash image per environment, the default licence type, the environment factory
 * and the Autofac module list. The constructor only forwards metadata and the profile folder to
 * the base. ConfigureContainer runs the base registrations first and then adds league and desktop
 * modules, most of them built from the current Environment's configuration, so Environment must
 * already be set when it runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;
using LiveStatsEnvironment = QuadeTra.LiveStats.Basketball.Configuration.LiveStatsEnvironment;
using DataTransferRegistrationModule = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations.DataTransferRegistrationModule;
using Autofac;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure
{
    public class Bootstrapper : BootstrapperBase
    {
        public Bootstrapper(IBasketballApplicationMetadata applicationMetadata, string profileFolderPath)
            : base(applicationMetadata, profileFolderPath)
        {
        }

        protected override void DisplayStartupError(string errorMessage, string errorDetails)
        {
            // Made the MainWindow before ShowDialog so that the error dialog, not some other
            // window, is the application's main window while it is open.
            var statusWindow = new StartupErrorWindow(errorMessage, errorDetails);
            Application.Current.MainWindow = statusWindow;
            statusWindow.ShowDialog();
        }

        protected override string GetSplashScreenImageAsset(EnvironmentType environmentType)
        {
            // These are the same three environment types that App can switch between; any other
            // value throws NotSupportedException.
            switch (environmentType)
            {
                case EnvironmentType.Production:
                    // Relative asset paths, one splash image per environment.
                    return @"Assets\nls_splashscreen.jpg";
                case EnvironmentType.Uat:
                    return @"Assets\nls_splashscreen_uat.jpg";
                case EnvironmentType.Test:
                    return @"Assets\nls_splashscreen_test.jpg";
                default:
                    throw new NotSupportedException($"Unexpected environment type encountered: {environmentType}.");
            }
        }

        protected override DefaultLicenseType DefaultLicenseType => DefaultLicenseType.Altavan;

        protected override void DisplayConfigurationError(IEnumerable<string> missingConfigurationKeys)
        {
            // Shown non-modally with Show, unlike the startup error, which blocks in ShowDialog;
            // the window receives the list of missing keys.
            Application.Current.MainWindow = new ConfigurationErrorWindow(missingConfigurationKeys);
            Application.Current.MainWindow.Show();
        }

        protected override LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration> CreateEnvironmentFactory()
        {
            return new LiveStatsEnvironmentFactory();
        }


        protected override void ConfigureContainer(ContainerBuilder builder, Startup startModel)
        {
            // Base registrations come first, so in Autofac's default last-registered-wins
            // behaviour any service that these modules register again overrides the base one.
            base.ConfigureContainer(builder, startModel);
            // The league's shared infrastructure (the game repository the hubs take) under the desktop's own.
            builder.RegisterModule(new Basketball.Infrastructure.ALTAVAN.DependencyRegistrations.InfrastructureRegistrationModule(this.Environment.Configuration));
            // The unqualified module names resolve through the desktop registration namespaces
            // imported above, while the fully qualified ones come from the league infrastructure.
            builder.RegisterModule(new InfrastructureRegistrationModule(this.Environment.Configuration));
            builder.RegisterModule(new SignalRHubsRegistrationModule(this.Environment.Configuration, startModel));
            // After the hubs module, whose hub scan would replace the update hub this module builds.
            builder.RegisterModule(new AutoUpdaterRegistrationModule(this.ApplicationMetadata, this.Environment));
            builder.RegisterModule(new Basketball.Infrastructure.ALTAVAN.DependencyRegistrations.BoxScoreRegistrationModule());
            builder.RegisterModule(new ReportingServiceRegistrationModule());
            builder.RegisterModule(new DataWarehouseRegistrationModule(this.Environment.Configuration));
            builder.RegisterModule(new Basketball.Infrastructure.DependencyRegistrations.RemoteDataStoreRegistrationModule(this.Environment.Configuration));
            builder.RegisterModule(new Basketball.Infrastructure.DependencyRegistrations.InVenueFeedRegistrationModule(this.Environment.Configuration));
            builder.RegisterModule(new TvFeedRegistrationModule(this.Environment.Configuration));
            builder.RegisterModule(new LocalStorageRegistrationModule(this.Environment.Configuration));
            // The only module here built from the local profile folder rather than the environment
            // configuration.
            builder.RegisterModule(new DataTransferRegistrationModule(this.ProfileFolderPath));
        }
    }
}
