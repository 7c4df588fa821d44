/*
 * Registers with an Autofac container the local SQLite storage, the event stores, the in-memory
 * service bus, command sending and the game host that together run a game. The factory methods
 * read the environment configuration and application metadata captured by the constructor. Most
 * components are singletons, so consumers share one repository, one bus and one store per name.
 * Three event stores are registered under names: an in-memory one, a raw SQLite one, and a caching
 * decorator over the raw one; the game controller factory and the game host pick among them by
 * name. Commands go out through the diagnostics-wrapped command sender over the shared bus, and
 * game controllers publish events through a publisher over that same bus instance.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Autofac.Core;
using QuadeTra.DateProviders;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Infrastructure.Diagnostics;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.LocalStorage.License;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using QuadeTra.LiveStats.LocalStorage.SQLite.ApplicationSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedLicense;
using QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.License;
using QuadeTra.LiveStats.LocalStorage.SQLite.LiveScoreboard;
using QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;
using QuadeTra.LiveStats.LocalStorage.SQLite.Officials;
using QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.Signatures;
using QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    /// <summary>
    ///     Registration module for all infrastructure components that are required to startup a game
    ///     and enable communication between the LiveStats Client and the Game Server.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InfrastructureRegistrationModule : Module
    {
        /// <summary>
        /// Kept private; within this module only CreateEventStore resolves this name, and only to
        /// wrap the raw store in the cache decorator.
        /// </summary>
        private const string PersistentEventStoreComponentName = "EventStoreRaw";
        /// <summary>
        /// Public so other registrations can resolve the cached persistent store by name; GameHost
        /// and the first game controller delegate use it.
        /// </summary>
        public const string CachedEventStoreComponentName = "EventStore";
        /// <summary>
        /// Public name of the non-persistent store; the second game controller delegate resolves
        /// it.
        /// </summary>
        public const string InMemoryEventStoreComponentName = "InMemoryEventStore";

        /// <summary>
        /// Supplies the application id passed to GameHost.
        /// </summary>
        private readonly IApplicationMetadata _applicationMetadata;

        /// <summary>
        /// Supplies the database names, the local storage password and the two feature flags read
        /// when the SQLite repository and event store are built.
        /// </summary>
        private readonly EnvironmentConfiguration _configuration;

        /// <summary>
        ///     Creates a new instance of <see cref="InfrastructureRegistrationModule" />.
        /// </summary>
        /// <param name="applicationMetadata">Metadata for the LiveStats Client application the module is being registered within.</param>
        /// <param name="configuration">Configuration for the LiveStats environment the module is being registered within.</param>
        public InfrastructureRegistrationModule(IApplicationMetadata applicationMetadata,
                                                EnvironmentConfiguration configuration)
        {
            _applicationMetadata = applicationMetadata;
            _configuration = configuration;
        }

        /// <summary>
        /// Order matters where one service type is registered more than once: Autofac gives an
        /// unnamed dependency the last registration, so a plain IEventStore gets the cached store
        /// registered after the other two. Components registered without SingleInstance get a new
        /// instance on each resolve.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // database
            builder.Register(CreateRepository)
                    .AsSelf()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            // Like the SQLiteRepository registered above, each repository is a singleton exposed
            // only through its interfaces, so consumers of an interface share one instance.
            builder.RegisterType<SQLiteApplicationSettingsRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteInVenueFeedLicenseRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteInVenueFeedSettingsRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteLicenseRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteLiveScoreboardSettingsRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteLocalGameRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteReportSettingsRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteReportsSettingsRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteLiveStreamPublishStatusRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteReportStorePublishStatusRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteRemotePublisherPublishStatusRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteDataPlatformSubscriberStatusRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteRemoteStorePublishStatusRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteRefereeSignOffRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteStreamingSettingsRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.RegisterType<SQLiteSignatureRepository>()
                    .AsImplementedInterfaces()
                    .SingleInstance();

            // event publishing
            builder.Register(CreateEventPublisher)
                    .As<IEventPublisher>()
                    .SingleInstance();

            // Each of the three IEventStore registrations is also named. IEnumerable<IEventStore>
            // would yield all three, while a plain IEventStore dependency receives only the last
            // one.
            builder.Register(CreateInMemoryEventStore)
                    .As<IEventStore>()
                    .Named<IEventStore>(InMemoryEventStoreComponentName)
                    .SingleInstance();

            // Internal use only. Use IEventStore registered under CachedEventStoreComponentName when injecting IEventStore.
            builder.Register(CreateEventStoreRaw)
                    .As<IEventStore>()
                    .Named<IEventStore>(PersistentEventStoreComponentName)
                    .SingleInstance();

            // Must stay after the in-memory and raw registrations so that it remains the default
            // for an unnamed IEventStore.
            builder.Register(CreateEventStore)
                    .As<IEventStore>()
                    .Named<IEventStore>(CachedEventStoreComponentName)
                    .SingleInstance();

            builder.Register(CreateGameHost)
                    .As<IGameHost>()
                    .SingleInstance();

            // One registration serves three interfaces with SingleInstance, so the event
            // publisher, the command sender and the game host all use the same bus object.
            builder.Register(CreateServiceBus)
                    .As<IServiceBus>()
                    .As<IServiceBusListener>()
                    .As<IServiceBusPublisher>()
                    .SingleInstance();

            builder.Register(CreateCommandSender)
                    .As<ICommandSender>()
                    .SingleInstance();

            builder.Register(CreateGameControllerFactory)
                    .As<IGameControllerFactory>()
                    .SingleInstance();

            // Not a singleton: each component that depends on it gets its own provider.
            builder.RegisterType<DefaultGameDescriptorProvider>()
                    .As<IGameDescriptorProvider>();

            builder.RegisterType<AutofacCommandExecutor>()
                    .As<ICommandExecutor>()
                    .SingleInstance();

            // The subscription configurator and the command translator are created per resolve as
            // well.
            builder.RegisterType<SubscriptionConfigurator>()
                    .As<ISubscriptionConfigurator>();

            builder.RegisterType<InfrastructureCommandTranslator>()
                    .As<IInfrastructureCommandTranslator>();

            builder.RegisterType<CountryRegistry>()
                    .As<ICountryRegistry>()
                    .SingleInstance();

            // MachineIdProvider is exposed through all its interfaces and is created per resolve.
            builder.RegisterType<Configuration.MachineIdProvider>()
                    .AsImplementedInterfaces();

            builder.Register(CreateImageClient)
                    .AsImplementedInterfaces()
                    .SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Resolving IComponentContext from c gives a context that stays usable after this call.
        /// The delegates below run later, whenever the factory builds a controller, and the
        /// temporary c must not be captured for that. Both delegates build a GameController for a
        /// fixture id with the shared executor and publisher. They differ only in the event store:
        /// the first uses the cached SQLite-backed store, the second the in-memory one.
        /// </summary>
        private static IGameControllerFactory CreateGameControllerFactory(IComponentContext c)
        {
            var context = c.Resolve<IComponentContext>();

            return new GameControllerFactory(
                fixtureId => new GameController(fixtureId,
                                                context.Resolve<ICommandExecutor>(),
                                                context.ResolveNamed<IEventStore>(CachedEventStoreComponentName),
                                                context.Resolve<IEventPublisher>()),
                fixtureId => new GameController(fixtureId,
                                                context.Resolve<ICommandExecutor>(),
                                                context.ResolveNamed<IEventStore>(InMemoryEventStoreComponentName),
                                                context.Resolve<IEventPublisher>()));
        }

        /// <summary>
        /// Hook for subclasses to adjust the JSON settings of the SQLite event store. It is passed
        /// as a callback in CreateEventStoreRaw and is empty here, so the settings are left
        /// unchanged.
        /// </summary>
        protected virtual void ApplyEventSerializerOptions(JsonSerializerSettings settings)
        {
        }

        /// <summary>
        /// Built with the default in-memory options; the context argument is unused.
        /// </summary>
        private static IServiceBus CreateServiceBus(IComponentContext context)
        {
            return InMemoryServiceBusFactory.New()
                                            .WithOptions(InMemoryServiceBusOptions.Default)
                                            .CreateServiceBus();
        }

        /// <summary>
        /// The send timeout and the result timeout are each 5 seconds. The CommandSender is wrapped
        /// by a diagnostics decorator whose CommandTracker is built over the resolved
        /// IEventStreamSubscriber.
        /// </summary>
        private static ICommandSender CreateCommandSender(IComponentContext context)
        {
            var sendTimeout = 5.Seconds();
            var resultTimeout = 5.Seconds();

            return new Infrastructure.Diagnostics.DiagnosticsCommandSenderDecorator(new Infrastructure.Diagnostics.CommandTracker(context.Resolve<IEventStreamSubscriber>()),
                                                         new CommandSender(context.Resolve<IServiceBus>(), sendTimeout, resultTimeout));
        }

        private IGameHost CreateGameHost(IComponentContext context)
        {
            // The lambda is invoked immediately in the constructor call below, so the machine name
            // is read once, when the host is built.
            var machineNameProvider = () => Environment.MachineName;
            var applicationInstanceId = _applicationMetadata.ApplicationId;
            // Idle checks and shutdown both use 10-second intervals, and the clock ticks every
            // millisecond.
            var idleCheckInterval = 10.Seconds();
            var shutdownInterval = 10.Seconds();
            var clockTickInterval = 1.Milliseconds();

            // The host gets the cached store, the same one the first controller delegate uses; the
            // last argument is passed as null.
            return new GameHost(
                                machineNameProvider(),
                                applicationInstanceId,
                                context.Resolve<IServiceBus>(),
                                context.Resolve<ISubscriptionConfigurator>(),
                                context.Resolve<IGameControllerFactory>(),
                                context.ResolveNamed<IEventStore>(CachedEventStoreComponentName),
                                context.Resolve<TimeProvider>(),
                                idleCheckInterval,
                                shutdownInterval,
                                clockTickInterval,
                                context.Resolve<IGameDescriptorProvider>(),
                                null);
        }

        private static IEventPublisher CreateEventPublisher(IComponentContext context)
        {
            // This resolves the same bus instance registered as IServiceBus, so events are
            // published on the bus the game host uses.
            var serviceBusPublisher = context.Resolve<IServiceBusPublisher>();
            var eventPublisher = new ServiceBusEventPublisher(serviceBusPublisher);

            return eventPublisher;
        }

        private IEventStore CreateEventStoreRaw(IComponentContext context)
        {
            // Opens the SQLite event store named in the environment configuration with the local
            // storage password. ApplyEventSerializerOptions is passed as its serializer callback,
            // so a subclass override takes effect here.
            return new SQLiteEventStore(_configuration.EventStoreDatabaseName, _configuration.LocalStoragePassword, ApplyEventSerializerOptions);
        }

        private static IEventStore CreateEventStore(IComponentContext context)
        {
            // Resolves the raw store by name. A plain IEventStore resolve here would return this
            // same default registration, and Autofac would reject it as a circular dependency.
            return new EventStoreCacheDecorator(context.ResolveNamed<IEventStore>(PersistentEventStoreComponentName));
        }

        private static IEventStore CreateInMemoryEventStore(IComponentContext context)
        {
            return new InMemoryEventStore();
        }

        private SQLiteRepository CreateRepository(IComponentContext context)
        {
            // Builds the shared repository config from the local data database name and the
            // storage password. Only two of the flag arguments vary, taken from
            // IsReportsStorageEnabled and IsRefereeSignOffEnabled, and all the others are true.
            var config = new SQLiteConfig(_configuration.LocalDataDatabaseName,
                                            _configuration.LocalStoragePassword,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            true,
                                            _configuration.IsReportsStorageEnabled,
                                            _configuration.IsRefereeSignOffEnabled,
                                            true,
                                            true,
                                            true);

            // Options.Create wraps the config in the IOptions<SQLiteConfig> that the repository
            // constructor takes.
            return new SQLiteRepository(Options.Create(config));
        }

        private static IImageClient CreateImageClient(IComponentContext context)
        {
            // The logger and the HTTP client factory are resolved from the container; the client
            // is registered as a singleton, so it is built once.
            return new ImageClient(context.Resolve<Microsoft.Extensions.Logging.ILogger<ImageClient>>(),
                                    context.Resolve<System.Net.Http.IHttpClientFactory>());
        }
    }
}
