/*
 * A concrete product module passes its app data root path to the constructor and implements the
 * three factory methods. Load registers the shared file services and also registers those methods
 * as delegates, so each product's publisher and serializers become singletons alongside them. The
 * exporter and importer are built by hand so that each receives the event store registered under
 * the name "EventStore".
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// Game file reading, writing, import, export and backup on the persistent event store, and the packaging of
    /// the app data folder; each product supplies its app-data publisher and its serializers.
    /// </summary>
    public abstract class DataTransferRegistrationModuleBase : Module
    {
        /// <summary>
        /// Used only when creating the zip packager.
        /// </summary>
        private readonly string _appDataRootFolderPath;

        protected DataTransferRegistrationModuleBase(string appDataRootFolderPath)
        {
            _appDataRootFolderPath = appDataRootFolderPath;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Reader, writer and backup service are exposed under all their interfaces, with one
            // instance each for the container's lifetime.
            builder.RegisterType<GameFileReader>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileWriter>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileBackupService>().AsImplementedInterfaces().SingleInstance();
            // The exporter also receives the print manager and the application metadata; the
            // importer below takes the same store, repository and print manager but no metadata.
            builder.Register(c => new GameFileExporter(c.ResolveNamed<IEventStore>("EventStore"), c.Resolve<ILocalGameRepository>(), c.Resolve<IPrintManager>(), c.Resolve<IApplicationMetadata>()))
                .AsImplementedInterfaces().SingleInstance();
            builder.Register(c => new GameFileImporter(c.ResolveNamed<IEventStore>("EventStore"), c.Resolve<ILocalGameRepository>(), c.Resolve<IPrintManager>()))
                .AsImplementedInterfaces().SingleInstance();
            // The packager captures the root path given at construction.
            builder.Register(c => new AppDataToZipPackager(_appDataRootFolderPath)).AsImplementedInterfaces().SingleInstance();
            // Each abstract factory runs once, at first resolution, with the component context, so
            // an implementation can resolve other registered services.
            builder.Register(CreateAppDataPublisher).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateDtoSerializer).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateGameFileSerializerFactory).AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Returns the product's publisher of the app data.
        /// </summary>
        protected abstract IAppDataPublisher CreateAppDataPublisher(IComponentContext context);

        protected abstract IDtoSerializer CreateDtoSerializer(IComponentContext context);

        /// <summary>
        /// Returns the product's factory of game file serializers.
        /// </summary>
        protected abstract IGameFileSerializerFactory CreateGameFileSerializerFactory(IComponentContext context);
    }
}
