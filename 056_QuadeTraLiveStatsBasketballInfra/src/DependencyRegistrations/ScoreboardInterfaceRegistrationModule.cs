/*
 * Registers the scoreboard interface components, but only when the feature configuration holds a
 * ScoreboardInterfaceConfiguration with InterfaceEnabled set; otherwise the module adds nothing.
 * The discovery service and both aggregators are built by factory methods. The aggregators read
 * their switches and timeouts from the environment configuration each time they are resolved. The
 * controller is one shared instance, the aggregators live per lifetime scope, and registrations
 * without a lifetime get Autofac's default of a new instance per dependency.
 */
using Autofac;

using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Utils.Extensions;

using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using IActiveFixtureProvider = QuadeTra.LiveStats.Basketball.ScoreboardInterface.IActiveFixtureProvider;
using IEventStreamSubscriber = QuadeTra.LiveStats.Aggregation.V2.IEventStreamSubscriber;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public class ScoreboardInterfaceRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment _environment;

        /// <summary>
        /// Passed to the discovery service as the hostname prefix it looks for.
        /// </summary>
        private const string ScoreHubHostnamePrefix = "scorehub";

        public ScoreboardInterfaceRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // If FeatureConfiguration is null the ?. yields null and the branch is skipped; the
            // factories below dereference this configuration without null checks and are
            // registered only inside this branch.
            if (_environment.Configuration.FeatureConfiguration?.ScoreboardInterfaceConfiguration != null &&
                _environment
                    .Configuration.FeatureConfiguration.ScoreboardInterfaceConfiguration.InterfaceEnabled)
            {
                builder.RegisterType<IpsProvider>()
                    .AsImplementedInterfaces();

                builder.RegisterType<ActiveFixtureProvider>()
                    .AsImplementedInterfaces();
                // Registered both as itself and as its interfaces, so it can be resolved by
                // either.
                builder.Register(ScoreboardDiscoveryService)
                    .AsSelf()
                    .AsImplementedInterfaces();
                builder.RegisterType<HostnameResolver>()
                    .AsImplementedInterfaces();

                // Single instance, so every resolve of its interfaces shares one controller.
                builder.RegisterType<ScoreboardInterfaceController<BasketballScoreboardModel>>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                // One clock aggregator per lifetime scope; requests inside the same scope share
                // it.
                builder.Register(ClockAggregator)
                    .AsSelf()
                    .InstancePerLifetimeScope();
                builder.Register(ScoreAggregator)
                    .AsSelf()
                    .AsImplementedInterfaces()
                    .InstancePerLifetimeScope();

                builder.RegisterType<Hubs.ScoreboardInterface.ScoreboardInterfaceConfiguration>()
                    .AsImplementedInterfaces();
            }

            base.Load(builder);
        }

        /// <summary>
        /// Static because it needs only the constant prefix and resolved services.
        /// </summary>
        private static ScoreboardDiscoveryService ScoreboardDiscoveryService(IComponentContext context)
        {
            return new ScoreboardDiscoveryService(ScoreHubHostnamePrefix, context.Resolve<IIpsProvider>(), context.Resolve<IHostnameResolver>());
        }

        /// <summary>
        /// The automatic clock switch is read when the aggregator is resolved, not when the module
        /// loads.
        /// </summary>
        private ClockAggregator ClockAggregator(IComponentContext context)
        {
            return new ClockAggregator(
                context.Resolve<IEventStreamSubscriber>(),
                context.Resolve<IScoreboardInterfaceReader<BasketballScoreboardModel>>(),
                context.Resolve<ICommandSender>(),
                context.Resolve<IActiveFixtureProvider>(),
                context.Resolve<IGameStateAggregator>(),
                _environment.Configuration.FeatureConfiguration.ScoreboardInterfaceConfiguration.AutomaticClockEnabled);
        }

        private ScoreboardInterface.ScoreAggregator ScoreAggregator(IComponentContext context)
        {
            var scoreboardConfiguration = _environment.Configuration.FeatureConfiguration.ScoreboardInterfaceConfiguration;
            // The score feed flag is true only when both ScoreFeedEnabled and InterfaceEnabled are
            // set. The two configured timeouts are whole seconds passed through Seconds(); for
            // example a TimeToRaiseScoreMismatchSeconds of 10 becomes 10.Seconds(). The
            // 1.Seconds() argument is fixed, not configurable.
            return new ScoreboardInterface.ScoreAggregator(
                context.Resolve<IEventStreamSubscriber>(),
                context.Resolve<ScoreCalculation.ScoreService>(),
                context.Resolve<IScoreboardInterfaceReader<BasketballScoreboardModel>>(),
                context.Resolve<IActiveFixtureProvider>(),
                context.Resolve<ICommandSender>(),
                scoreboardConfiguration.ScoreFeedEnabled && scoreboardConfiguration.InterfaceEnabled,
                scoreboardConfiguration.ScoreMismatchNotificationsEnabled,
                scoreboardConfiguration.TimeToRaiseScoreMismatchSeconds.Seconds(),
                scoreboardConfiguration.TimeToRaiseScoreStatusChangeOnMismatchSeconds.Seconds(),
                1.Seconds(),
                context.Resolve<IEventBackwardsResolver>());
        }
    }
}
