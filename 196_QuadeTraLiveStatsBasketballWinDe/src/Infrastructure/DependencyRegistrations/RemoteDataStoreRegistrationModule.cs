/*
 * Registers the remote data store parts: an aggregator, a client built from the configured URL and
 * application key, a resilient client type, a service that imports and exports games, and a
 * sending service. The sending service is a singleton and the aggregator lives once per lifetime
 * scope; the rest have no lifetime set and are built on each resolve. The service factory pulls
 * its dependencies from the container, including the event store registered under the name
 * "EventStore" and the machine id from the local repository.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer.Aggregation;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.RemoteDataStore.Client;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class RemoteDataStoreRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;
        
        public RemoteDataStoreRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<RemoteDataStoreAggregator>().AsAggregator().AsImplementedInterfaces();
            
            // If this client and ResilientRdsClient both expose IRemoteDataStoreClient, Autofac's
            // default hands out the later registration, ResilientRdsClient, when that interface is
            // resolved.
            builder.Register(RemoteDataStoreClient)
                .AsImplementedInterfaces();
            
            builder.RegisterType<ResilientRdsClient>()
                .AsImplementedInterfaces();
            
            builder.Register(RemoteDataStoreImportExportService)
                .AsImplementedInterfaces();
            
            builder.RegisterType<RemoteDataStoreSendingService>().AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();

            base.Load(builder);
        }
        
        private RemoteDataStoreService RemoteDataStoreImportExportService(IComponentContext context)
        {
            // The mapper is created new for each service. The client comes from whichever
            // IRemoteDataStoreClient registration wins.
            return new RemoteDataStoreService(context.ResolveNamed<IEventStore>("EventStore"),
                context.Resolve<IRemoteDataStoreClient>(),
                new RemoteDataStoreMapper(),
                context.Resolve<ILocalGamesRepository>(),
                context.Resolve<IPreMatchDataClient>(),
                context.Resolve<IGameFileBackupService>(),
                context.Resolve<ILocalRepository>().GetMachineId(),
                context.Resolve<IPrintManager>());
        }

        private RemoteDataStoreClient RemoteDataStoreClient(IComponentContext context)
        {
            // A new client on each resolve, built from the configured store URL and application
            // key.
            return new RemoteDataStoreClient(configuration.RemoteDataStoreUrl, configuration.ApplicationKey, false);
        }
    }
}
