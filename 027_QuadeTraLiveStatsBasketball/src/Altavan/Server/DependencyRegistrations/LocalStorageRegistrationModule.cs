namespace QuadeTra.LiveStats.Basketball.Altavan.Server.DependencyRegistrations
{
    using System;
    using Autofac;
    using Configuration;
    using Eula;
    using Infrastructure.DependencyRegistrations;
    using LocalStorage.ApplicationSettings;
    using Properties;
    using LocalStorage.Sqlite;
    using LiveStats.LocalStorage.SQLite;
    using Microsoft.Extensions.Options;

    public class LocalStorageRegistrationModule : LocalStorageRegistrationModuleBase
    {
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration) : base(configuration)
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
            builder.RegisterType<LocalStorage.TestGameDataManager>().AsImplementedInterfaces().SingleInstance();
        }

        /// <summary>
        /// The EULA service gets its URLs from the environment configuration and the bundled
        /// ALTAVAN licence text as its resource.
        /// </summary>
        protected override Eula CreateEulaService(IComponentContext context) =>
            new Eula(
                Configuration.EulaHashUrl,
                Configuration.EulaContentUrl,
                context.Resolve<IApplicationSettingsRepository>(),
                Resources.ALTAVANEula,
                () => { Environment.Exit(exitCode: 1); }
            );
    }
}
