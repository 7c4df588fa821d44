/*
 * Registers the scoreboard interface services with Autofac, but only when the environment
 * configuration enables the scoreboard interface; otherwise only the base module's registrations
 * run. Discovery finds scoreboard hosts from the LAN IPs given by IpsProvider together with the
 * hostname resolver. The interface controller and the state service are shared singletons. The
 * clock and score aggregators are built per lifetime scope by factory methods that read the
 * feature and environment configuration held by this module.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration.Decryptors;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.LocalStorage.LiveScoreboard;
using QuadeTra.LiveStats.Aggregation.V2;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    using IActiveFixtureProvider = QuadeTra.LiveStats.Basketball.ScoreboardInterface.IActiveFixtureProvider;
    using ScoreAggregator = QuadeTra.LiveStats.Basketball.ScoreboardInterface.ScoreAggregator;
    using ScoreboardInterfaceConfiguration = QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.ScoreboardInterfaceConfiguration;

    [ExcludeFromCodeCoverage]
    internal sealed class ScoreboardInterfaceRegistrationModule : Module
    {
        #region Constants

        private const string ScoreHubHostnamePrefix = "scorehub";

        #endregion

        #region Fields

        private readonly FeatureConfiguration _featureConfiguration;
        private readonly EnvironmentConfiguration _configuration;

        #endregion

        #region Constructor

        public ScoreboardInterfaceRegistrationModule(FeatureConfiguration featureConfiguration, EnvironmentConfiguration environmentConfiguration)
        {
            _featureConfiguration = featureConfiguration;
            _configuration = environmentConfiguration;
        }
        #endregion

        protected override void Load(ContainerBuilder builder)
        {
            //if scoreboard feature is enabled
            if(_configuration.IsScoreboardInterfaceEnabled)
            {
                builder.RegisterType<IpsProvider>().AsImplementedInterfaces();
                // Both providers use Autofac's default instance-per-dependency lifetime, so each
                // resolve builds a new one. Each new ActiveFixtureProvider subscribes to
                // GameOpening, and Autofac disposes it, which unsubscribes it, when its owning
                // scope ends.
                builder.RegisterType<ActiveFixtureProvider>().AsImplementedInterfaces();
                builder.Register(ScoreboardDiscoveryService).AsSelf().AsImplementedInterfaces();
                builder.RegisterType<HostnameResolver>().AsImplementedInterfaces();
                // A single controller is shared by every consumer in the container, including the
                // state service built below.
                builder.RegisterType<ScoreboardInterfaceController<BasketballScoreboardModel>>().AsImplementedInterfaces().SingleInstance();

                // Each lifetime scope gets its own clock and score aggregator, reused within that
                // scope.
                builder.Register(ClockAggregator).AsSelf().InstancePerLifetimeScope();
                builder.Register(ScoreAggregator).AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();

                // Registered only by its interfaces, so consumers must resolve an interface type
                // rather than ScoreboardInterfaceConfiguration itself.
                builder.Register(ScoreboardInterfaceConfiguration).AsImplementedInterfaces();

                builder.RegisterType<ScoreConnectInstallationController>().AsImplementedInterfaces().SingleInstance();
                builder.Register(CreateScoreboardStateService)
                    .AsImplementedInterfaces()
                    .SingleInstance();
            }
            // base.Load runs whether or not the scoreboard interface is enabled.
            base.Load(builder);
        }

        /// <summary>
        /// Resolves the logger, controller and live-scoreboard settings repository from the
        /// container. The ScoreboardConfig is built from the Zalvimex settings and two
        /// DecryptCipher values, then wrapped with Options.Create so the service receives it as
        /// IOptions.
        /// </summary>
        private IScoreboardStateService CreateScoreboardStateService(IComponentContext context)
        {
            return new ScoreboardStateService(
                context.Resolve<ILogger<ScoreboardStateService>>(),
                context.Resolve<IScoreboardInterfaceController<BasketballScoreboardModel>>(),
                context.Resolve<ILiveScoreboardSettingsRepository>(),
                Options.Create(new ScoreboardConfig(
                    _configuration.ZalvimexCloudUrl,
                    _configuration.ZalvimexLocalUrl,
                    _configuration.ZalvimexPortNumber,
                    _configuration.ZalvimexDelay,
                    _configuration.ZalvimexChannel,
                    DecryptCipher.Decrypt(14),
                    DecryptCipher.Decrypt(15))));
        }

        private ScoreboardInterfaceConfiguration ScoreboardInterfaceConfiguration(IComponentContext context)
        {
            var environmentConfiguration = _configuration;
            return new ScoreboardInterfaceConfiguration(_featureConfiguration, environmentConfiguration.IsScoreboardInterfaceEnabled);
        }

        /// <summary>
        /// Static because it needs no module state: it combines the scorehub prefix with the IP
        /// provider and hostname resolver registered above.
        /// </summary>
        private static ScoreboardDiscoveryService ScoreboardDiscoveryService(IComponentContext context)
        {
            return new ScoreboardDiscoveryService(
                ScoreHubHostnamePrefix,
                context.Resolve<IIpsProvider>(),
                context.Resolve<IHostnameResolver>()
            );
        }

        // ReSharper disable once InconsistentNaming
        private ClockAggregator ClockAggregator(IComponentContext context)
        {
            // The final argument is the feature configuration's AutomaticClockEnabled flag; all
            // other dependencies come from the container.
            return new ClockAggregator(
                context.Resolve<IEventStreamSubscriber>(),
                context.Resolve<IScoreboardInterfaceReader<BasketballScoreboardModel>>(),
                context.Resolve<ICommandSender>(),
                context.Resolve<IActiveFixtureProvider>(),
                context.Resolve<IGameStateAggregator>(),
                _featureConfiguration.ScoreboardInterfaceConfiguration.AutomaticClockEnabled);
        }

        private ScoreAggregator ScoreAggregator(IComponentContext context)
        {
            var scoreboardInterfaceConfiguration = _featureConfiguration.ScoreboardInterfaceConfiguration;
            // The score feed flag needs both the environment switch and the feature's
            // ScoreFeedEnabled; for example, an environment with the interface on but
            // ScoreFeedEnabled false passes false. The configured second counts are converted with
            // Seconds(), followed by a fixed 1.Seconds() value.
            return new ScoreAggregator(context.Resolve<IEventStreamSubscriber>(),
                context.Resolve<ScoreService>(),
                context.Resolve<IScoreboardInterfaceReader<BasketballScoreboardModel>>(),
                context.Resolve<IActiveFixtureProvider>(),
                context.Resolve<ICommandSender>(),
                _configuration.IsScoreboardInterfaceEnabled && scoreboardInterfaceConfiguration.ScoreFeedEnabled,
                scoreboardInterfaceConfiguration.ScoreMismatchNotificationsEnabled,
                scoreboardInterfaceConfiguration.TimeToRaiseScoreMismatchSeconds.Seconds(),
                scoreboardInterfaceConfiguration.TimeToRaiseScoreStatusChangeOnMismatchSeconds.Seconds(),
                1.Seconds(),
                context.Resolve<IEventBackwardsResolver>());
        }
    }
}
