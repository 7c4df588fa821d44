/*
 * Registers the scoreboard interface services only when the configuration has a scoreboard
 * interface section with InterfaceEnabled set; otherwise the module adds nothing. When the feature
 * is on, it wires discovery of scoreboard hosts by a fixed host name prefix and the scoreboard
 * controller as a singleton. It also registers clock and score aggregators, one per lifetime
 * scope, which subscribe to the event stream named "UiStream" and read the scoreboard through
 * IScoreboardInterfaceReader. The aggregator factories read flags and timings from the same
 * configuration section.
 */
using Autofac;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Utils;
using global::LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using TimeSpanExtensions = QuadeTra.LiveStats.Utils.Extensions.TimespanExtensions;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class ScoreboardInterfaceRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment environment;
        /// <summary>
        /// The host name prefix passed to the discovery service.
        /// </summary>
        private const string ScoreHubHostnamePrefix = "scorehub";

        public ScoreboardInterfaceRegistrationModule(LiveStatsEnvironment environment)
        {
            this.environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The null-conditional check covers a missing feature section; the factories below use
            // this section without null checks and depend on this guard.
            if (environment.Configuration.FeatureConfiguration?.ScoreboardInterfaceConfiguration != null
                && environment.Configuration.FeatureConfiguration.ScoreboardInterfaceConfiguration.InterfaceEnabled)
            {
                builder.RegisterType<IpsProvider>()
                    .AsImplementedInterfaces();

                builder.RegisterType<ActiveFixtureProvider>()
                    .AsImplementedInterfaces();

                builder.Register(ScoreboardDiscoveryService)
                    .AsSelf();

                builder.RegisterType<HostnameResolver>()
                    .AsImplementedInterfaces();

                // A single instance, so every consumer of its interfaces shares one controller.
                // RegisterGameManager resolves it optionally, so the game manager still works when
                // this block is skipped.
                builder.RegisterType<ScoreboardInterfaceController<BasketballScoreboardModel>>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

                // Registered only as itself, so consumers must ask for the ClockAggregator type
                // directly.
                builder.Register(ClockAggregator)
                    .AsSelf()
                    .InstancePerLifetimeScope();
                
                builder.Register(ScoreAggregator)
                    .AsSelf().AsImplementedInterfaces()
                    .InstancePerLifetimeScope();
            }

            base.Load(builder);
        }

        private static ScoreboardDiscoveryService ScoreboardDiscoveryService(IComponentContext context)
        {
            return new ScoreboardDiscoveryService(
                ScoreHubHostnamePrefix,
                context.Resolve<IIpsProvider>(),
                context.Resolve<IHostnameResolver>());
        }

        private ClockAggregator ClockAggregator(IComponentContext context)
        {
            // The automatic clock flag is read when the aggregator is built, which happens once
            // per lifetime scope.
            return new ClockAggregator(context.ScopedResolve<IEventStreamSubscriber>("UiStream"),
                context.Resolve<IScoreboardInterfaceReader<BasketballScoreboardModel>>(),
                context.Resolve<ICommandSender>(),
                context.Resolve<IActiveFixtureProvider>(),
                environment.Configuration.FeatureConfiguration.ScoreboardInterfaceConfiguration.AutomaticClockEnabled);
        }

        private ScoreboardInterface.ScoreAggregator ScoreAggregator(IComponentContext context)
        {
            var configuration = environment.Configuration.FeatureConfiguration.ScoreboardInterfaceConfiguration;

            return new ScoreboardInterface.ScoreAggregator(context.ScopedResolve<IEventStreamSubscriber>("UiStream"),
                context.Resolve<ScoreCalculation.ScoreService>(),
                context.Resolve<IScoreboardInterfaceReader<BasketballScoreboardModel>>(),
                context.Resolve<IActiveFixtureProvider>(),
                context.Resolve<ICommandSender>(),
                configuration.ScoreFeedEnabled && configuration.InterfaceEnabled,
                configuration.ScoreMismatchNotificationsEnabled,
                TimeSpanExtensions.Seconds(configuration.TimeToRaiseScoreMismatchSeconds),
                TimeSpanExtensions.Seconds(configuration.TimeToRaiseScoreStatusChangeOnMismatchSeconds),
                TimeSpanExtensions.Seconds(1));
        }
    }
}
