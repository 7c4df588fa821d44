/*
 * Registers the client for the remote data store and the services that send to it, import from it
 * and map event data for it. The client is built from the configuration handed to the constructor,
 * with an authentication handler and loggers taken from the container. The sending, data store and
 * import services are singletons. The client, the mapper and the resilient client are built anew
 * for each resolve.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Autofac;
using Autofac.Core;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Utils;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.RemoteDataStore.Client.V1;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class RemoteDataStoreRegistrationModule : Autofac.Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public RemoteDataStoreRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Not a singleton: each resolve runs RemoteDataStoreClient, which also builds a new
            // web API client.
            builder.Register(RemoteDataStoreClient)
                .AsImplementedInterfaces();

            builder.Register(CreateSerializerSettings)
                .AsSelf();

            builder.RegisterType<EventDataMapper>()
                .AsImplementedInterfaces();
            
            // Registered after the plain client; where two registrations share an interface, an
            // unnamed resolve of that interface gets the later one.
            builder.RegisterType<ResilientRemoteDataStoreClient>()
                .AsImplementedInterfaces();

            builder.RegisterType<RemoteDataStoreService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<RemoteDataStoreSendingService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ImportRemoteFixtureService>()
                .WithParameter(new ResolvedParameter((info, context) => info.ParameterType == typeof(string),
                    (info, context) => context.Resolve<IMachineIdProvider>().GetMachineId()))
                .AsImplementedInterfaces()
                .SingleInstance();
            
            base.Load(builder);
        }

        /// <summary>
        /// Needs IAuthenticationHandler and loggers for IWebapiClient and RemoteDataStoreClient in
        /// the container; the base URL and the application key come from the configuration given to
        /// the module.
        /// </summary>
        private RemoteDataStoreClient RemoteDataStoreClient(IComponentContext context)
        {
            var webapiClient = WebapiClientFactory.Create(
                Options.Create(new WebapiClientSettings { BaseUrl = _configuration.RemoteDataStoreUrl }),
                context.Resolve<IAuthenticationHandler>(),
                context.Resolve<ILogger<IWebapiClient>>());
            // This client is created with hash checking turned off.
            return new RemoteDataStoreClient(webapiClient, context.Resolve<ILogger<RemoteDataStoreClient>>(),
                Options.Create(new RemoteDataStoreClientOptions
                {
                    ApplicationKey = _configuration.RemoteDataStoreApplicationKey,
                    IsHashCheckEnforced = false
                }));
        }

        /// <summary>
        /// Exposes the remote storage serializer settings as JsonSerializerSettings, so components
        /// can take them as a constructor dependency.
        /// </summary>
        private JsonSerializerSettings CreateSerializerSettings(IComponentContext context)
        {
            return SerializerSettings.RemoteStorageSerializerSettings;
        }
    }
}
