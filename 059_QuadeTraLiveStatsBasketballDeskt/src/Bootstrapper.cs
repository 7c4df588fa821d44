/*
 * Registers the basketball desktop app's dependency-injection modules from the Configure hooks it
 * overrides on BootstrapperBase, and supplies the Startup and the environment configuration reader
 * factory. The feature configuration field is state shared between hooks. ConfigureFeatures
 * replaces it, and the modules built in ConfigureServices and ConfigureAutoUpdater receive
 * whichever instance the field holds when that hook runs. Many hooks cast Environment to
 * LiveStatsEnvironmentBase to reach its Configuration and ApplicationMetadata, and that cast
 * throws InvalidCastException for any other environment type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Basketball.DesktopApp.Modules;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Features;
using QuadeTra.LiveStats.DesktopBase;
using AutoUpdaterRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.AutoUpdaterRegistrationModule;
using DataTransferRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.DataTransferRegistrationModule;
using DataWarehouseRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.DataWarehouseRegistrationModule;
using GameLifecycleModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.GameLifecycleModule;
using GlobalConfigManagerRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.GlobalConfigManagerRegistrationModule;
using InfrastructureRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.InfrastructureRegistrationModule;
using InstantMessagingRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.InstantMessagingRegistrationModule;
using InVenueFeedRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.InVenueFeedRegistrationModule;
using LicensingRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.LicensingRegistrationModule;
using ReportingServiceRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.ReportingServiceRegistrationModule;
using ScoreboardInterfaceRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.ScoreboardInterfaceRegistrationModule;
using SignalRHubsRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.SignalRHubsRegistrationModule;
using StatisticianNetworkRegistrationModule = QuadeTra.LiveStats.Basketball.DesktopApp.Modules.StatisticianNetworkRegistrationModule;
using DefaultEnvironmentConfigurationReaderBase = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfigurationReaders.DefaultEnvironmentConfigurationReaderBase;

namespace QuadeTra.LiveStats.Basketball.DesktopApp
{
    [ExcludeFromCodeCoverage]
    internal sealed class Bootstrapper : BootstrapperBase<League>
    {
        /// <summary>
        /// Starts as a default-constructed instance, so the field is not null before
        /// ConfigureFeatures assigns it.
        /// </summary>
        private FeatureConfiguration _featureConfiguration = new FeatureConfiguration();

        public Bootstrapper(BootstrapperSettings<League> bootstrapperSettings, CancellationTokenSource appCancellation, IApplicationMetadata applicationMetadata)
                : base(bootstrapperSettings, appCancellation, applicationMetadata)
        {
        }

        protected override void ConfigureServices()
        {
            // This module and the DataWarehouse, InVenueFeed and ScoreboardInterface modules
            // receive the current _featureConfiguration reference. If ConfigureFeatures later
            // reassigns the field, modules already constructed keep the old instance.
            RegisterModule(new AppRegistrationModule(Environment, Environment.League, _featureConfiguration));
            RegisterModule(new StatisticianNetworkRegistrationModule(Environment));
            RegisterModule(new DataWarehouseRegistrationModule(((LiveStatsEnvironmentBase)Environment).Configuration, _featureConfiguration));
            RegisterModule(new InVenueFeedRegistrationModule(Environment, _featureConfiguration));
            RegisterModule(new DataTransferRegistrationModule(Environment.League));
            
            // TimeZoneInfo.Local is evaluated when this method runs, so the reporting module gets
            // the machine's local time zone as it stands at registration.
            RegisterModule(new ReportingServiceRegistrationModule(Environment, Environment.League, BootstrapperSettings.ExecutingAssembly, TimeZoneInfo.Local));
            RegisterModule(new InstantMessagingRegistrationModule(((LiveStatsEnvironmentBase)Environment).Configuration));
            RegisterModule(new ScoreboardInterfaceRegistrationModule(_featureConfiguration, ((LiveStatsEnvironmentBase)Environment).Configuration));
            RegisterModule(new GameLifecycleModule(Environment));
        }

        protected override void ConfigureSignalR()
        {
            RegisterModule(new SignalRHubsRegistrationModule(((LiveStatsEnvironmentBase)Environment).Configuration));
        }

        protected override void ConfigureAutoUpdater()
        {
            RegisterModule(new AutoUpdaterRegistrationModule(Environment, _featureConfiguration));
        }

        protected override void ConfigureGlobalConfigurationManager()
        {
            RegisterModule(new GlobalConfigManagerRegistrationModule(((LiveStatsEnvironmentBase)Environment).Configuration, BootstrapperSettings.ProfileFolderPath, ((LiveStatsEnvironmentBase)Environment).ApplicationMetadata));
        }

        protected override void ConfigureInfrastructure()
        {
            // Here and in ConfigureLicensing the league comes from BootstrapperSettings, while the
            // other hooks read Environment.League.
            RegisterModule(new InfrastructureRegistrationModule(((LiveStatsEnvironmentBase)Environment).Configuration, ((LiveStatsEnvironmentBase)Environment).ApplicationMetadata, BootstrapperSettings.League));
        }

        protected override void ConfigureLicensing()
        {
            RegisterModule(new LicensingRegistrationModule(Environment, BootstrapperSettings.League));
        }

        protected override StartupBase CreateStartup()
        {
            // Startup is given the base class's ContainerBuilder together with the environment and
            // its application metadata.
            return new Startup(ContainerBuilder, Environment, ((LiveStatsEnvironmentBase)Environment).ApplicationMetadata);
        }

        protected override IEnvironmentConfigurationReaderFactory<League> CreateDefaultEnvironmentConfigurationReader()
        {
            return new EnvironmentConfigurationReaderFactory();
        }

        protected override void ConfigureFeatures(IFeatureConfigurationProvider featureConfigurationProvider)
        {
            var featureConfiguration = featureConfigurationProvider.GetFeatureConfiguration<FeatureConfiguration>();
            // When the provider returns null, the field falls back to the default feature
            // configuration for the current league and application type. For example, a null
            // result for Fiba yields the Fiba defaults that
            // DefaultEnvironmentConfigurationReaderBase supplies for this application type.
            _featureConfiguration = featureConfiguration ?? DefaultEnvironmentConfigurationReaderBase.GetDefaultFeatureConfiguration(Environment.League, ((LiveStatsEnvironmentBase)Environment).ApplicationMetadata.ApplicationType);
        }
    }
}
