using Autofac;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations
{
    /// <summary>
    /// Registers the league-specific rules, fouls, free throws, reporting and scoring calculators.
    /// </summary>
    public class HubsRegistrationModule : HubsRegistrationModuleBase
    {
        public HubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
            : base(configuration, startup)
        {
        }

        protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
        {
            builder.RegisterType<AltavanFixtureActionConfiguration>()
                .AsImplementedInterfaces().SingleInstance();

            // One fixture configuration object serves both FixtureConfiguration types, so both
            // resolve to the same singleton.
            builder.Register(AltavanFixtureConfiguration)
                .As<Hubs.Match.Configuration.FixtureConfiguration>().As<Configuration.FixtureConfiguration>().SingleInstance();

            // Singletons: the rule defaults and fixture action settings carry no per-game state
            // here.
            builder.RegisterType<AltavanDefaultGameRulesService>()
                .As<IDefaultGameRulesService>().SingleInstance();

            // The same foul tracker answers both foul tracking and player ejection, with a new
            // instance per resolve.
            builder.RegisterType<AltavanFoulTracker>()
                .As<IFoulTracker>()
                .As<IPlayerEjectionCalculator>();

            builder.RegisterType<AltavanFreeThrowSuggestionCalculator>()
                .As<IFreeThrowSuggestionCalculator>();

            builder.RegisterType<AltavanDefaultReportingConfiguration>().As<IDefaultReportingConfiguration>();

            // Lead changes are counted without treating a tie as a lead change.
            builder.RegisterType<TieNotAsALeadChangeCalculator>()
                .As<ScoringStatisticsCalculatorBase>();

            builder.RegisterType<ApplicationErrorDataProvider>()
                .As<IApplicationErrorDataProvider>();

            builder.RegisterType<ApplicationScreenShotProvider>()
                .As<IApplicationScreenShotProvider>();
        }

        /// <summary>
        /// Built from the feature configuration held when the container is set up; later feature
        /// changes are not seen by this singleton.
        /// </summary>
        private AltavanFixtureConfiguration AltavanFixtureConfiguration(IComponentContext context)
        {
            return new AltavanFixtureConfiguration(Configuration.FeatureConfiguration);
        }
    }
}
