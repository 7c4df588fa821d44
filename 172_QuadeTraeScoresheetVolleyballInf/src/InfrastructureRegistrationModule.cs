/*
 * Wires the volleyball scoresheet's core runtime into an Autofac container: an in-memory service
 * bus, a LiteDB event store wrapped in a cache, the game host and its controllers, command
 * sending, event publishing and several LiteDB repositories. The factory methods read database
 * names and the password from the environment kept by the constructor. They run when a component
 * is first resolved, not during Load. Most registrations are singletons, so the bus, the event
 * stores and the repositories are each one shared object. The bus the command sender resolves is
 * the same object the event publisher writes to and the game host receives.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.LiteDB;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.LocalStorage.LiteDB.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LiteDB.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.LiteDB.Streaming;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.Utils.Extensions;
using LiteDB;
using LocalGame = QuadeTra.eScoresheet.Volleyball.LocalStorage.LocalGame;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class InfrastructureRegistrationModule : Module
    {
        /// <summary>
        /// Key of the uncached LiteDB store; being private, it is only asked for by name in
        /// CreateEventStore, which hands that store to the cache decorator.
        /// </summary>
        private const string PersistentEventStoreComponentName = "EventStoreRaw";
        /// <summary>
        /// Public so other code can resolve the cached store by name. That named resolve and an
        /// unnamed IEventStore resolve come from one singleton registration, so both return the
        /// same object.
        /// </summary>
        public const string CachedEventStoreComponentName = "EventStore";

        /// <summary>
        /// Read by the instance factory methods at first resolve, so its configuration must be
        /// complete before the container resolves anything that depends on them.
        /// </summary>
        private readonly LiveStatsEnvironment _environment;

        public InfrastructureRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateEventPublisher).As<IEventPublisher>().SingleInstance();

            // Both event stores are exposed as IEventStore, and Autofac serves the last
            // registration for an unnamed resolve. CreateGameHost therefore gets the cached
            // decorator, while the raw store stays reachable only by its name.
            builder.Register(CreateEventStoreRaw).As<IEventStore>()
                .Named<IEventStore>(PersistentEventStoreComponentName)
                .SingleInstance();
            builder.Register(CreateEventStore).As<IEventStore>().Named<IEventStore>(CachedEventStoreComponentName)
                .SingleInstance();

            // A singleton registered AsSelf and AsImplementedInterfaces resolves to one shared
            // object, whether asked for by concrete type or by any of its interfaces.
            builder.RegisterType<VolleyballRepository>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<EventBackwardsResolver>().As<IEventBackwardsResolver>().SingleInstance();

            builder.Register(CreateGameHost).As<IGameHost>().SingleInstance();
            // One singleton bus serves all three interfaces, so listeners, publishers and the
            // command sender all work over the same in-memory bus.
            builder.Register(CreateServiceBus).As<IServiceBus>()
                .As<IServiceBusListener>()
                .As<IServiceBusPublisher>()
                .SingleInstance();

            // This repository, the live stream status repository and the reports settings
            // repository are all given the same LocalDataDatabaseName.
            builder.Register(CreateLocalGameRepository).As<ILocalGameRepository<LocalGame>>()
                .SingleInstance();

            builder.Register(CreateLiveStreamPublishStatusRepository).AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<GameControllerFactory>().As<IGameControllerFactory>().SingleInstance();
            // The factory creates controllers through Func<string, IGameController>; the fixture id
            // is the string, the rest comes from here.
            builder.RegisterType<GameController>().As<IGameController>();
            // Like GameController, this registration and the two after the command executor have
            // no SingleInstance, so Autofac builds a new object for each resolve.
            builder.RegisterType<DefaultGameDescriptorProvider>().As<IGameDescriptorProvider>();
            builder.RegisterType<AutofacCommandExecutor>().As<ICommandExecutor>().SingleInstance();

            builder.RegisterType<SubscriptionConfigurator>().As<ISubscriptionConfigurator>();
            builder.RegisterType<InfrastructureCommandTranslator>().As<IInfrastructureCommandTranslator>();

            builder.Register(CreateCommandSender).As<ICommandSender>().SingleInstance();

            builder.RegisterType<CountryRegistry>().As<ICountryRegistry>().SingleInstance();

            builder.Register(CreateReportsSettingsRepository)
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();

            // Registered only under the interfaces it implements, with a new instance for each
            // resolve.
            builder.RegisterType<MachineIdProvider>().AsImplementedInterfaces();


            base.Load(builder);
        }

        /// <summary>
        /// Needs nothing from the context, so it does not depend on any other registration being
        /// present.
        /// </summary>
        private static IServiceBus CreateServiceBus(IComponentContext context)
        {
            return InMemoryServiceBusFactory.New()
                .WithOptions(InMemoryServiceBusOptions.Default)
                .CreateServiceBus();
        }

        private static ICommandSender CreateCommandSender(IComponentContext context)
        {
            // Resolves the singleton bus, so commands go onto the same bus that is passed to the
            // game host.
            var serviceBus = context.Resolve<IServiceBus>();
            return new CommandSender(serviceBus);
        }

        private static IEventPublisher CreateEventPublisher(IComponentContext context)
        {
            var publisher = context.Resolve<IServiceBusPublisher>();
            return new ServiceBusEventPublisher(publisher);
        }

        private static IEventStore CreateEventStore(IComponentContext context)
        {
            // Wraps the named raw store, so the cached and the raw registrations share the same
            // LiteDB store underneath.
            return new EventStoreCacheDecorator(context.ResolveNamed<IEventStore>(PersistentEventStoreComponentName));
        }

        /// <summary>
        /// An instance method because it reads the environment; the configured database name is
        /// parsed as a LiteDB connection string.
        /// </summary>
        private IEventStore CreateEventStoreRaw(IComponentContext context)
        {
            // Opened with the local storage password.
            return new LiteDbEventStore(new ConnectionString(_environment.Configuration.EventStoreDatabaseName)
            {
                Password = _environment.Configuration.LocalStoragePassword
            }, true);
        }

        private LiteDBLocalGameRepository<LocalGame> CreateLocalGameRepository(IComponentContext context)
        {
            return new LiteDBLocalGameRepository<LocalGame>(_environment.Configuration.LocalDataDatabaseName);
        }

        private LiteDbLiveStreamPublishStatusRepository<LiveStreamPublishStatus> CreateLiveStreamPublishStatusRepository(IComponentContext context)
        {
            return new LiteDbLiveStreamPublishStatusRepository<LiveStreamPublishStatus>(
                _environment.Configuration.LocalDataDatabaseName);
        }

        /// <summary>
        /// Takes the bus, the subscription configurator, the controller factory, the cached event
        /// store and a descriptor provider from the container. It builds the host with the machine
        /// name and the application id; the command loop and the event loop each get 10 seconds and
        /// the processing delay 1 millisecond.
        /// </summary>
        private IGameHost CreateGameHost(IComponentContext context)
        {
            var serviceBus = context.Resolve<IServiceBus>();
            var communicationConfigurator = context.Resolve<ISubscriptionConfigurator>();
            var controllerFactory = context.Resolve<IGameControllerFactory>();
            var eventStore = context.Resolve<IEventStore>();
            var commandLoopInterval = 10.Seconds();
            var eventLoopInterval = 10.Seconds();
            var processingDelay = 1.Milliseconds();

            var gameDescriptorProvider = context.Resolve<IGameDescriptorProvider>();
            // TimeProvider.System ties the host to the real clock.
            var gameHost = new GameHost(
                Environment.MachineName, _environment.ApplicationMetadata.ApplicationId,
                serviceBus,
                communicationConfigurator, controllerFactory,
                eventStore,
                TimeProvider.System,
                commandLoopInterval,
                eventLoopInterval,
                processingDelay,
                gameDescriptorProvider);

            return gameHost;
        }

        private IReportsSettingsRepository<Reporting.VolleyballReportsSettings> CreateReportsSettingsRepository(IComponentContext context)
        {
            return new LiteDBReportsSettingsStorage<Reporting.VolleyballReportsSettings>(_environment.Configuration.LocalDataDatabaseName);
        }

    }
}
