/*
 * Builds the core game-server plumbing: event stores under three names, fixture repositories over
 * them, an in-memory service bus, command sending and handling, and the game host. Commands leave
 * through ICommandSender, a diagnostics decorator around a CommandSender on the shared bus. Events
 * go out through a ServiceBusEventPublisher on that same bus singleton. Fixtures load through a
 * RepositoryProxy that holds an in-memory and a persistent repository, each over its own named
 * event store. Derived classes supply the JSON serializer settings the SQLite store uses.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using System;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Infrastructure.Diagnostics;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.Utils.CrossPlatform.PowerManagement;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Newtonsoft.Json;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Utils.Extensions;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;
using CommandTracker = QuadeTra.LiveStats.Infrastructure.Diagnostics.CommandTracker;
using DiagnosticsCommandSenderDecorator = QuadeTra.LiveStats.Infrastructure.Diagnostics.DiagnosticsCommandSenderDecorator;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public abstract class InfrastructureRegistrationModuleBase : Module
    {
        /// <summary>
        /// Names the raw SQLite store. The "EventStore" name gets either a cache decorator over it
        /// or a separate raw SQLite store, depending on configuration.
        /// </summary>
        public const string PersistentEventStoreComponentName = "EventStoreRaw";
        public const string CachedEventStoreComponentName = "EventStore";
        public const string InMemoryEventStoreComponentName = "InMemoryEventStore";

        private readonly EnvironmentConfiguration _configuration;
        /// <summary>
        /// Passed to GameHost together with the machine name.
        /// </summary>
        private readonly string _equipmentGroup;

        public InfrastructureRegistrationModuleBase(EnvironmentConfiguration configuration, string equipmentGroup)
        {
            _configuration = configuration;
            _equipmentGroup = equipmentGroup;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExportedGamesDirectoryProvider>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.Register(CreateEventPublisher)
                .As<IEventPublisher>()
                .SingleInstance();

            builder.RegisterType<RemoteDataStoreMapper>()
                .AsSelf()
                .SingleInstance();


            // All three event store registrations also register as IEventStore. Autofac resolves
            // the last one, the in-memory store, for an unnamed IEventStore, so callers that need
            // a particular store must resolve it by name.
            builder.Register(CreateEventStoreRaw).As<IEventStore>().Named<IEventStore>(PersistentEventStoreComponentName).SingleInstance();
            // When the flag is set, the cached name gets a second SQLiteEventStore singleton on
            // the same database name, with no cache decorator.
            if (_configuration.OverrideExistingGamesAndEventStreamCaching)
            {
                builder.Register(CreateEventStoreRaw).As<IEventStore>().Named<IEventStore>(CachedEventStoreComponentName).SingleInstance();
            }
            else
            {
                builder.Register(CreateEventStore).As<IEventStore>().Named<IEventStore>(CachedEventStoreComponentName).SingleInstance();
            }

            builder.Register(CreateInMemoryEventStore).As<IEventStore>().Named<IEventStore>(InMemoryEventStoreComponentName).SingleInstance();

            // Only the proxy is registered; the two repositories it wraps are created inside its
            // factory and cannot be resolved on their own.
            builder.Register(CreateRepositoryProxy).AsImplementedInterfaces().SingleInstance();
            
            builder.Register(CreateGameHost).As<IGameHost>().SingleInstance();

            // A single bus instance backs all three interfaces, so publishers and listeners share
            // the same in-memory bus.
            builder.Register(CreateServiceBus).As<IServiceBus>()
                .As<IServiceBusListener>()
                .As<IServiceBusPublisher>()
                .SingleInstance();

            builder.RegisterType<GameControllerFactory>()
                .As<IGameControllerFactory>()
                .SingleInstance();
            builder.RegisterType<AutofacCommandExecutor>().As<ICommandExecutor>().SingleInstance();
            builder.RegisterType<SubscriptionConfigurator>().As<ISubscriptionConfigurator>();
            builder.RegisterType<InfrastructureCommandTranslator>().As<IInfrastructureCommandTranslator>();
            
            builder.RegisterType<DefaultGameDescriptorProvider>().As<IGameDescriptorProvider>();

            builder.Register(CreatePowerSupplyStatusProvider).As<IPowerSupplyStatusProvider>().SingleInstance();

            // Registered as an aggregator; CreateCommandSender later resolves it by its concrete
            // type.
            builder.RegisterType<CommandTracker>().AsAggregator();

            builder.Register(CreateCommandSender)
                .As<ICommandSender>()
                .SingleInstance();

            // Command handlers are discovered by scanning the assemblies that contain Command and
            // ErrorCode.
            AutofacCommandExecutor.RegisterCommandHandlers(builder)
                .From(typeof(Command).Assembly)
                .From(typeof(ErrorCode).Assembly);

            builder.RegisterType<CountryRegistry>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Passed as a delegate to each SQLiteEventStore created by CreateEventStoreRaw.
        /// </summary>
        protected abstract void ApplyEventSerializerOptions(JsonSerializerSettings settings);

        private static IServiceBus CreateServiceBus(IComponentContext context)
        {
            // Builds a new in-memory bus with default options. The context argument is unused, and
            // the SingleInstance registration keeps this to one bus per container.
            return InMemoryServiceBusFactory.New().WithOptions(InMemoryServiceBusOptions.Default).CreateServiceBus();
        }

        private static ICommandSender CreateCommandSender(IComponentContext context)
        {
            // Sending goes through the tracker decorator first and then reaches a plain
            // CommandSender bound to the singleton bus.
            return new DiagnosticsCommandSenderDecorator(
                context.Resolve<CommandTracker>(), 
                new CommandSender(context.Resolve<IServiceBus>()));
        }

        private static RepositoryProxy CreateRepositoryProxy(IComponentContext context)
        {
            // Both repositories are built fresh for the proxy, and each one wraps its
            // FixtureRepository in an AggregateRepositoryCacheDecorator.
            return new RepositoryProxy(
                context.Resolve<IGameDataManager>(),
                CreateInMemoryRepository(context),
                CreatePersistentRepository(context));
        }

        private static IAggregateRepository<Fixture, string> CreatePersistentRepository(IComponentContext context)
        {
            // Reads through the "EventStore" name, so whether this store is cached follows the
            // configuration flag.
            return new AggregateRepositoryCacheDecorator<Fixture, string>(
                new FixtureRepository(context.ResolveNamed<IEventStore>(CachedEventStoreComponentName), context.Resolve<IGameRulesetProvider>(), context.Resolve<IEventBackwardsResolver>())
            );
        }

        private static IAggregateRepository<Fixture, string> CreateInMemoryRepository(IComponentContext context)
        {
            return new AggregateRepositoryCacheDecorator<Fixture, string>(
                new FixtureRepository(context.ResolveNamed<IEventStore>(InMemoryEventStoreComponentName), context.Resolve<IGameRulesetProvider>(), context.Resolve<IEventBackwardsResolver>())
            );
        }

        private IEventStore CreateEventStoreRaw(IComponentContext context)
        {
            // The database name and password come from EnvironmentConfigurationBase, which is why
            // the configuration is cast here.
            return new SQLiteEventStore(((EnvironmentConfigurationBase)_configuration).EventStoreDatabaseName, ((EnvironmentConfigurationBase)_configuration).LocalStoragePassword, ApplyEventSerializerOptions);
        }

        private static IEventStore CreateInMemoryEventStore(IComponentContext context)
        {
            return new InMemoryEventStore();
        }

        private static IEventStore CreateEventStore(IComponentContext context)
        {
            // Wraps the persistent-named singleton, so the cached and raw names share one SQLite
            // store whenever the flag is off.
            return new EventStoreCacheDecorator(context.ResolveNamed<IEventStore>(PersistentEventStoreComponentName));
        }

        private static IEventPublisher CreateEventPublisher(IComponentContext context)
        {
            // Publishes on the same singleton bus that CreateServiceBus registers under
            // IServiceBusPublisher.
            return new ServiceBusEventPublisher(context.Resolve<IServiceBusPublisher>());
        }

        private IPowerSupplyStatusProvider CreatePowerSupplyStatusProvider(IComponentContext context)
        {
            // The factory chooses the implementation for the running operating system and queries
            // it at the interval set in configuration.
            return new PowerSupplyStatusProviderFactory().CreateForCurrentOperatingSystem(((EnvironmentConfigurationBase)_configuration).PowerSupplyStatusQueryInterval);
        }

        private IGameHost CreateGameHost(IComponentContext context)
        {
            // The host uses the machine name and equipment group to identify itself, the shared
            // bus for messaging, the cached-name event store, and TimeProvider.System as its
            // clock.
            return new GameHost(Environment.MachineName,
                _equipmentGroup,
                context.Resolve<IServiceBus>(),
                context.Resolve<ISubscriptionConfigurator>(),
                context.Resolve<IGameControllerFactory>(),
                context.ResolveNamed<IEventStore>(CachedEventStoreComponentName),
                TimeProvider.System,
                10.Seconds(),
                10.Seconds(),
                2.Seconds(),
                context.Resolve<IGameDescriptorProvider>(), null);
        }
    }
}
