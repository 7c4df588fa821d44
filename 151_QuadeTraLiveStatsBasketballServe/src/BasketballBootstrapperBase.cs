/*
 * Shared server bootstrapper for basketball hosts, filling in the hooks of ServerBootstrapperBase
 * with basketball log names, registrations, paths and startup work. Each subclass chooses only the
 * default license type. When configuration loads, remote feature settings can replace the local
 * ones before the base class carries on. After the API starts, it sets the default license type,
 * creates the in-venue feed activator, runs the base steps and then starts the EULA and in-venue
 * feed licence checks in the background.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Eula;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.AspNet;
using QuadeTra.LiveStats.DesktopBase.AspNet.Server;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;
using Owin;

namespace QuadeTra.LiveStats.Basketball.Server
{
    public abstract class BasketballBootstrapperBase<TEnvironment> : ServerBootstrapperBase<TEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
        where TEnvironment : LiveStatsEnvironment
    {
        protected BasketballBootstrapperBase(
            IBasketballApplicationMetadata applicationMetadata,
            CommandLineOptionsBase<Startup> commandLineOptions,
            ILiveStatsEnvironmentSwitcher environmentSwitcher)
            : base(applicationMetadata, commandLineOptions, environmentSwitcher)
        {
        }

        protected override string LogFileName => "StatsCapture.Log";
        protected override string LiveStreamLogFileName => "StatsCapture-LiveStream.log";
        protected override string ActiveFixtureId => GameManager.ActiveFixtureId;
        protected abstract DefaultLicenseType DefaultLicenseType { get; }

        /// <summary>
        /// The default license type is set before the base post-start work, so anything started
        /// there sees it. The two update methods return tasks that are not awaited, so startup
        /// continues while they run.
        /// </summary>
        protected override void RunAfterApiStart()
        {
            DefaultLicenseProvider.SetDefaultLicenseType(DefaultLicenseType);
            SetupTvFeedAutoStart();

            base.RunAfterApiStart();

            RunEulaUpdate();
            RunInVenueFeedLicenceUpdate();
        }

        protected override void StartGlobalAggregators()
        {
            CommonBasketballRegistrations.StartGlobalAggregators(Container, Environment);
        }

        protected override void StartSignalRBroadcasters()
        {
            CommonBasketballRegistrations.StartSignalRBroadcasters(Container, Environment);
        }

        /// <summary>
        /// Left empty, so this bootstrapper adds no UI static-file middleware to the OWIN pipeline.
        /// </summary>
        protected override void ExposeUiStaticFiles(IAppBuilder appBuilder)
        {
        }

        protected override void RegisterMetadata(ContainerBuilder builder)
        {
            // A single shared metadata instance is registered under every interface it implements.
            builder.RegisterInstance(ApplicationMetadata)
                .AsImplementedInterfaces()
                .SingleInstance();
        }

        protected override Module GetEventStreamSubscriberRegistrationModule()
        {
            return new EventStreamSubscribersRegistrationModule();
        }

        protected override string GetProfilePathDirectory()
        {
            return ApplicationMetadata.ProfilePathDirectory;
        }

        protected override string GetStaticFilesDirectoryPath()
        {
            // Resolves to a "UI" folder under the application base directory.
            return System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "UI");
        }

        protected override void OnConfigurationLoaded()
        {
            // When remote feature configuration is enabled, the fetched settings replace the
            // current ones and are saved. If the fetch returns null, the existing configuration
            // stays in place unchanged. The base call comes last so it sees the merged settings.
            if (Environment.Configuration.RemoteFeatureConfigurationEnabled)
            {
                var featureConfiguration = Infrastructure.FeatureConfiguration.FeatureConfigurationProvider.GetFeatureConfiguration(
                    Environment.Configuration.RemoteFeatureConfigurationUrl,
                    10);
                if (featureConfiguration != null)
                {
                    Environment.Configuration.SetFeatureConfiguration(featureConfiguration);
                    Environment.SaveConfiguration();
                }
            }

            base.OnConfigurationLoaded();
        }

        private void SetupTvFeedAutoStart()
        {
            // Only resolving the activator is needed. The container builds it, and the returned
            // instance is discarded.
            Container.Resolve<AutoInVenueFeedActivator>();
        }

        /// <summary>
        /// Runs on a thread-pool thread, and any exception is logged and not rethrown, so a failed
        /// EULA check cannot stop the server.
        /// </summary>
        private async Task RunEulaUpdate()
        {
            await Task.Run(async () =>
            {
                try
                {
                    var eula = Container.Resolve<QuadeTra.LiveStats.Basketball.Eula.Eula>();
                    await eula.CheckAndUpdateEulaContent();
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "Exception when handling EULA update");
                }
            });
        }

        /// <summary>
        /// Same pattern as RunEulaUpdate: background work whose failures are logged only.
        /// </summary>
        private async Task RunInVenueFeedLicenceUpdate()
        {
            await Task.Run(async () =>
            {
                try
                {
                    var accessLevelSyncService = Container.Resolve<AccessLevelSyncService>();
                    await accessLevelSyncService.CheckAndUpdateLicensesAsync();
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "Exception when handling In venue feed licence update");
                }
            });
        }
    }
}
