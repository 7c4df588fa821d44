/*
 * An Autofac module that extends the league hub registration module with the desktop's own
 * components. The base registrations run first, so each later registration here takes over any
 * service registered earlier. Several registrations take their ILiveStreamController from the
 * scope named "DwhStream", while the ScopedActivator singleton defaults to the "UiStream" scope.
 * The two hubs are externally owned, so the container does not dispose them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Autofac.Integration.SignalR;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Hubs;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Basketball.Hubs.Diagnostics;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.SignalR;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
using QuadeTra.LiveStats.GameLifecycle.Remote;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Configuration.Windows;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.InstantMessaging.Client;
using QuadeTra.LiveStats.PreMatchTests.Runners;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using Microsoft.AspNet.SignalR.Infrastructure;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
	/// <summary>
	/// The desktop's hubs on the league's hub registrations; its own registrations follow and replace them.
	/// </summary>
	public class SignalRHubsRegistrationModule : Basketball.Infrastructure.ALTAVEL.DependencyRegistrations.HubsRegistrationModule
	{
		/// <summary>
		/// Converts the desktop startup into the base module's startup type by copying its
		/// environment type, support-mode flag and rules-override flag.
		/// </summary>
		public SignalRHubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
			: base(configuration, new Basketball.Infrastructure.Startup(startup.EnvironmentType, startup.IsSupportMode, startup.OverrideWithMeltaniaRules))
		{
		}

		protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
		{
			// Calling the base first means the registrations below come later and win for any
			// service both register.
			base.RegisterApplicationSpecificDependencies(builder);
			// One registration serves both interfaces, but with no lifetime set, each resolve
			// creates a new FoulTracker, so the two interfaces do not share one instance.
			builder.RegisterType<FoulTracker>().As<IFoulTracker>().As<IPlayerEjectionCalculator>();
			builder.RegisterType<FibaFreeThrowSuggestionCalculator>().As<IFreeThrowSuggestionCalculator>();
			builder.RegisterType<DiagnosticsAggregator>().AsAggregator();
			builder.RegisterType<ScoreCalculation.Calculators.FibaLegacyScoringStatsCalculator>().As<ScoreCalculation.Calculators.ScoringStatisticsCalculatorBase>();
			// A single shared instance stands in for every IPerformanceCounterManager request.
			builder.RegisterType<DoNothingPerformanceCounterManager>().As<IPerformanceCounterManager>().SingleInstance();

			// Components resolved through it come from per-stream scopes; "UiStream" is the default one.
			builder.Register(CreateScopedActivator)
				.AsSelf().AsImplementedInterfaces().SingleInstance();

			builder.RegisterType<SystemInformationProvider>().AsImplementedInterfaces().SingleInstance();
			builder.RegisterType<PreMatchTestsRunner>().AsImplementedInterfaces().SingleInstance();

			// Because it is a singleton, the factory delegate runs only on the first resolve, and
			// its dependencies are taken from the context at that moment.
			builder.Register(PostGameEditsService).AsImplementedInterfaces().SingleInstance();
			builder.RegisterType<Basketball.Hubs.Scoreboard.ScoreboardReadModelAggregator>().AsAggregator();
			builder.RegisterGameManager();

			// Any constructor parameter of type ILiveStreamController gets the "DwhStream"
			// controller rather than the default one. The TypedParameter supplies the support-mode
			// flag to any bool parameter.
			builder.RegisterType<ApplicationSupportHub>().AsSelf().AsImplementedInterfaces()
				.ExternallyOwned()
				.WithParameter((info, context) => info.ParameterType == typeof(ILiveStreamController), (info, context) => context.ScopedResolve<ILiveStreamController>("DwhStream"))
				.WithParameter(new TypedParameter(typeof(bool), Startup.IsSupportMode));
			// Same stream substitution as above, but without the support-mode flag.
			builder.RegisterType<ExistingGamesHub>().AsSelf().AsImplementedInterfaces()
				.ExternallyOwned()
				.WithParameter((info, context) => info.ParameterType == typeof(ILiveStreamController), (info, context) => context.ScopedResolve<ILiveStreamController>("DwhStream"));
		}

		/// <summary>
		/// As a singleton, this is built once. No remote data publisher is handed over.
		/// </summary>
		private static PostGameEditService PostGameEditsService(IComponentContext context)
		{
			// Arguments are passed by position, so they must follow the PostGameEditService
			// constructor order.
			return new PostGameEditService(
				context.Resolve<Microsoft.Extensions.Logging.ILogger<PostGameEditService>>(),
				context.Resolve<ILocalGameRepository>(),
				context.Resolve<QuadeTra.LiveStats.RemoteStorage.Services.IRemoteFixtureService>(),
				context.Resolve<QuadeTra.LiveStats.Connection.IPublishStateHandler>(),
				context.Resolve<QuadeTra.LiveStats.LocalStorage.Streaming.IRemotePublisherPublishStatusRepository>(),
				null,
				context.ScopedResolve<ILiveStreamController>("DwhStream"));
		}

		/// <summary>
		/// Builds the activator from the lifetime scope resolved in the current context, with
		/// "UiStream" as its default stream name.
		/// </summary>
		private static ScopedActivator CreateScopedActivator(IComponentContext context)
		{
			return new ScopedActivator(context.Resolve<ILifetimeScope>(), "UiStream");
		}
	}
}
