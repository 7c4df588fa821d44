using System;
using System.Collections.Generic;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Autofac.Integration.SignalR;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Configurations;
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
using QuadeTra.LiveStats.Basketball.Hubs.RemoteStore;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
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
	public class SignalRHubsRegistrationModule : Autofac.Module
	{
		private readonly EnvironmentConfiguration configuration;
		private readonly Startup startup;

		public SignalRHubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
		{
			this.configuration = configuration;
			this.startup = startup;
		}

		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<ExistingGamesReadModelAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
			builder.RegisterType<GameSetupReadModelAggregator>().AsAggregator();
			// This has no SingleInstance, so IFoulTracker and IPlayerEjectionCalculator each get a
			// separate tracker instance per dependency.
			builder.RegisterType<AltavelFoulTracker>().As<IFoulTracker>().As<IPlayerEjectionCalculator>();
			builder.RegisterType<AltavelFreeThrowSuggestionCalculator>().As<IFreeThrowSuggestionCalculator>();
			builder.RegisterType<DiagnosticsAggregator>().AsAggregator();
			builder.Register(CachedExistingGamesProvider).AsSelf().SingleInstance();
			builder.RegisterType<GameSetupViewModelFactory>().AsSelf();
			builder.RegisterType<AltavelDefaultReportingConfiguration>().As<IDefaultReportingConfiguration>();
			builder.RegisterType<AltavelLegacyScoringStatsCalculator>().As<ScoringStatisticsCalculatorBase>();
			// This replaces SignalR's performance counter manager with one shared instance.
			builder.RegisterType<DoNothingPerformanceCounterManager>().As<IPerformanceCounterManager>().SingleInstance();

			// The stream tag comes from this map, keyed by hub type. Match, messaging,
			// existing-games and game-setup hubs share "UiStream", which is also passed to the
			// activator on its own. The other hubs each get their own tag.
			builder.Register(CreateScopedActivator)
				.AsSelf().AsImplementedInterfaces().SingleInstance();

			builder.RegisterType<SystemInformationProvider>().AsImplementedInterfaces().SingleInstance();
			builder.RegisterType<PreMatchTestsRunner>().AsImplementedInterfaces().SingleInstance();

			builder.RegisterType<AltavelFixtureActionConfiguration>().AsImplementedInterfaces().SingleInstance();

			// Only one fixture configuration is registered. It is exposed under both
			// FixtureConfiguration types, so both resolve to the same singleton.
			if (startup.OverrideWithMeltaniaRules)
			{
				builder.RegisterType<MeltaniaFixtureConfiguration>().As<Hubs.Match.Configuration.FixtureConfiguration>().As<Configuration.FixtureConfiguration>().SingleInstance();
			}
			else
			{
				builder.RegisterType<AltavelFixtureConfiguration>().As<Hubs.Match.Configuration.FixtureConfiguration>().As<Configuration.FixtureConfiguration>().SingleInstance();
			}

			builder.RegisterType<AltavelDefaultGameRulesService>().As<IDefaultGameRulesService>().SingleInstance();

			builder.Register(PostGameEditsService).AsImplementedInterfaces().SingleInstance();

			builder.RegisterType<FixtureHubClientConnectionManager>().AsSelf().AsImplementedInterfaces().SingleInstance();

			// Every closed HubBroadcaster type in the hub assembly is registered per lifetime
			// scope, alongside the hubs from that same assembly.
			builder.RegisterAssemblyTypes(typeof(GameSetupHub).Assembly).AsClosedTypesOf(typeof(HubBroadcaster<,>)).AsSelfAndInterfacesPerScope();
			builder.RegisterHubs(typeof(GameSetupHub).Assembly);

			// These hubs are externally owned, so Autofac never disposes them. Their
			// ILiveStreamController is resolved through the DataWarehouseHub entry, which gives
			// them the warehouse stream instead of the UI one.
			builder.RegisterType<ApplicationSupportHub>().AsSelf().AsImplementedInterfaces()
				.ExternallyOwned()
				.WithParameter((info, context) => info.ParameterType == typeof(ILiveStreamController), (info, context) => context.ScopedResolve<ILiveStreamController>(typeof(DataWarehouseHub)))
				.WithParameter(new TypedParameter(typeof(bool), startup.IsSupportMode));
			builder.RegisterType<ExistingGamesHub>().AsSelf().AsImplementedInterfaces()
				.ExternallyOwned()
				.WithParameter((info, context) => info.ParameterType == typeof(ILiveStreamController), (info, context) => context.ScopedResolve<ILiveStreamController>(typeof(DataWarehouseHub)));
			builder.RegisterType<GameManager>().AsSelf().SingleInstance();
			builder.RegisterType<LiveStatsWebcastUrlFormatter>().AsSelf();

			builder.Register(InstantMessagingClient).AsImplementedInterfaces().SingleInstance();

			base.Load(builder);
		}

		/// <summary>
		/// A single client is shared. It is built from the configured URL with a 30-second value.
		/// </summary>
		private InstantMessagingClient InstantMessagingClient(IComponentContext context)
		{
			return new InstantMessagingClient(configuration.InstantMessagingApiUrl, 30.Seconds());
		}

		/// <summary>
		/// As a singleton, this is built once, and the machine id is read only at that point. The
		/// cast throws InvalidCastException unless the ILocalRepository implementation is also an
		/// ILicenseRepository.
		/// </summary>
		private static PostGameEditsService PostGameEditsService(IComponentContext context)
		{
			return new PostGameEditsService(
				context.Resolve<ILicensingClient>(),
				context.Resolve<IGameDataManager>(),
				context.Resolve<GameManager>(),
				context.ScopedResolve<ILiveStreamController>(typeof(DataWarehouseHub)),
				((ILicenseRepository)context.Resolve<ILocalRepository>()).GetMachineId(),
				context.Resolve<IRemoteDataStoreService>(),
				context.Resolve<ExistingGamesReadModelAggregator>());
		}

		/// <summary>
		/// The caching override comes from environment configuration, so it is fixed for the life
		/// of this singleton.
		/// </summary>
		private CachedExistingGamesProvider CachedExistingGamesProvider(IComponentContext context)
		{
			return new CachedExistingGamesProvider(context.Resolve<IGameDataManager>(), configuration.OverrideExistingGamesAndEventStreamCaching);
		}

		private static ScopedActivator CreateScopedActivator(IComponentContext context)
		{
			var scope = new Dictionary<Type, string>
			{
				{typeof(TvFeedHub), "TvFeedStream"},
				{typeof(DataWarehouseHub), "DwhStream"},
				{typeof(ReportingHub), "ReportingStream"},
				{typeof(MatchHub), "UiStream"},
				{typeof(InstantMessagingHub), "UiStream"},
				{typeof(ExistingGamesHub), "UiStream"},
				{typeof(GameSetupHub), "UiStream"},
				{typeof(RemoteStoreHub), "RemoteDataStoreStream"}
			};
			
			return new ScopedActivator(context.Resolve<ILifetimeScope>(), "UiStream", scope);
		}
	}
}
