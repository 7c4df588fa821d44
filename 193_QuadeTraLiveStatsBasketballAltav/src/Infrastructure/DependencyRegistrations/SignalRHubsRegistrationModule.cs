/*
 * Adds this app's SignalR hub dependencies to Autofac on top of the league module's. The
 * constructor copies the environment type, support-mode flag and rule-override flag from the app's
 * Startup into a league Startup for the base module. RegisterApplicationSpecificDependencies then
 * adds foul tracking, diagnostics, report images, lead-change statistics, shared services and the
 * game manager.
 */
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
    /// Represents Autofac registration module for SignalR hubs and related types: the league's hub registrations,
    /// then the desktop's own, which replace them.
    /// </summary>
    public class SignalRHubsRegistrationModule : Basketball.Infrastructure.ALTAVAN.DependencyRegistrations.HubsRegistrationModule
    {
        /// <summary>
        /// Startup supplies the support-mode flag passed to ApplicationSupportHub.
        /// </summary>
        public SignalRHubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
            : base(configuration, new Basketball.Infrastructure.Startup(startup.EnvironmentType, startup.IsSupportMode, startup.OverrideWithMeltaniaRules))
        {
        }


        protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
        {
            // This has to run before the lines below. Autofac treats the last registration of a
            // service as its default, so any service registered both here and in the base resolves
            // to the version registered here.
            base.RegisterApplicationSpecificDependencies(builder);
            builder.RegisterType<FoulTracker>().As<IFoulTracker>();
            builder.RegisterType<DiagnosticsAggregator>().AsAggregator();
            builder.RegisterType<ReportImagesConfiguration>().As<ReportImages>();
            // Scoring statistics are computed by TieNotAsALeadChangeCalculator wherever
            // ScoringStatisticsCalculatorBase is requested.
            builder.RegisterType<TieNotAsALeadChangeCalculator>().As<ScoringStatisticsCalculatorBase>();

            // A single shared instance answers SignalR's IPerformanceCounterManager requests.
            builder.RegisterType<DoNothingPerformanceCounterManager>()
                   .As<IPerformanceCounterManager>()
                   .SingleInstance();
            // Only one ScopedActivator exists in the container. It is resolved both as its own
            // type and as each interface it implements.
            builder.Register(CreateScopedActivator)
                   .AsSelf().AsImplementedInterfaces()
                   .SingleInstance();

            // One SystemInformationProvider serves all of its interfaces.
            builder.RegisterType<SystemInformationProvider>()
                   .AsImplementedInterfaces()
                   .SingleInstance();

            // Pre-match tests run through one shared runner instance.
            builder.RegisterType<PreMatchTestsRunner>()
                   .AsImplementedInterfaces()
                    .SingleInstance();
            // Adds the scoreboard read model to the aggregators, alongside the diagnostics
            // aggregator registered above.
            builder.RegisterType<Basketball.Hubs.Scoreboard.ScoreboardReadModelAggregator>().AsAggregator();
            builder.RegisterGameManager();
        }


        /// <summary>
        /// Builds the activator from the ILifetimeScope resolved out of the given context, labelled
        /// "UiStream". The registration is SingleInstance, so this runs at most once, on first
        /// resolution.
        /// </summary>
        private static ScopedActivator CreateScopedActivator(IComponentContext context)
        {
            return new ScopedActivator(context.Resolve<ILifetimeScope>(), "UiStream");
        }
    }
}
