/*
 * Registers remote data store services only when Configuration.IsRemoteDataStoreEnabled is true;
 * otherwise Load adds nothing beyond base.Load. When enabled it adds the plain and resilient store
 * clients, an event mapper, a sending-service manager, a status service and the store's JSON
 * settings. It also scans the assemblies given to the constructor for sending-service factories,
 * fixture data providers and remote fixture services. The scanned types, the manager and the
 * status service are singletons, while the clients and the mapper are created per resolution.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Services;
using QuadeTra.LiveStats.RemoteDataStore.Client.V1;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class RemoteDataStoreRegistrationModule : AssemblyModule
{
    public RemoteDataStoreRegistrationModule(ILiveStatsEnvironment environment, Assembly[] assemblies)
        : base(environment, assemblies) { }

    protected override void Load(ContainerBuilder builder)
    {
        if (Configuration.IsRemoteDataStoreEnabled)
        {
            RegisterRemoteDataStoreClient(builder);

            builder.RegisterType<EventDataMapper>()
                .AsImplementedInterfaces()
                .AsSelf();

            builder.RegisterType<RemoteDataStoreSendingServicesManager>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<RemoteStoreStatusService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.Register(CreateRemoteStoreSerializerSettings)
                .AsSelf();

            // Autofac scanning only takes concrete classes, so this filter picks implementations
            // rather than the interface itself; an empty Assemblies array registers none.
            builder.RegisterAssemblyTypes(Assemblies)
                .Where(t => typeof(IRemoteDataStoreSendingServiceFactory).IsAssignableFrom(t))
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterAssemblyTypes(Assemblies)
                .Where(t => typeof(IFixtureDataProvider).IsAssignableFrom(t))
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterAssemblyTypes(Assemblies)
                .Where(t => typeof(IRemoteFixtureService).IsAssignableFrom(t))
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();
        }

        base.Load(builder);
    }

    private void RegisterRemoteDataStoreClient(ContainerBuilder builder)
    {
        // Neither client is SingleInstance, so each resolve builds a new one; if they share an
        // interface, Autofac hands the later, resilient registration to single-service resolves.
        builder.Register(CreateRemoteDataStoreClient)
            .AsImplementedInterfaces();

        builder.RegisterType<ResilientRemoteDataStoreClient>()
            .AsImplementedInterfaces();
    }

    /// <summary>
    /// The options are rebuilt on each call, with the configured application key and hash checking
    /// not enforced.
    /// </summary>
    private RemoteDataStoreClient CreateRemoteDataStoreClient(IComponentContext context)
    {
        return new RemoteDataStoreClient(context.Resolve<QuadeTra.LiveStats.Webapi.Client.IWebapiClient>(),
            context.Resolve<ILogger<RemoteDataStoreClient>>(),
            Options.Create(new RemoteDataStoreClientOptions()
            {
                ApplicationKey = Configuration.ApplicationKey,
                IsHashCheckEnforced = false
            }));
    }

    private static JsonSerializerSettings CreateRemoteStoreSerializerSettings(IComponentContext context)
    {
        return RemoteDataStoreSerializer.RemoteStorageSerializerSettings;
    }
}
