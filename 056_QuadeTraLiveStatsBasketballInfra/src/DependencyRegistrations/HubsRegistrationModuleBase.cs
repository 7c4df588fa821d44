/*
 * Registers the hub-side components in Autofac: read-model aggregators, a cached provider of
 * existing games, a scoped activator, the post-game edit service, the SignalR hubs and their
 * broadcasters, the game manager, an instant messaging client and a license provider. Most
 * components are built by the container from their constructors. A few come from factory methods
 * that read the Configuration field at resolve time, while Startup.IsSupportMode is read once,
 * during Load. Derived modules add their own registrations last, through
 * RegisterApplicationSpecificDependencies.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.GameLifecycle;
using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Aggregators;
using QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits;
using QuadeTra.LiveStats.Basketball.Hubs.SignalR;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Diagnostics;
using QuadeTra.LiveStats.InstantMessaging.Client;
using Autofac.Integration.SignalR;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public abstract class HubsRegistrationModuleBase : Module
    {
        /// <summary>
        /// Read by the private factory methods when a component is first resolved, not when Load
        /// runs.
        /// </summary>
        protected readonly EnvironmentConfiguration Configuration;
        protected readonly Startup Startup;

        protected HubsRegistrationModuleBase(EnvironmentConfiguration configuration, Startup startup)
        {
            Configuration = configuration;
            Startup = startup;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Registering AsSelf and AsImplementedInterfaces on a single instance means the
            // concrete type and each of its interfaces resolve to the same object.
            builder.RegisterType<ExistingGamesReadModelAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameSetupReadModelAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.Register(CachedExistingGamesProvider).AsSelf().SingleInstance();
            builder.RegisterType<GameSetupViewModelFactory>().AsSelf();

            // The activator is built from the resolved ILifetimeScope and the name "UiStream", and
            // it is exposed as itself and as all of its interfaces.
            builder.Register(CreateScopedActivator).AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.Register(PostGameEditsService).AsImplementedInterfaces().SingleInstance();

            // Both open generic HubBroadcaster types are scanned, and every closed type of either
            // one found in the hub assembly is registered through AsSelfAndInterfacesPerScope.
            foreach (var broadcaster in new[] { typeof(HubBroadcaster<,>), typeof(QuadeTra.LiveStats.Hubs.HubBroadcaster<,>) })
            {
                builder.RegisterAssemblyTypes(typeof(GameSetupHub).Assembly)
                    .AsClosedTypesOf(broadcaster)
                    .AsSelfAndInterfacesPerScope();
            }

            // RegisterHubs is followed by a second scan of every Hub subclass marked
            // ExternallyOwned, so the container does not dispose hub instances it creates.
            builder.RegisterHubs(typeof(GameSetupHub).Assembly);
            builder.RegisterAssemblyTypes(typeof(GameSetupHub).Assembly)
                .Where(type => typeof(Microsoft.AspNetCore.SignalR.Hub).IsAssignableFrom(type))
                .ExternallyOwned();

            // The ResolvedParameter supplies any ILiveStreamController constructor argument from
            // the container. The TypedParameter fills every bool argument with the support-mode
            // flag, as it stood when Load ran.
            builder.RegisterType<ApplicationSupportHub>()
                .ExternallyOwned()
                .AsSelf()
                .AsImplementedInterfaces()
                .WithParameter(
                    new ResolvedParameter((info, context) => info.ParameterType == typeof(ILiveStreamController),
                        (info, context) => context.Resolve<ILiveStreamController>()))
                .WithParameter(new TypedParameter(typeof(bool), Startup.IsSupportMode));

            // Registered after the assembly scan, so in Autofac this registration becomes the
            // default for ExistingGamesHub and its interfaces.
            builder.RegisterType<ExistingGamesHub>()
                .ExternallyOwned()
                .AsSelf()
                .AsImplementedInterfaces()
                .WithParameter(
                    new ResolvedParameter((info, context) => info.ParameterType == typeof(ILiveStreamController),
                        (info, context) => context.Resolve<ILiveStreamController>()));

            builder.RegisterType<GameManager>().AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<LiveStatsWebcastUrlFormatter>().AsSelf();
            
            // Like the hubs above it, MatchHub is re-registered after the scan so that this
            // registration is the one resolved.
            builder.RegisterType<MatchHub>().ExternallyOwned().AsSelf().AsImplementedInterfaces();

            builder.Register(InstantMessagingClient)
                .AsImplementedInterfaces()
                .SingleInstance();

            // The aggregators go through the AsAggregator extension instead of the usual AsSelf or
            // SingleInstance chain.
            builder.RegisterType<ActionLogAggregator>().AsAggregator();
            builder.RegisterType<MatchReadModelAggregator>().AsAggregator();
            builder.RegisterType<JumpBallReadModelAggregator>().AsAggregator();

            // Without SingleInstance, Autofac creates a new provider for each resolution.
            builder.RegisterType<ActiveLicenseProvider>().As<IActiveLicenseProvider>();
            
            // Runs after every base registration, so for any overlapping service Autofac resolves
            // the derived module's registration by default.
            RegisterApplicationSpecificDependencies(builder);

            base.Load(builder);
        }

        private InstantMessagingClient InstantMessagingClient(IComponentContext context)
        {
            // Because the client is a singleton, the API URL is read from configuration only once,
            // on first resolution.
            return new InstantMessagingClient(context.Resolve<Microsoft.Extensions.Logging.ILogger<InstantMessagingClient>>(), Configuration.InstantMessagingApiUrl, 30.Seconds(), 30);
        }

        private static GameLifecycle.Remote.PostGameEditService PostGameEditsService(IComponentContext context)
        {
            // The service is constructed by hand, with each dependency resolved explicitly and one
            // argument passed as null.
            return new GameLifecycle.Remote.PostGameEditService(
                context.Resolve<Microsoft.Extensions.Logging.ILogger<GameLifecycle.Remote.PostGameEditService>>(),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<RemoteStorage.Services.IRemoteFixtureService>(),
                context.Resolve<LiveStats.Connection.IPublishStateHandler>(),
                context.Resolve<LiveStats.LocalStorage.Streaming.IRemotePublisherPublishStatusRepository>(),
                null,
                context.Resolve<ILiveStreamController>());
        }

        private static QuadeTra.LiveStats.Infrastructure.V2.ScopedActivator CreateScopedActivator(IComponentContext context)
        {
            return new QuadeTra.LiveStats.Infrastructure.V2.ScopedActivator(context.Resolve<ILifetimeScope>(), "UiStream");
        }

        private CachedExistingGamesProvider CachedExistingGamesProvider(IComponentContext context)
        {
            // The configuration flag is passed through so the provider and the event store
            // registrations follow the same caching setting.
            return new CachedExistingGamesProvider(context.Resolve<ILocalGameRepository>(), context.Resolve<IGameDataManager>(), context.Resolve<IGameLifecycleTracker>(), Configuration.OverrideExistingGamesAndEventStreamCaching);
        }

        protected abstract void RegisterApplicationSpecificDependencies(ContainerBuilder builder);
    }
}
