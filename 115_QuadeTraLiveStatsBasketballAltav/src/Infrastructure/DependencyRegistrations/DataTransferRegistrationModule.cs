/*
 * Registers the game-file and app-data transfer services with Autofac, each as one shared instance
 * exposed under all its implemented interfaces. Types whose constructors the container can satisfy
 * are registered by type. The importer, exporter, packager and publisher are built by factory
 * methods, because they need a named event store, values decoded at resolve time, or the root
 * folder path passed to the module's constructor.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.WinDesktop;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Basketball.Configuration.Decryptors;
using QuadeTra.LiveStats.Configuration.Application;
using GameFileImporter = QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling.GameFileImporter;
using GameFileExporter = QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling.GameFileExporter;
using IGameFileImporter = QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling.IGameFileImporter;
using IGameFileExporter = QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling.IGameFileExporter;
using IAppDataPackager = QuadeTra.LiveStats.Basketball.Altavel.DataTransfer.IAppDataPackager;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations {
    public class DataTransferRegistrationModule : Module {
        /// <summary>
        /// Name under which the importer and exporter resolve their IEventStore; a store must be
        /// registered under exactly this name, or resolving either of them fails.
        /// </summary>
        private const string EventStoreName = "EventStore";

        /// <summary>
        /// Keys passed to DecryptCipher.Decrypt, one for each publisher argument, in the order they
        /// are declared here.
        /// </summary>
        private const int AwsPostBucketFullDefaultAccessKey = 4;
        private const int AwsPostBucketFullDefaultSecretKey = 5;
        private const int AwsPostBucketFull = 6;
        private const int AwsPostBucketFullRegionName = 7;
        private const int AwsPostBucketPartial = 8;

        /// <summary>
        /// Root folder that the packager zips; it is kept as a field because the packager factory
        /// is an instance method, unlike the other, static factories.
        /// </summary>
        private readonly string appDataRootFolderPath;

        public DataTransferRegistrationModule(string appDataRootFolderPath) {
            this.appDataRootFolderPath = appDataRootFolderPath;
        }

        protected override void Load(ContainerBuilder builder) {
            builder.RegisterType<GameFileSerializerFactory>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DtoSerializer>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileReader>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileWriter>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileBackupService>().AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateGameFileExporter).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateGameFileImporter).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateAppDataPackager).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateAppDataPublisher).AsImplementedInterfaces().SingleInstance();
            base.Load(builder);
        }

        /// <summary>
        /// The importer and exporter share the same named event store, local game repository and
        /// print manager; only the exporter also receives the application metadata.
        /// </summary>
        private static IGameFileImporter CreateGameFileImporter(IComponentContext context) =>
            new GameFileImporter(context.ResolveNamed<IEventStore>(EventStoreName), context.Resolve<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>(), context.Resolve<IPrintManager>());

        private static IGameFileExporter CreateGameFileExporter(IComponentContext context) =>
            new GameFileExporter(context.ResolveNamed<IEventStore>(EventStoreName), context.Resolve<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>(), context.Resolve<IPrintManager>(), context.Resolve<IApplicationMetadata>());

        /// <summary>
        /// Decryption runs when the publisher is first resolved, not when the module loads; because
        /// the publisher is a single instance, it runs once per container.
        /// </summary>
        private static IAppDataPublisher CreateAppDataPublisher(IComponentContext context) => new AwsAppDataPublisher(
            DecryptCipher.Decrypt(AwsPostBucketFullDefaultAccessKey),
            DecryptCipher.Decrypt(AwsPostBucketFullDefaultSecretKey),
            DecryptCipher.Decrypt(AwsPostBucketFull),
            DecryptCipher.Decrypt(AwsPostBucketFullRegionName),
            DecryptCipher.Decrypt(AwsPostBucketPartial));

        private IAppDataPackager CreateAppDataPackager(IComponentContext context) => new AppDataToZipPackager(appDataRootFolderPath);
    }
}
