/*
 * Base module for local storage. It registers the game data manager, the EULA service and two
 * SQLite-backed stores, one in the main local data file and one in a sibling shared file. The
 * shared store's repositories are found by scanning its assembly. The game data manager is
 * assembled from repositories, two named event stores and the test game data manager, all resolved
 * from the container. Subclasses must supply the EULA service through CreateEulaService.
 */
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
using QuadeTra.LiveStats.LocalStorage.SQLite;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public abstract class LocalStorageRegistrationModuleBase : Module
    {
        /// <summary>
        /// Protected so that subclasses can read the same configuration in CreateEulaService.
        /// </summary>
        protected readonly EnvironmentConfiguration Configuration;

        protected LocalStorageRegistrationModuleBase(EnvironmentConfiguration configuration)
        {
            Configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateGameDataManager).AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.Register(CreateEulaService).AsSelf().SingleInstance();

            // The local data store answers both the basketball repositories (games, licences, application
            // settings) and the shared ones the game data manager reads. The two stores keep tables of the
            // same names in different forms: each has its own file.
            builder.Register(_ => new Repository(Configuration.LocalDataDatabaseName)).AsImplementedInterfaces().SingleInstance();
            // The shared file name is derived from the main one with Path.ChangeExtension, so
            // local.db becomes local.shared.sqlite. The store is opened with the local storage
            // password.
            builder.Register(_ => new SQLiteRepository(Options.Create(new SQLiteConfig(System.IO.Path.ChangeExtension(Configuration.LocalDataDatabaseName, ".shared.sqlite"), Configuration.LocalStoragePassword))))
                .AsSelf().AsImplementedInterfaces().SingleInstance();
            // Picks up every type named SQLite…Repository in that assembly. SQLiteRepository
            // itself is left out so that the explicit registration above, built with its options,
            // remains the one the container uses.
            builder.RegisterAssemblyTypes(typeof(SQLiteRepository).Assembly)
                .Where(type => type.Name.StartsWith("SQLite") && type.Name.EndsWith("Repository") && type != typeof(SQLiteRepository))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<TestGameDataManager>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        private IGameDataManager CreateGameDataManager(IComponentContext context)
        {
            var sqlizeRepository = new Repository(Configuration.LocalDataDatabaseName);

            // Both event stores are resolved by name and must be registered under exactly these
            // keys.
            var persistentEventStore = context.ResolveNamed<IEventStore>("EventStore");
            var inMemoryEventStore = context.ResolveNamed<IEventStore>("InMemoryEventStore");

            return new GameDataManager(context.Resolve<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>(), context.Resolve<QuadeTra.LiveStats.LocalStorage.ReportsSettings.IReportsSettingsRepository>(), persistentEventStore, inMemoryEventStore, context.Resolve<ITestGameDataManager>());
        }

        /// <summary>
        /// Implemented by each concrete module. It is called when the Eula service is first
        /// resolved, and the result is kept as a singleton.
        /// </summary>
        protected abstract Eula.Eula CreateEulaService(IComponentContext context);
    }
}
