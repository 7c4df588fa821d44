/*
 * An abstract Autofac module that registers the desktop app's core infrastructure. This includes
 * event stores, fixture repositories, an in-memory service bus, the game host, command sending and
 * tracking, and command handler discovery. It keeps three named event stores: a raw SQLite store;
 * a "cached" store that either decorates the raw one or, when
 * OverrideExistingGamesAndEventStreamCaching is set, is a second SQLite instance; and an in-memory
 * store. Persistent and in-memory fixture repositories sit over the cached and in-memory stores
 * and are joined in a repository proxy. Subclasses supply the JSON settings the SQLite store uses
 * for events.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Diagnostics;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Newtonsoft.Json;
using System;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The component registration module for infrastructure components
    /// </summary>
    public abstract class InfrastructureRegistrationModule : Module
    {
        /// <summary>
        /// These names select a specific store. Every store is also registered as plain
        /// IEventStore, so a resolve without a name gets the last one registered, the in-memory
        /// store.
        /// </summary>
        public const string PersistentEventStoreComponentName = "EventStoreRaw";
        public const string CachedEventStoreComponentName = "EventStore";
        public const string InMemoryEventStoreComponentName = "InMemoryEventStore";

        private readonly EnvironmentConfiguration configuration;
        /// <summary>
        /// Passed unchanged to the game host along with the machine name.
        /// </summary>
        private readonly string equipmentGroup;

        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration, string equipmentGroup)
        {
            this.configuration = configuration;
            this.equipmentGroup = equipmentGroup;
        }

        /// <summary>
        /// Registers core infrastructure components
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExportedGamesDirectoryProvider>().AsImplementedInterfaces().SingleInstance();

            builder.Register(CreateEventPublisher).As<IEventPublisher>().SingleInstance();
            builder.RegisterType<RemoteDataStoreMapper>().AsSelf().SingleInstance();

             // Stays a single instance; its keep times come from configuration when it is first
             // resolved.
             builder.Register(CreateArchivedGamesCleaner).AsSelf().SingleInstance();

            builder.Register(CreateEventStoreRaw).As<IEventStore>().Named<IEventStore>(PersistentEventStoreComponentName).SingleInstance();
            // With the flag set, the cached name gets its own SQLite instance, separate from the
            // raw singleton, both opened on the same database name and neither with the cache
            // decorator.
            if (configuration.OverrideExistingGamesAndEventStreamCaching)
            {
                builder.Register(CreateEventStoreRaw).As<IEventStore>().Named<IEventStore>(CachedEventStoreComponentName).SingleInstance();
            }
            else
            {
                builder.Register(CreateEventStore).As<IEventStore>().Named<IEventStore>(CachedEventStoreComponentName).SingleInstance();
            }
            builder.Register(CreateInMemoryEventStore).As<IEventStore>().Named<IEventStore>(InMemoryEventStoreComponentName).SingleInstance();

            builder.Register(CreateRepositoryProxy).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateGameHost).As<IGameHost>().SingleInstance();
            // One bus object serves as bus, listener and publisher, so events published through
            // the event publisher reach the same bus the game host listens on.
            builder.Register(CreateServiceBus).As<IServiceBus>().As<IServiceBusListener>().As<IServiceBusPublisher>().SingleInstance();
            builder.RegisterType<GameControllerFactory>().As<IGameControllerFactory>().SingleInstance();
            builder.RegisterType<AutofacCommandExecutor>().As<ICommandExecutor>().SingleInstance();
            // Registered without SingleInstance, so Autofac creates a new instance for each
            // dependency that needs it.
            builder.RegisterType<SubscriptionConfigurator>().As<ISubscriptionConfigurator>();
            builder.RegisterType<InfrastructureCommandTranslator>().As<IInfrastructureCommandTranslator>();

            builder.RegisterType<DefaultGameDescriptorProvider>().As<IGameDescriptorProvider>();

            builder.Register(CreatePowerSupplyStatusProvider).As<IPowerSupplyStatusProvider>().SingleInstance();

            builder.RegisterType<CommandTracker>().AsAggregator();
            // Resolved once, so every command sent in the app goes through the same diagnostics
            // decorator.
            builder.Register(CreateCommandSender).As<QuadeTra.LiveStats.Infrastructure.Commanding.ICommandSender>().SingleInstance();

            builder.RegisterType<ClipboardTextProvider>().AsImplementedInterfaces().SingleInstance();

            // Command handlers are discovered in the data contracts commands assembly and in the
            // assembly that defines ErrorCode.
            AutofacCommandExecutor.RegisterCommandHandlers(builder)
                .From(typeof(QuadeTra.LiveStats.DataContracts.Commands.Command).Assembly)
                .From(typeof(ErrorCode).Assembly);

            builder.RegisterType<CountryRegistry>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Creates a fresh in-memory bus with default options; the SingleInstance registration
        /// ensures this runs only once.
        /// </summary>
        private static IServiceBus CreateServiceBus(IComponentContext context)
        {
            return InMemoryServiceBusFactory.New().WithOptions(InMemoryServiceBusOptions.Default).CreateServiceBus();
        }

        /// <summary>
        /// The command tracker is obtained through ScopedResolve with the "UiStream" name, the same
        /// name as the UI event stream subscriber. The decorator wraps a plain CommandSender built
        /// on the shared bus.
        /// </summary>
        private static QuadeTra.LiveStats.Infrastructure.Commanding.ICommandSender CreateCommandSender(IComponentContext context)
        {
            return new QuadeTra.LiveStats.Infrastructure.Diagnostics.DiagnosticsCommandSenderDecorator(
                context.ScopedResolve<CommandTracker>("UiStream"),
                new QuadeTra.LiveStats.Infrastructure.Commanding.CommandSender(context.Resolve<IServiceBus>()));
        }

        /// <summary>
        /// Passed as a delegate to each SQLite event store so that subclasses control how events
        /// are serialized.
        /// </summary>
        protected abstract void ApplyEventSerializerOptions(JsonSerializerSettings settings);

        /// <summary>
        /// The proxy gets the game data manager plus two fixture repositories, each wrapped in an
        /// aggregate cache decorator. These repositories are created here rather than registered,
        /// so only the proxy holds them.
        /// </summary>
        private static RepositoryProxy CreateRepositoryProxy(IComponentContext context)
        {
            return new RepositoryProxy(context.Resolve<IGameDataManager>(), CreateInMemoryRepository(context), CreatePersistentRepository(context));
        }

        /// <summary>
        /// Uses the cached store name, so it sits on the cache decorator or on the second raw
        /// SQLite instance, depending on the override flag.
        /// </summary>
        private static IAggregateRepository<Fixture, string> CreatePersistentRepository(IComponentContext context)
        {
            return new AggregateRepositoryCacheDecorator<Fixture, string>(new FixtureRepository(context.ResolveNamed<IEventStore>(CachedEventStoreComponentName)));
        }

        private static IAggregateRepository<Fixture, string> CreateInMemoryRepository(IComponentContext context)
        {
            return new AggregateRepositoryCacheDecorator<Fixture, string>(new FixtureRepository(context.ResolveNamed<IEventStore>(InMemoryEventStoreComponentName)));
        }

        /// <summary>
        /// An instance method because it reads the database name from configuration and passes this
        /// module's serializer hook.
        /// </summary>
        private IEventStore CreateEventStoreRaw(IComponentContext context)
        {
            return new SQLiteEventStore(configuration.EventStoreDatabaseName, ApplyEventSerializerOptions);
        }

        private static IEventStore CreateInMemoryEventStore(IComponentContext context)
        {
            return new InMemoryEventStore();
        }

        /// <summary>
        /// Resolves the raw store by name, so the cache decorates the same SQLite singleton
        /// registered as EventStoreRaw.
        /// </summary>
        private static IEventStore CreateEventStore(IComponentContext context)
        {
            return new EventStoreCacheDecorator(context.ResolveNamed<IEventStore>(PersistentEventStoreComponentName));
        }

        private static IEventPublisher CreateEventPublisher(IComponentContext context)
        {
            return new ServiceBusEventPublisher(context.Resolve<IServiceBusPublisher>());
        }

        /// <summary>
        /// Picks a provider for the current operating system, using the interval from
        /// configuration.
        /// </summary>
        private IPowerSupplyStatusProvider CreatePowerSupplyStatusProvider(IComponentContext context)
        {
            return new PowerSupplyStatusProviderFactory().CreateForCurrentOperatingSystem(configuration.PowerSupplyStatusQueryInterval);
        }

        /// <summary>
        /// The host is identified by the machine name and the equipment group, and runs on the
        /// cached event store. The three time spans and the final null argument are passed as
        /// given.
        /// </summary>
        private IGameHost CreateGameHost(IComponentContext context)
        {
            return new GameHost(
                Environment.MachineName,
                equipmentGroup,
                context.Resolve<IServiceBus>(),
                context.Resolve<ISubscriptionConfigurator>(),
                context.Resolve<IGameControllerFactory>(),
                context.ResolveNamed<IEventStore>(CachedEventStoreComponentName),
                10.Seconds(),
                10.Seconds(),
                2.Seconds(),
                context.Resolve<IGameDescriptorProvider>(),
                null);
        }
    
        /// <summary>
        /// Keep times for the two kinds of archived games come from configuration; the game data
        /// manager is resolved from the container.
        /// </summary>
        private ArchivedGamesCleaner CreateArchivedGamesCleaner(IComponentContext context)
        {
            return new ArchivedGamesCleaner(configuration.TimeToKeepArchivedSeGame, configuration.TimeToKeepArchivedManualGame, context.Resolve<IGameDataManager>());
        }
    }
}
