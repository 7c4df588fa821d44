using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Eula;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.SQLite;
using QuadeTra.LiveStats.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Shared local storage wiring; subclasses supply only the EULA service.
    /// </summary>
    public abstract class LocalStorageRegistrationModuleBase : Module
    {
        protected readonly EnvironmentConfiguration Configuration;

        protected LocalStorageRegistrationModuleBase(EnvironmentConfiguration configuration)
        {
            Configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateGameDataManager).AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.Register(CreateEulaService).AsSelf().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Each resolve opens a Repository on LocalDataDatabaseName, but the singleton registration
        /// means this runs once per container.
        /// </summary>
        private IGameDataManager CreateGameDataManager(IComponentContext context)
        {
            var sqlizeRepository = new Repository(Configuration.LocalDataDatabaseName);

            // Both named event stores, "EventStore" and "InMemoryEventStore", must be registered
            // elsewhere or resolution fails here.
            var persistentEventStore = context.ResolveNamed<IEventStore>("EventStore");
            var inMemoryEventStore = context.ResolveNamed<IEventStore>("InMemoryEventStore");

            return new GameDataManager(context.Resolve<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>(), context.Resolve<QuadeTra.LiveStats.LocalStorage.ReportsSettings.IReportsSettingsRepository>(), persistentEventStore, inMemoryEventStore, context.Resolve<ITestGameDataManager>());
        }

        protected abstract Eula.Eula CreateEulaService(IComponentContext context);
    }
}
