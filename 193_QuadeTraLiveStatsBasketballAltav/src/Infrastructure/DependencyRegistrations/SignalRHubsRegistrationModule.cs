using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using Autofac.Integration.SignalR;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.SignalR;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.Configurations;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.CourtConfiguration;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Diagnostics;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using Microsoft.AspNet.SignalR.Infrastructure;
using QuadeTra.LiveStats.Configuration.Windows;
using QuadeTra.LiveStats.PreMatchTests.Runners;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Represents Autofac registration module for SignalR hubs and related types.
    /// </summary>
    public class SignalRHubsRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;
        private readonly Startup startup;


        /// <summary>
        /// Startup supplies the support-mode flag passed to ApplicationSupportHub below.
        /// </summary>
        public SignalRHubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
        {
            this.configuration = configuration;
            this.startup = startup;
        }


        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExistingGamesReadModelAggregator>().AsAggregator();
            builder.RegisterType<GameSetupReadModelAggregator>().AsAggregator();
            builder.RegisterType<FoulTracker>().As<IFoulTracker>();
            builder.RegisterType<MatchReadModelAggregator>().AsAggregator();
            builder.RegisterType<DiagnosticsAggregator>().AsAggregator();
            builder.RegisterType<ReportImagesConfiguration>().As<ReportImages>();
            // Lead-change statistics come from the calculator that does not count a tie as a lead
            // change.
            builder.RegisterType<TieNotAsALeadChangeCalculator>().As<ScoringStatisticsCalculatorBase>();

            // One shared performance counter manager serves every resolve in the container.
            builder.RegisterType<DoNothingPerformanceCounterManager>()
                   .As<IPerformanceCounterManager>()
                   .SingleInstance();
            // One activator for the whole container, exposed as itself and all its interfaces, so
            // every consumer sees the same hub-to-group map.
            builder.Register(CreateScopedActivator)
                   .AsSelf().AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<SystemInformationProvider>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            builder.RegisterType<PreMatchTestsRunner>()
                   .AsImplementedInterfaces()
                    .SingleInstance();
            // The fixture, foul, field-goal and turnover rules come from the Altavan ruleset.
            builder.Register(c => new DefaultGameRulesetProvider(
                    new Rulesets.Defaults.Altavan.LiveStatsRuleset(),
                    configuration.FeatureConfiguration?.EnableCompensationFouls,
                    configuration.FeatureConfiguration?.IsEmptyPeriodInsertionEnabled))
                .AsImplementedInterfaces()
                .SingleInstance();
            builder.RegisterType<GameRulesetAggregator>().AsAggregator();

            // Register hub broadcasters.
            builder.RegisterAssemblyTypes(typeof(GameSetupHub).Assembly)
                .AsClosedTypesOf(typeof(HubBroadcaster<,>))
                .AsSelf()
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // Register SignalR hubs.
            builder.RegisterHubs(typeof(GameSetupHub).Assembly);

            // These explicit registrations come after RegisterHubs, so under Autofac's last-wins
            // rule they override the defaults for these hubs. ExternallyOwned keeps the container
            // from disposing them. Any bool constructor parameter receives startup.IsSupportMode.
            builder.RegisterType<ApplicationSupportHub>().AsSelf().AsImplementedInterfaces().ExternallyOwned()
                .WithParameter(new TypedParameter(typeof(bool), startup.IsSupportMode));
            builder.RegisterType<ExistingGamesHub>().AsSelf().AsImplementedInterfaces().ExternallyOwned();

            // Always have one instance of game manager.
            builder.RegisterType<GameManager>().AsSelf().SingleInstance();

            builder.RegisterType<LiveStatsWebcastUrlFormatter>().AsSelf();

            builder.RegisterType<MatchHub>()
                .AsSelf()
                .AsImplementedInterfaces()
                .ExternallyOwned();

            base.Load(builder);
        }


        private static ScopedActivator CreateScopedActivator(IComponentContext context)
        {
            // The activator is a singleton, so the ILifetimeScope resolved here is the root scope.
            return new ScopedActivator(context.Resolve<ILifetimeScope>(), "UiStream");
        }
    }
}
