using Autofac;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations
{
    public class HubsRegistrationModule : HubsRegistrationModuleBase
    {
        public HubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup) : base(configuration, startup)
        {
            
        }

        protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
        {
            builder
                .RegisterType<AltavelFoulTracker>()
                .As<IFoulTracker>()
                .As<IPlayerEjectionCalculator>();

            builder.RegisterType<AltavelFreeThrowSuggestionCalculator>().As<IFreeThrowSuggestionCalculator>();
            
            builder.RegisterType<AltavelDefaultReportingConfiguration>().As<IDefaultReportingConfiguration>();
            
            builder.RegisterType<AltavelLegacyScoringStatsCalculator>().As<ScoringStatisticsCalculatorBase>();

            builder.RegisterType<AltavelFixtureActionConfiguration>().AsImplementedInterfaces().SingleInstance();

            if (Startup.OverrideWithMeltaniaRules)
            {
                builder.RegisterType<MeltaniaFixtureConfiguration>().As<Hubs.Match.Configuration.FixtureConfiguration>().As<Configuration.FixtureConfiguration>().SingleInstance();
            }
            else
            {
                builder.Register(c => AltavelFixtureConfiguration(c)).As<Hubs.Match.Configuration.FixtureConfiguration>().As<Configuration.FixtureConfiguration>().SingleInstance();
            }

            builder.RegisterType<AltavelDefaultGameRulesService>().As<IDefaultGameRulesService>().SingleInstance();
            builder.RegisterType<ApplicationErrorDataProvider>().As<IApplicationErrorDataProvider>();
            builder.RegisterType<ApplicationScreenShotProvider>().As<IApplicationScreenShotProvider>();
        }

        private AltavelFixtureConfiguration AltavelFixtureConfiguration(IComponentContext context)
        {
            return new AltavelFixtureConfiguration(Configuration.FeatureConfiguration);
        }
    }
}
