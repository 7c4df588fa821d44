/*
 * Adds basketball-specific infrastructure on top of the shared desktop infrastructure module. It
 * registers an archived-games cleaner, a repository proxy over two fixture repositories and a
 * country registry, and sets league-dependent event serializer options. The proxy pairs a
 * repository on the named "InMemoryEventStore" with one on the named "EventStore", each wrapped in
 * a caching decorator, plus the game data manager. The league given to the constructor is
 * consulted when the base module applies event serializer options.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Domain;
using Newtonsoft.Json;
using EnvironmentConfiguration = QuadeTra.LiveStats.Configuration.Environments.EnvironmentConfiguration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class InfrastructureRegistrationModule : DesktopBase.Modules.InfrastructureRegistrationModule
    {
        private readonly League _league;

        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration, IApplicationMetadata applicationMetadata, League league)
         : base(applicationMetadata, configuration)
        {
            _league = league;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateArchivedGamesCleaner).AsSelf().SingleInstance();

            // Only the proxy is registered; its two inner repositories are created inside the
            // factory and cannot be resolved on their own.
            builder.Register(CreateRepositoryProxy).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CountryRegistry>().AsImplementedInterfaces().SingleInstance();

            // Base registrations come after these. For any service both register, Autofac's
            // last-wins default picks the base one.
            base.Load(builder);
        }

        /// <summary>
        /// FIBA event payloads get a serialization binder built from the assembly of the event DTO
        /// types. ALTAVAN keeps the default binder. Any other league throws while the settings are
        /// applied.
        /// </summary>
        protected override void ApplyEventSerializerOptions(JsonSerializerSettings settings)
        {
            switch (_league)
            {
                case League.Fiba:
                    settings.SerializationBinder = new FibaNamespaceSerializationBinder(typeof(GameActionEventDto).Assembly);
                    break;
                case League.Altavan:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Argument order matters: the in-memory repository is passed before the persistent one.
        /// </summary>
        private static RepositoryProxy CreateRepositoryProxy(IComponentContext context)
            => new(context.Resolve<IGameDataManager>(), CreateInMemoryRepository(context), CreatePersistentRepository(context));

        /// <summary>
        /// Builds a fresh decorator and FixtureRepository per call; because the proxy is a single
        /// instance, this normally happens once.
        /// </summary>
        private static IAggregateRepository<Fixture, string> CreatePersistentRepository(IComponentContext context)
            => new AggregateRepositoryCacheDecorator<Fixture, string>(
                new FixtureRepository(
                    context.ResolveNamed<IEventStore>("EventStore"),
                    context.Resolve<IGameRulesetProvider>(),
                    context.Resolve<IEventBackwardsResolver>()));

        /// <summary>
        /// Identical to the persistent version except for the event store name.
        /// </summary>
        private static IAggregateRepository<Fixture, string> CreateInMemoryRepository(IComponentContext context)
            => new AggregateRepositoryCacheDecorator<Fixture, string>(
                new FixtureRepository(
                    context.ResolveNamed<IEventStore>("InMemoryEventStore"),
                    context.Resolve<IGameRulesetProvider>(),
                    context.Resolve<IEventBackwardsResolver>()));
                    
        /// <summary>
        /// Resolves IGameLifecycleManager, so the cleaner can only be created where the container
        /// provides one.
        /// </summary>
        private ArchivedGamesCleaner CreateArchivedGamesCleaner(IComponentContext context)
            => new(
                context.Resolve<Microsoft.Extensions.Logging.ILogger<ArchivedGamesCleaner>>(),
                context.Resolve<IGameDataManager>(),
                context.Resolve<IGameLifecycleManager>());
    }
}
