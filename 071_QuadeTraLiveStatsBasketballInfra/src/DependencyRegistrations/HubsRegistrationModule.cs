/*
 * Adds this league's registrations to the shared hubs module: license options, the fixture
 * configuration, the game ruleset provider, foul tracking, free-throw suggestions, lead-change
 * counting and screenshots. The ruleset provider is a single instance registered for all its
 * interfaces. The fixture configuration is built from that provider's default ruleset, so both
 * describe the same rules. The feature flags come from the environment configuration handed to the
 * constructor, read through the base class's Configuration property.
 */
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
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Authentication;
using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations
{
    public class HubsRegistrationModule : HubsRegistrationModuleBase
    {
        public HubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
            : base(configuration, startup)
        {
        }

        protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
        {
            // Wraps a license configuration with the TV-feed override turned on in
            // IOptions<LicenseConfig>, created once for the whole container.
            builder.Register(_ => Microsoft.Extensions.Options.Options.Create(new LiveStats.Licensing.Models.LicenseConfig(overrideTvFeedToEnabled: true))).SingleInstance();
            // Resolves IGameRulesetProvider when first needed and turns its default ruleset into
            // the global FixtureConfiguration. SingleInstance keeps that first result for the
            // container's lifetime.
            builder.Register(context => ApplicationSupportHub.CreateGlobalRules(context.Resolve<IGameRulesetProvider>().GetDefaultGameRuleset()))
                .As<Hubs.Match.Configuration.FixtureConfiguration>().SingleInstance();

            // The league's rules are the Altavan ruleset; the remote feature flags override
            // compensation fouls and empty period insertion.
            builder.Register(_ => new DefaultGameRulesetProvider(new Rulesets.Defaults.Altavan.LiveStatsRuleset(), Configuration.FeatureConfiguration?.EnableCompensationFouls, Configuration.FeatureConfiguration?.IsEmptyPeriodInsertionEnabled))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<FoulTypesProvider>().As<IFoulTypesProvider>().SingleInstance();
            builder.RegisterType<GameRulesetAggregator>().AsAggregator();
            // Registered as every interface it implements, sharing one instance.
            builder.RegisterType<EventV1BackwardsResolver>().AsImplementedInterfaces().SingleInstance();

            // One registration serves two interfaces. No lifetime is given, so Autofac's default
            // creates a new instance per resolve, and the two services are not the same object.
            builder.RegisterType<FoulTracker>()
                .As<IFoulTracker>()
                .As<IPlayerEjectionCalculator>();

            // Supplies the league's own calculator whenever IFreeThrowSuggestionCalculator is
            // requested.
            builder.RegisterType<AltavanFreeThrowSuggestionCalculator>()
                .As<IFreeThrowSuggestionCalculator>();

            builder.RegisterType<TieNotAsALeadChangeCalculator>()
                .As<ScoringStatisticsCalculatorBase>();

            builder.RegisterType<ApplicationScreenShotProvider>()
                .As<IApplicationScreenShotProvider>();
        }
    }
}
