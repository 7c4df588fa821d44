/*
 * Registers the parts that move games to and from the remote data store. The remote data store
 * client reaches the server through a web API client, and its options carry the configured
 * application key. A resilient client wraps remote access. The import/export service combines the
 * persistent event store, the resilient client, local repositories and resolvers, while the
 * sending service and the aggregator complete the set. Only the sending service is a singleton and
 * the aggregator is per lifetime scope. The other registrations are built on each resolution.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using System;
using System.Net.Http;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer.Aggregation;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.RemoteDataStore.Client;
using QuadeTra.LiveStats.RemoteDataStore.Client.Legacy;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public class RemoteDataStoreRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public RemoteDataStoreRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // AsAggregator already exposes every implemented interface, with one instance per
            // lifetime scope.
            builder.RegisterType<RemoteDataStoreAggregator>().AsAggregator().AsImplementedInterfaces();

            // The delegate returns the V1 client, so that class's interfaces are exposed. There is
            // no lifetime, so each resolution builds a new client.
            builder.Register(RemoteDataStoreClient).AsImplementedInterfaces();

            builder.RegisterType<ResilientRemoteDataStoreClient>().AsImplementedInterfaces();

            builder.Register(RemoteDataStoreImportExportService).AsImplementedInterfaces();

            // One sending service for the whole container, resolvable as its own type and through
            // its interfaces.
            builder.RegisterType<RemoteDataStoreSendingService>().AsSelf().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        private RemoteDataStoreService RemoteDataStoreImportExportService(IComponentContext context)
        {
            // The same persistent event store key that the local storage module uses for the game
            // data manager.
            var eventStore = context.ResolveNamed<IEventStore>("EventStore");

            // A new RemoteDataStoreMapper is created for each service instance. Every other
            // argument is resolved from the container and must be registered there.
            return new RemoteDataStoreService(
                context.Resolve<Microsoft.Extensions.Logging.ILogger<RemoteDataStoreService>>(),
                eventStore,
                context.Resolve<IResilientRemoteDataStoreClient>(),
                new RemoteDataStoreMapper(),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<IPrematchService>(),
                context.Resolve<IMachineIdProvider>(),
                context.Resolve<IPrinterSettings>(),
                context.Resolve<IFixtureDataProvider>(),
                context.Resolve<IEventBackwardsResolver>());
        }

        /// <summary>
        /// The method name matches the type name, so the V1 type is written with its full namespace
        /// to tell the two apart.
        /// </summary>
        private RemoteDataStore.Client.V1.RemoteDataStoreClient RemoteDataStoreClient(IComponentContext context)
        {
            return new RemoteDataStore.Client.V1.RemoteDataStoreClient(
                context.Resolve<Webapi.Client.IWebapiClient>(),
                context.Resolve<Microsoft.Extensions.Logging.ILogger<RemoteDataStore.Client.V1.RemoteDataStoreClient>>(),
                Options.Create(new RemoteDataStore.Client.V1.RemoteDataStoreClientOptions { ApplicationKey = _configuration.ApplicationKey, IsHashCheckEnforced = false }));
        }
    }
}
