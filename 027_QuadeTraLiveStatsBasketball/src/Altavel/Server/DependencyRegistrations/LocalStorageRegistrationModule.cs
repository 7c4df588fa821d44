using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Eula;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations
{
    public class LocalStorageRegistrationModule : LocalStorageRegistrationModuleBase
    {
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// The local data store answers both the basketball repositories (games, licences,
        /// application settings) and the shared ones the game data manager reads.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // The two stores keep tables of the same names in different forms: each has its own file.
            builder.Register(_ => new Repository(Configuration.LocalDataDatabaseName)).AsImplementedInterfaces().SingleInstance();
            builder.Register(_ => new SQLiteRepository(Options.Create(new SQLiteConfig(System.IO.Path.ChangeExtension(Configuration.LocalDataDatabaseName, ".shared.sqlite"), Configuration.LocalStoragePassword))))
                .AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterAssemblyTypes(typeof(SQLiteRepository).Assembly)
                .Where(type => type.Name.StartsWith("SQLite") && type.Name.EndsWith("Repository") && type != typeof(SQLiteRepository))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<TestGameDataManager>().AsImplementedInterfaces().SingleInstance();
        }

        /// <summary>
        /// Builds the licence-terms service from the configured hash and content addresses, the
        /// settings repository and the bundled licence text.
        /// </summary>
        protected override Eula.Eula CreateEulaService(IComponentContext context)
        {
            return new Eula.Eula(
                Configuration.EulaHashUrl,
                Configuration.EulaContentUrl,
                context.Resolve<IApplicationSettingsRepository>(),
                Properties.Resources.ALTAVELEula,
                () => System.Environment.Exit(1));
        }
    }
}
