/*
 * Wires the desktop program's infrastructure into an Autofac container: three event stores, a
 * routing repository, an in-memory service bus, the game host, command handling, power status and
 * country data, mostly as single instances. The event stores sit under fixed names: a SQLite
 * store, a cache decorator that resolves that store by name, and an in-memory store. A repository
 * proxy and the controller factory both split work between persistent and in-memory storage, so
 * test games never touch the SQLite file. Because the named lookups and the registrations share
 * the same constants, renaming a constant keeps them in step.
 */
using System;
using Autofac;
using Autofac.Core;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.ProcessManagers;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Basketball.Translators;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.ProcessManagers;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.PowerManagement;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.LiveStats.Utils.Windows.PowerManagement;

using ICommandExecutor = QuadeTra.LiveStats.GameServer.Commanding.ICommandExecutor;
using IGameControllerFactory = QuadeTra.LiveStats.GameServer.IGameControllerFactory;
using IServiceBus = QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus;
using Event = QuadeTra.LiveStats.Domain.Events.Event;
using GameHost = QuadeTra.LiveStats.GameServer.GameHost;
using SubscriptionConfigurator = QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.SubscriptionConfigurator;
using DiagnosticsCommandSenderDecorator = QuadeTra.LiveStats.Basketball.Hubs.Diagnostics.DiagnosticsCommandSenderDecorator;
using QuadeTra.LiveStats.Basketball.Hubs.Diagnostics;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Autofac module whose configuration supplies the SQLite database name, its password and the
    /// power-status query interval; the nested controller factory logs through the static logger.
    /// </summary>
    public class InfrastructureRegistrationModule : Module
    {
        /// <summary>
        /// These names link each registration to its ResolveNamed lookups, here and in the factory
        /// methods below.
        /// </summary>
        public static readonly string PersistentEventStoreComponentName = "EventStoreRaw";
        public static readonly string CachedEventStoreComponentName = "EventStore";
        public static readonly string InMemoryEventStoreComponentName = "InMemoryEventStore";

        private readonly EnvironmentConfiguration configuration;

        private static readonly ILogger Logger = LoggerManager.GetLogger<InfrastructureRegistrationModule>();

        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExportedGamesDirectoryProvider>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.Register(CreateEventPublisher)
                .As<IEventPublisher>()
                .SingleInstance();

            // Each store is also registered as plain IEventStore; Autofac's default for several
            // registrations of one service is the last, so an unnamed IEventStore resolves to the
            // in-memory store registered at the end.
            builder.Register(CreateEventStoreRaw)
                .As<IEventStore>()
                .Named<IEventStore>(PersistentEventStoreComponentName)
                .SingleInstance();

            // The cache decorator resolves the raw store by name, so the single SQLite store sits
            // under the single cache instance.
            builder.Register(CreateEventStore)
                .As<IEventStore>()
                .Named<IEventStore>(CachedEventStoreComponentName)
                .SingleInstance();

            builder.Register(CreateInMemoryEventStore)
                .As<IEventStore>()
                .Named<IEventStore>(InMemoryEventStoreComponentName)
                .SingleInstance();

            // Built once; the two repositories it routes between are created inside
            // CreateRepositoryProxy and are not registered on their own.
            builder.Register(CreateRepositoryProxy)
                .As<IRepository>()
                .SingleInstance();

            builder.Register(CreateGameHost)
                .As<IGameHost>()
                .SingleInstance();

            builder.RegisterType<EventSerializer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<EventDtoTranslator>()
                .As<ITwoWayTranslator<Event, EventDto>>()
                .SingleInstance();

            // One registration with SingleInstance, so IServiceBus, IServiceBusListener and
            // IServiceBusPublisher all get the same bus object.
            builder.Register(CreateServiceBus)
                .As<IServiceBus>()
                .As<IServiceBusListener>()
                .As<IServiceBusPublisher>()
                .SingleInstance();

            builder.RegisterType<ControllerFactory>()
                .As<IGameControllerFactory>()
                .SingleInstance();

            builder.RegisterType<AutofacCommandExecutor>()
                .As<ICommandExecutor>()
                .SingleInstance();

            // No lifetime is set on these two or the descriptor provider below, so Autofac creates
            // a new instance per resolve.
            builder.RegisterType<SubscriptionConfigurator>()
                .As<ISubscriptionConfigurator>();
            builder.RegisterType<GameServer.Translators.InfrastructureCommandTranslator>()
                .As<GameServer.Translators.IInfrastructureCommandTranslator>();

            builder.RegisterType<DefaultGameDescriptorProvider>().As<IGameDescriptorProvider>();

            builder.Register(CreatePowerSupplyStatusProvider)
                .As<IPowerSupplyStatusProvider>()
                .SingleInstance();

            builder.Register(CreateCommandSender)
                .As<ICommandSender>()
                .SingleInstance();

            // Scans the assemblies that hold Command and ErrorCode for handlers for the executor
            // to dispatch to.
            AutofacCommandExecutor.RegisterCommandHandlers(builder)
                .From(typeof(Command).Assembly)
                .From(typeof(ErrorCode).Assembly);

            builder.RegisterType<CountryRegistry>()
                .AsImplementedInterfaces()
                .SingleInstance();

            base.Load(builder);
        }

        private static IServiceBus CreateServiceBus(IComponentContext context)
        {
            // The context is unused; the bus lives in process, built with default options.
            return InMemoryServiceBusFactory.New()
                .WithOptions(InMemoryServiceBusOptions.Default)
                .CreateServiceBus();
        }

        private static ICommandSender CreateCommandSender(IComponentContext context)
        {
            // The sender sends commands on the shared bus and is wrapped by a diagnostics
            // decorator whose aggregator is resolved under the "UiStream" key.
            return new DiagnosticsCommandSenderDecorator(context.ScopedResolve<DiagnosticsAggregator>("UiStream"), new CommandSender(context.Resolve<IServiceBus>()));
        }

        private static IRepository CreateRepositoryProxy(IComponentContext context)
        {
            // The game data manager decides, per aggregate id, which of the two repositories
            // serves it.
            return new RepositoryProxy(
                context.Resolve<Basketball.LocalStorage.IGameDataManager>(),
                CreateInMemoryRepository(context),
                CreateRepository(context));
        }

        /// <summary>
        /// IRepository that routes each call by whether the id belongs to a test game, so process
        /// managers and controllers use one repository regardless of mode.
        /// </summary>
        class RepositoryProxy : IRepository
        {
            private readonly Basketball.LocalStorage.IGameDataManager gameDataManager;
            private readonly IRepository inMemoryRepo;
            private readonly IRepository persistantRepo;

            public RepositoryProxy(Basketball.LocalStorage.IGameDataManager gameDataManager, IRepository inMemoryRepo, IRepository persistantRepo)
            {
                this.gameDataManager = gameDataManager;
                this.inMemoryRepo = inMemoryRepo;
                this.persistantRepo = persistantRepo;
            }

            /// <summary>
            /// An id the game data manager reports as a test game is read from the in-memory
            /// repository; any other id goes to the persistent chain.
            /// </summary>
            public TAggregate Get<TAggregate>(string id) where TAggregate : AggregateRoot, new()
            {
                if (gameDataManager.IsTestGame(id))
                {
                    return inMemoryRepo.Get<TAggregate>(id);
                }

                return persistantRepo.Get<TAggregate>(id);
            }

            /// <summary>
            /// Resets both sides, since the proxy cannot tell which holds data.
            /// </summary>
            public void Reset()
            {
                inMemoryRepo.Reset();
                persistantRepo.Reset();
            }

            /// <summary>
            /// Routes by the aggregate's own Id, matching Get, so an aggregate is read back from
            /// the store it was written to.
            /// </summary>
            public void Store(AggregateRoot aggregate)
            {
                if (gameDataManager.IsTestGame(aggregate.Id))
                {
                    inMemoryRepo.Store(aggregate);
                    return;
                }

                persistantRepo.Store(aggregate);
            }

            public void Store(AggregateRoot[] aggregates)
            {
                // Each aggregate is routed on its own, so a mixed array is split across both
                // repositories; if one Store throws, the earlier ones stay stored and the rest are
                // skipped.
                Array.ForEach(aggregates, Store);
            }
        }

        private static IRepository CreateRepository(IComponentContext context)
        {
            // Persistent chain: process-manager decorator over a repository cache over a generic
            // repository on the cached event store, so normal games get caching at both the
            // repository and event store levels.
            return new ProcessManagersRepositoryDecorator(new GenericRepositoryCacheDecorator(
                new GenericRepository(context.ResolveNamed<IEventStore>(CachedEventStoreComponentName))));
        }

        private static IRepository CreateInMemoryRepository(IComponentContext context)
        {
            // The in-memory chain has no repository cache, only the process-manager decorator over
            // the in-memory store.
            return new ProcessManagersRepositoryDecorator(
                new GenericRepository(context.ResolveNamed<IEventStore>(InMemoryEventStoreComponentName)));
        }

        private IEventStore CreateEventStoreRaw(IComponentContext context)
        {
            // Opens the store with the database name and password from the environment
            // configuration.
            return new SQLiteEventStore(
                this.configuration.EventStoreDatabaseName,
                                        this.configuration.LocalStoragePassword);
        }
        
        private IEventStore CreateInMemoryEventStore(IComponentContext context)
        {
            // Registered as a single instance, so every test game shares this store for the
            // container's lifetime.
            return new InMemoryEventStore();
        }

        private IEventStore CreateEventStore(IComponentContext context)
        {
            // Wraps the raw store by name rather than constructing a second SQLite store.
            return new EventStoreCacheDecorator(context.ResolveNamed<IEventStore>(PersistentEventStoreComponentName));
        }

        private IGameHost CreateGameHost(IComponentContext context)
        {
            // The host is identified by the machine name and uses the cached store, the same
            // instance that normal game controllers write to.
            return new GameHost(
                Environment.MachineName,
                "FLS",
                context.Resolve<IServiceBus>(),
                context.Resolve<ISubscriptionConfigurator>(),
                context.Resolve<IGameControllerFactory>(),
                context.ResolveNamed<IEventStore>(CachedEventStoreComponentName),
                TimeProvider.System,
                10.Seconds(),
                10.Seconds(),
                2.Seconds(),
                context.Resolve<IGameDescriptorProvider>());
        }

        private static IEventPublisher CreateEventPublisher(IComponentContext context)
        {
            // The bus publisher is the same object as IServiceBus, so published events travel on
            // the one in-memory bus.
            return new ServiceBusEventPublisher(context.Resolve<IServiceBusPublisher>());
        }

        private IPowerSupplyStatusProvider CreatePowerSupplyStatusProvider(IComponentContext context)
        {
            // How often power status is polled comes from configuration.
            return new WinDesktopPowerSupplyStatusProvider(configuration.PowerSupplyStatusQueryInterval);
        }

        /// <summary>
        /// Builds game controllers, picking the event store by mode and resolving the rest from the
        /// context it was given.
        /// </summary>
        class ControllerFactory : IGameControllerFactory
        {
            private readonly IComponentContext context;

            public ControllerFactory(IComponentContext context)
            {
                this.context = context;
            }

            public IGameController Create(string fixtureId)
            {
                // Normal games use the cached persistent store.
                Logger.Info("Creating {0} instance for {1}.", nameof(GameController), fixtureId);
                var eventStore = context.ResolveNamed<IEventStore>(CachedEventStoreComponentName);
                return Create(fixtureId, eventStore);
            }

            public IGameController CreateInTestMode(string fixtureId)
            {
                Logger.Info("Creating {0} instance for {1} in test mode", nameof(GameController), fixtureId);
                // Test mode uses the shared in-memory store, so its events are lost when the
                // program exits.
                var eventStore = context.ResolveNamed<IEventStore>(InMemoryEventStoreComponentName);
                return Create(fixtureId, eventStore);
            }

            private IGameController Create(string fixtureId, IEventStore eventStore)
            {
                var commandExecutor = context.Resolve<ICommandExecutor>();
                var eventPublisher = context.Resolve<IEventPublisher>();

                // The repository is the routing proxy, which picks storage by test-game status on
                // its own, independent of the store chosen by the caller.
                var repository = context.Resolve<IRepository>();

                // New process manager instances per controller, so controllers do not share their
                // state.
                var processManagers = new ProcessManagerBase[]
                {
                    new AheadGameClockFlagSetter(),
                    new ShootingLocationSwitcher()
                };

                // The shared command executor is wrapped per controller with the process managers,
                // the repository and this controller's event store.
                var processManagerExecutor = new ProcessManagerCommandExecutorDecorator(commandExecutor, repository, processManagers, eventStore);

                return new GameController(fixtureId, processManagerExecutor, eventStore, eventPublisher);
            }
        }
    }
}
