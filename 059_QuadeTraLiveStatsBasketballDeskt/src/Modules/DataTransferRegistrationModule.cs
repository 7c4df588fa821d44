/*
 * Registers the services that read, write, back up, import and export game files, each as one
 * shared instance under its implemented interfaces. The reader, writer, backup service and
 * exported-games directory provider are created by type. The importer, exporter, DTO serializer
 * and serializer factory are built by factory methods. Importer and exporter take the event store
 * registered under the name "EventStore", the local game repository and the print manager from the
 * container. The serializer and serializer factory are chosen by the league passed to the
 * constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba;
using QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Altavan;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class DataTransferRegistrationModule : Module
    {
        private readonly League _league;

        public DataTransferRegistrationModule(League league)
        {
            _league = league;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExportedGamesDirectoryProvider>().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<GameFileReader>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileWriter>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameFileBackupService>().AsImplementedInterfaces().SingleInstance();

            // Delegate registrations run only when first resolved, and SingleInstance then reuses
            // the result. The league switches below therefore run at first resolution, not while
            // the container is built.
            builder.Register(CreateGameFileExporter).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateGameFileImporter).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateDtoSerializer).AsImplementedInterfaces().SingleInstance();
            builder.Register(CreateGameFileSerializerFactory).AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Depends on a registration named exactly "EventStore"; if none exists under that name,
        /// resolving the importer fails.
        /// </summary>
        private static IGameFileImporter CreateGameFileImporter(IComponentContext context)
            => new GameFileImporter(
                context.ResolveNamed<IEventStore>("EventStore"),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<IPrintManager>());

        /// <summary>
        /// Takes the same named event store, repository and print manager as the importer, plus
        /// application metadata.
        /// </summary>
        private static IGameFileExporter CreateGameFileExporter(IComponentContext context)
            => new GameFileExporter(
                context.ResolveNamed<IEventStore>("EventStore"),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<IPrintManager>(),
                context.Resolve<IApplicationMetadata>());

        /// <summary>
        /// Needs nothing from the container. For example, League.Altavan yields an
        /// AltavanDtoSerializer, and an unlisted league throws ArgumentOutOfRangeException at first
        /// resolution.
        /// </summary>
        private IDtoSerializer CreateDtoSerializer(IComponentContext context)
            => _league switch
            {
                League.Fiba => new FibaDtoSerializer(),
                League.Altavan => new AltavanDtoSerializer(),
                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// Only the ALTAVAN factory needs application metadata. Any league other than FIBA or ALTAVAN
        /// throws when this is first resolved.
        /// </summary>
        private IGameFileSerializerFactory CreateGameFileSerializerFactory(IComponentContext context)
            => _league switch
            {
                League.Fiba => new FibaGameFileSerializerFactory(),
                League.Altavan => new AltavanGameFileSerializerFactory(context.Resolve<IApplicationMetadata>()),
                _ => throw new ArgumentOutOfRangeException()
            };
    }
}
