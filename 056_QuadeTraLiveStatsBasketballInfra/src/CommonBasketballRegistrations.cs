/*
 * Central Autofac wiring for basketball. ConfigureContainer adds environment, global configuration
 * and feature modules to a builder. After the container is built, StartGlobalAggregators and
 * StartSignalRBroadcasters resolve aggregators and hub broadcasters so that they are created at
 * startup. The resolved instances are discarded, so these calls matter only for the construction
 * they trigger. Components tied to the scoreboard interface are resolved only when the feature
 * configuration enables it.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public static class CommonBasketballRegistrations
    {
        /// <summary>
        /// Method to create instances of aggregators running globally for the local instance, not bound to virtual environments, 
        /// like singleton aggregators for basketball desktop.
        /// </summary>
        public static void StartGlobalAggregators(IContainer container, LiveStatsEnvironment environment)
        {
            // Each Resolve here is made only to construct the component; the returned value is not
            // kept.
            container.Resolve<ExistingGamesReadModelAggregator>();
            container.Resolve<MatchReadModelAggregator>();
            container.Resolve<GameSetupReadModelAggregator>();
            container.Resolve<InVenueFeedReadModelAggregator>();
            container.Resolve<MatchWarehouseReadModelAggregator>();

            // A null FeatureConfiguration or ScoreboardInterfaceConfiguration counts as disabled,
            // and then ClockAggregator is not created.
            var isScoreboardInterfaceEnabled = environment.Configuration.FeatureConfiguration?.ScoreboardInterfaceConfiguration?.InterfaceEnabled == true;

            if (isScoreboardInterfaceEnabled)
            {
                container.Resolve<ClockAggregator>();
            }
        }

        /// <summary>
        /// Method to create instances of SignalR hub broadcasters.
        /// </summary>
        public static void StartSignalRBroadcasters(IContainer container, LiveStatsEnvironment environment)
        {
            container.Resolve<InVenueFeedHubBroadcaster>();
            container.Resolve<GameSetupHubBroadcaster>();
            container.Resolve<ReportingHubBroadcaster>();
            container.Resolve<MatchHubBroadcaster>();
            container.Resolve<ScoreboardHubBroadcaster>();
            container.Resolve<InstantMessagingHubBroadcaster>();

            // Uses the same null-as-disabled check as StartGlobalAggregators, so the clock
            // aggregator and this broadcaster are switched on by the same setting.
            var isScoreboardInterfaceEnabled = environment.Configuration.FeatureConfiguration?.ScoreboardInterfaceConfiguration?.InterfaceEnabled == true;

            if (isScoreboardInterfaceEnabled)
            {
                container.Resolve<ScoreboardInterfaceHubBroadcaster>();                
            }
        }

        /// <summary>
        /// Works on the builder, so it has to run before the container exists. The two Start
        /// methods above need the built container.
        /// </summary>
        public static void ConfigureContainer(ContainerBuilder builder, LiveStatsEnvironment environment,
            string profileFolderPath)
        {
            builder.RegisterModule(new LiveStatsEnvironmentRegistrationModule(environment));
            // Registers GlobalConfigurationManager as one shared instance under all its
            // interfaces, with profileFolderPath supplied as its string constructor argument.
            builder.RegisterType<QuadeTra.LiveStats.Configuration.GlobalConfigurationManager>().WithParameter(new TypedParameter(typeof(string), profileFolderPath)).AsImplementedInterfaces().SingleInstance();
            builder.RegisterModule(new InVenueFeedRegistrationModule(environment.Configuration));
            builder.RegisterModule(new SupportAggregatorsRegistrationModule());
            builder.RegisterModule(new PlayByPlayRegistrationModule());
            builder.RegisterModule(new LicensingRegistrationModule(environment.Configuration));
            builder.RegisterModule(new StatisticianNetworkRegistrationModule(environment.Configuration));
            builder.RegisterModule(new PreMatchTestsRegistrationModule(environment));
            builder.RegisterModule(new ScoreboardInterfaceRegistrationModule(environment));
            builder.RegisterModule(new RemoteDataStoreRegistrationModule(environment.Configuration));
            builder.RegisterModule(new ReportingServiceRegistrationModule());
            builder.RegisterModule(new DataWarehouseRegistrationModule(environment.Configuration));
            builder.RegisterModule(new GameServicesRegistrationModule(environment));
        }
    }
}
