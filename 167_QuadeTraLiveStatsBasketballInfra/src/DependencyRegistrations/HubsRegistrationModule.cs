/*
 * Adds this league's match-time services to the shared hub registrations: foul tracking, Fiba
 * free-throw and scoring calculators, and the game ruleset and fixture configuration built from
 * it. The ruleset is fixed when the module loads, taking into account the Meltania startup option
 * and the remote feature flags.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations
{
    public class HubsRegistrationModule : HubsRegistrationModuleBase
    {
        public HubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup) : base(configuration, startup)
        {
            
        }

        protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
        {
            // Registers a single options wrapper whose licence configuration never forces the TV
            // feed on.
            builder.Register(_ => Microsoft.Extensions.Options.Options.Create(new LiveStats.Licensing.Models.LicenseConfig(overrideTvFeedToEnabled: false))).SingleInstance();
            // Autofac's default lifetime applies here, so resolving IFoulTracker and
            // IPlayerEjectionCalculator separately yields two distinct FoulTracker instances.
            builder
                .RegisterType<FoulTracker>()
                .As<IFoulTracker>()
                .As<IPlayerEjectionCalculator>();

            builder.RegisterType<FibaFreeThrowSuggestionCalculator>().As<IFreeThrowSuggestionCalculator>();
            
            builder.RegisterType<FibaLegacyScoringStatsCalculator>().As<ScoringStatisticsCalculatorBase>();

            // The league's rules (four ten-minute periods, five fouls, bonus after four) are the Fiba
            // ruleset; the remote feature flags override compensation fouls and empty period insertion.
            // With --nbarules possession follows the Meltania rules; their jump-ball turnover stays the
            // league's own, as the older Meltania and ALTAVEL configurations had the same one.
            var ruleset = new Rulesets.Defaults.Fiba.LiveStatsRuleset();
            if (Startup.OverrideWithMeltaniaRules)
            {
                // The nested with expressions copy the ruleset and its Game part, changing only
                // PossessionHandling. All other Fiba settings are kept.
                ruleset = ruleset with { Game = ruleset.Game with { PossessionHandling = Rulesets.Models.Games.PossessionHandling.Meltania } };
            }

            // If FeatureConfiguration is null, both flags reach the provider as null. The ruleset
            // passed here is the value chosen above when the module loaded.
            builder.Register(_ => new DefaultGameRulesetProvider(ruleset, Configuration.FeatureConfiguration?.EnableCompensationFouls, Configuration.FeatureConfiguration?.IsEmptyPeriodInsertionEnabled))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<FoulTypesProvider>().As<IFoulTypesProvider>().SingleInstance();
            builder.RegisterType<GameRulesetAggregator>().AsAggregator();
            builder.RegisterType<EventV1BackwardsResolver>().AsImplementedInterfaces().SingleInstance();

            // Built once, on first resolve, from whatever default ruleset the provider returns.
            // Later changes to the provider do not reach this FixtureConfiguration.
            builder.Register(context => ApplicationSupportHub.CreateGlobalRules(context.Resolve<IGameRulesetProvider>().GetDefaultGameRuleset())).As<FixtureConfiguration>().SingleInstance();

            builder.RegisterType<ApplicationScreenShotProvider>().As<IApplicationScreenShotProvider>();
        }
    }
}
