/*
 * Abstract ASP.NET Core startup shared by derived hosts. ConfigureServices registers MVC, SignalR,
 * CORS and, on servers, health checks, then builds the Autofac Container that every later step
 * resolves from. Configure must run after that: it sets cultures and time synchronization, builds
 * the middleware pipeline and hub routes, then starts the game host, event stream subscribers,
 * core services and hub broadcasters. Feature flags in the environment configuration decide which
 * hubs are mapped and which services and broadcasters are resolved. Derived classes extend each
 * stage through the abstract hooks. JSON on both MVC and SignalR carries type names restricted by
 * ApplicationTypesBinder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using QuadeTra.DateProviders;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Remote.Persistence;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataPlatform.Aggregators;
using QuadeTra.LiveStats.DataPlatform.Heartbeats;
using QuadeTra.LiveStats.DataPlatform.Publishers;
using QuadeTra.LiveStats.DataPlatform.Subscribers;
using QuadeTra.LiveStats.DesktopBase.Extensions;
using QuadeTra.LiveStats.DesktopBase.Services;
using QuadeTra.LiveStats.Eula.Interfaces;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.Hubs.Authentication;
using QuadeTra.LiveStats.Hubs.AutoUpdater;
using QuadeTra.LiveStats.Hubs.DataPlatform;
using QuadeTra.LiveStats.Hubs.DataPlatform.Services;
using QuadeTra.LiveStats.Hubs.Eula;
using QuadeTra.LiveStats.Hubs.ErrorReports;
using QuadeTra.LiveStats.Hubs.Fixtures;
using QuadeTra.LiveStats.Hubs.Game;
using QuadeTra.LiveStats.Hubs.Licensing;
using QuadeTra.LiveStats.Hubs.LiveStream;
using QuadeTra.LiveStats.Hubs.Notifications;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher;
using QuadeTra.LiveStats.Hubs.RemoteStorage;
using QuadeTra.LiveStats.Hubs.ReleaseNotes;
using QuadeTra.LiveStats.Hubs.Signatures;
using QuadeTra.LiveStats.Hubs.Synchronization;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Synchronization.Time;
using QuadeTra.Logging;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.DesktopBase
{
    public abstract class StartupBase : IDisposable, IStartup
    {
        private const string CorsPolicy = "CorsPolicy";
        protected static readonly ILogger Logger = LoggerManager.GetLogger<StartupBase>();
        private readonly ContainerBuilder _containerBuilder;
        protected readonly LiveStatsEnvironmentBase Environment;
        protected readonly IApplicationMetadata ApplicationMetadata;

        /// <summary>
        /// Called by ConfigureCoreSignalR after detailed errors are enabled, so a derived class can
        /// still override that setting.
        /// </summary>
        protected abstract void ConfigureSignalR(HubOptions options);

        /// <summary>
        /// Called last in MapCoreHubs, after all core hubs are mapped.
        /// </summary>
        protected abstract void MapHubs(IEndpointRouteBuilder endpointRouteBuilder);

        /// <summary>
        /// Called after the core hubs' message size limits are set.
        /// </summary>
        protected abstract void AddHubsOptions(ISignalRServerBuilder signalRServerBuilder);

        /// <summary>
        /// Runs first in Configure, before synchronization and the request pipeline.
        /// </summary>
        protected abstract void InitializeCultures();

        /// <summary>
        /// Runs at the end of StartCoreServices, after the data platform services.
        /// </summary>
        protected abstract void StartServices();

        /// <summary>
        /// Runs after the core broadcasters have been resolved.
        /// </summary>
        protected abstract void StartSignalRBroadcasters();

        protected StartupBase(
            ContainerBuilder containerBuilder,
            LiveStatsEnvironmentBase environment,
            IApplicationMetadata applicationMetadata)
        {

            this._containerBuilder = containerBuilder;
            Environment = environment;
            this.ApplicationMetadata = applicationMetadata;
        }
        
        /// <summary>
        /// Null until ConfigureServices builds it. Every Resolve call and Dispose depend on that
        /// having happened first.
        /// </summary>
        protected IContainer Container { get; private set; }

        public IServiceProvider ConfigureServices(IServiceCollection services)
        {
            services.AddRouting();

            services.AddHttpClient();

            // MVC endpoint routing is turned off because Configure uses UseMvcWithDefaultRoute,
            // which ASP.NET Core rejects when endpoint routing is on. Controllers in this assembly
            // are also discovered.
            services.AddMvc(options => { options.EnableEndpointRouting = false; })
                .AddApplicationPart(Assembly.GetAssembly(typeof(StartupBase)))
                .AddNewtonsoftJson(options =>
                {
                    // MVC responses omit null properties, while SignalR payloads below include
                    // them. Both use camelCase names and write enums as strings.
                    options.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    options.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                    options.SerializerSettings.Converters.Add(new StringEnumConverter());
                    // Auto writes a $type name only where the runtime type differs from the
                    // declared one. On reading, the binder limits which types may be created.
                    options.SerializerSettings.TypeNameHandling = TypeNameHandling.Auto;
                    options.SerializerSettings.SerializationBinder = new ApplicationTypesBinder();
                });

            services.AddSignalR(ConfigureCoreSignalR)
                .AddHubsOptions(AddCoreHubsOptions)
                .AddNewtonsoftJsonProtocol(options =>
                {
                    options.PayloadSerializerSettings.NullValueHandling = NullValueHandling.Include;
                    options.PayloadSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                    options.PayloadSerializerSettings.Converters.Add(new StringEnumConverter());
                    options.PayloadSerializerSettings.TypeNameHandling = TypeNameHandling.Auto;
                    options.PayloadSerializerSettings.SerializationBinder = new ApplicationTypesBinder();
                });

            services.AddCors(options =>
            {
                // Origins come from configuration. An entry with a wildcard subdomain matches any
                // subdomain. AllowCredentials works only with named origins, not with any origin.
                options.AddPolicy(CorsPolicy, builder => builder
                    .WithOrigins(Environment.Configuration.Cors)
                    .SetIsOriginAllowedToAllowWildcardSubdomains()
                    .AllowAnyMethod()
                    .AllowAnyHeader()
                    .AllowCredentials());
            });

            // Health checks are registered only on a server, matching the endpoints that Configure
            // maps.
            if ( ApplicationMetadata.IsServer ){
                services.AddHealthChecks();   
            }

            
            // Runs before Populate, so extra registrations from a derived class land in the same
            // container.
            ConfigureAdditionalServices?.Invoke(services);

            // The lambda reads Container only at resolve time, after Build below has set it, so
            // components can depend on the container itself. ExternallyOwned stops the container
            // from disposing itself.
            _containerBuilder.Register(_ => Container).ExternallyOwned();
            _containerBuilder.Populate(services);

            Container = _containerBuilder.Build();
            // Returning the Autofac provider makes the host resolve all services from this
            // container instead of its default provider.
            return new AutofacServiceProvider(Container);
        }

        protected virtual Action<IServiceCollection> ConfigureAdditionalServices => null;
        
        protected virtual Action<IApplicationBuilder> ConfigureAdditionalApplicationBuilder => null;

        protected virtual void ConfigureCoreSignalR(HubOptions options)
        {
            // Detailed hub errors are sent to clients for every hub unless ConfigureSignalR turns
            // them off.
            options.EnableDetailedErrors = true;
            ConfigureSignalR(options);
        }

        public void Configure(IApplicationBuilder app)
        {
            InitializeCultures();

            // Sets the global synchronized clock provider before the game host and services start,
            // so they read corrected time from the start.
            StartSynchronization();

            // UseRouting must precede UseCors and UseEndpoints. CORS sits between them so it also
            // applies to the hub endpoints.
            app.UseRouting();
            app.UseCors(CorsPolicy);
            app.UseMvcWithDefaultRoute();
            app.UseEndpoints(MapCoreHubs);
            
            if ( ApplicationMetadata.IsServer ){
                // Both paths run the same registered checks.
                app.UseHealthChecks("/health");
                app.UseHealthChecks("/ready");
            }
            
            // Only a non-server host can serve the UI files, and only if ExposeUi is also set.
            if (!ApplicationMetadata.IsServer)
            {
                InitializeStaticFiles(app);
            }

            ConfigureAdditionalApplicationBuilder?.Invoke(app);

            // Fire-and-forget: Configure continues without waiting for the EULA check.
            UpdateEula();

            StartGameHost();

            StartEventStreamSubscriber();

            StartCoreServices();

            StartCoreSignalRBroadcasters();

            LogSystemInformation();
        }

        public T ResolveService<T>() where T : class
        {
            return Container.Resolve<T>();
        }

        /// <summary>
        /// Only resolves the manager; nothing is started here.
        /// </summary>
        public IApplicationExitManager StartApplicationExitManager()
        {
            return Container.Resolve<IApplicationExitManager>();
        }

        public IRemoteConfigurationUpdater GetRemoteConfigurationUpdater()
        {
            return Container.Resolve<IRemoteConfigurationUpdater>();
        }

        /// <summary>
        /// Maps the core hubs. Some depend on feature flags, a fixed set is always mapped, and hubs
        /// from a derived class come last.
        /// </summary>
        protected void MapCoreHubs(IEndpointRouteBuilder endpointRouteBuilder)
        {
            if (!ApplicationMetadata.IsServer)
            {
                endpointRouteBuilder.MapHub<AutoUpdaterHub>("/hubs/AutoUpdaterHub");
            }

            if (Environment.Configuration.IsRemoteDataStoreEnabled)
            {
                endpointRouteBuilder.MapHub<RemoteStoreHub>("/hubs/RemoteStoreHub");
            }

            if (Environment.Configuration.IsDataWareHouseLiveStreamEnabled)
            {
                endpointRouteBuilder.MapHub<LiveStreamHub>("/hubs/LiveStreamHub");
            }

            // Same condition the Ably module uses, so this hub exists whenever either publisher or
            // heartbeat is registered.
            if (Environment.Configuration.IsPublisherEnabled || Environment.Configuration.IsHeartbeatEnabled)
            {
                endpointRouteBuilder.MapHub<RemoteDataPublisherHub>("/hubs/RemoteDataPublisherHub");
            }

            if (Environment.Configuration.IsDataPlatformEnabled())
            {
                endpointRouteBuilder.MapHub<DataPlatformHub>("/hubs/DataPlatformHub");
            }

            if (Environment.Configuration.IsUserAuthenticationEnabled)
            {
                endpointRouteBuilder.MapHub<AuthenticationHub>("/hubs/AuthenticationHub");
            }

            if (Environment.Configuration.IsGrantedFixturesListingEnabled)
            {
                endpointRouteBuilder.MapHub<FixturesHub>("/hubs/FixturesHub");
            }

            endpointRouteBuilder.MapHub<EulaHub>("/hubs/EulaHub");
            endpointRouteBuilder.MapHub<ReleaseNotesHub>("/hubs/ReleaseNotesHub");
            endpointRouteBuilder.MapHub<ErrorReportsHub>("/hubs/ErrorReportsHub");
            endpointRouteBuilder.MapHub<LicensingHub>("/hubs/LicensingHub");
            endpointRouteBuilder.MapHub<SignatureHub>("/hubs/SignatureHub");
            endpointRouteBuilder.MapHub<SynchronizationHub>("/hubs/SynchronizationHub");
            endpointRouteBuilder.MapHub<NotificationHub>("/hubs/NotificationHub");
            endpointRouteBuilder.MapHub<GameLifecycleHub>("/hubs/GameLifecycleHub");
            MapHubs(endpointRouteBuilder);
        }

        protected void AddCoreHubsOptions(ISignalRServerBuilder signalRServerBuilder)
        {
            // 1024 * 1024 is 1,048,576 bytes. Error reports and signatures may send messages up to
            // 1 MiB, above SignalR's default of 32 KB.
            signalRServerBuilder.AddHubOptions<ErrorReportsHub>(options => options.MaximumReceiveMessageSize = 1024 * 1024);
            signalRServerBuilder.AddHubOptions<SignatureHub>(options => options.MaximumReceiveMessageSize = 1024 * 1024);
            AddHubsOptions(signalRServerBuilder);
        }

        /// <summary>
        /// The resolved broadcasters are discarded; resolving them is what activates them. Each one
        /// depends on the same flag as its hub.
        /// </summary>
        protected void StartCoreSignalRBroadcasters()
        {
            Container.Resolve<ErrorReportsHubBroadcaster>();

            if (Environment.Configuration.IsDataWareHouseLiveStreamEnabled)
            {
                Container.Resolve<LiveStreamHubBroadcaster>();
            }

            if (Environment.Configuration.IsRemoteDataStoreEnabled)
            {
                Container.Resolve<RemoteStoreHubBroadcaster>();
            }

            if (Environment.Configuration.IsPublisherEnabled || Environment.Configuration.IsHeartbeatEnabled)
            {
                Container.Resolve<RemoteDataPublisherHubBroadcaster>();
            }

            if (Environment.Configuration.IsDataPlatformEnabled())
            {
                Container.Resolve<DataPlatformHubBroadcaster>();
            }

            StartSignalRBroadcasters();
        }

        /// <summary>
        /// Same resolve-to-activate pattern: each enabled data platform feature resolves its
        /// service and its hub service.
        /// </summary>
        protected void StartCoreServices()
        {
            if (Environment.Configuration.IsDataPlatformSubscriberEnabled)
            {
                Container.Resolve<IDataPlatformSubscriberService>();
                Container.Resolve<DataPlatformSubscriberHubService>();
            }

            if (Environment.Configuration.IsDataPlatformPublisherEnabled)
            {
                Container.Resolve<IDataPlatformPublisherService>();
                Container.Resolve<DataPlatformPublisherHubService>();
                // The aggregator is resolved only when publishing is enabled.
                Container.Resolve<IDataPlatformAggregator>();
            }

            if (Environment.Configuration.IsDataPlatformHeartbeatEnabled)
            {
                Container.Resolve<IDataPlatformHeartbeatService>();
                Container.Resolve<DataPlatformHeartbeatHubService>();
            }

            StartServices();
        }

        protected void InitializeStaticFiles(IApplicationBuilder app)
        {
            // The UI folder sits under the application base directory.
            var rootPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "UI");

            if (Environment.Configuration.ExposeUi)
            {
                var uiFileProvider = new PhysicalFileProvider(rootPath);

                var fileStaticOptions = new StaticFileOptions
                {
                    FileProvider = uiFileProvider,
                    ServeUnknownFileTypes = true
                };

                app.UseStaticFiles(fileStaticOptions);
            }
        }

        protected void UpdateEula()
        {
            // The task is not awaited, so a failure is caught and logged here instead of being
            // lost.
            Task.Run(async () =>
            {
                try
                {
                    IEulaService eulaService = Container.Resolve<IEulaService>();
                    await eulaService.CheckAndUpdateEulaContent();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error when updating EULA.");
                }
            });
        }

        protected void StartGameHost()
        {
            IGameHost gameHost = Container.Resolve<IGameHost>();
            // Started synchronously during Configure, before the event stream subscribers.
            gameHost.Start();
        }

        protected void StartEventStreamSubscriber()
        {
            IEnumerable<IEventStreamSubscriber> eventStreamSubscriber =
                Container.Resolve<IEnumerable<IEventStreamSubscriber>>();

            // Starts every registered subscriber in turn; if none are registered, nothing happens.
            eventStreamSubscriber.ForEach(stream => stream.Start());
        }
        
        /// <summary>
        /// Logs system information for diagnostics purpose.
        /// </summary>
        private void LogSystemInformation()
        {
            // Any failure while gathering diagnostics is logged and does not stop startup.
            try
            {
                ISystemInformationProvider systemInformationProvider = Container.Resolve<ISystemInformationProvider>();
                SystemInformationLogWriter systemInformationLogWriter = new SystemInformationLogWriter();
                systemInformationLogWriter
                    .AddDataFrom(systemInformationProvider.GetSystemInformation())
                    .AddDataFrom(Container.Resolve<IGlobalConfigurationManager>())
                    .AddDataFrom(Environment)
                    .AddIpAddress()
                    .Write(Logger);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error getting system specifications.");
            }
        }

        private void StartSynchronization()
        {
            // The broadcaster and the global time provider are set up even when remote time sync
            // is disabled.
            Container.Resolve<SynchronizationHubBroadcaster>();

            SynchronizedDateTime.SetProviderInstance(Container.Resolve<TimeProvider>());

            // With remote sync off, no offset is persisted and no worker runs.
            if( !Environment.Configuration.IsRemoteTimeSyncEnabled ) {
                return;
            }
             
            SynchronizerCoordinator.ConfigureLaunchBehavior(
                Container.Resolve<ISynchronizedTimeProvider>(),
                Container.Resolve<IApplicationSettingsRepository>()
             );

            TimeSynchronizationWorker synchronizationWorker = Container.Resolve<TimeSynchronizationWorker>();
            IHostApplicationLifetime lifetime = Container.Resolve<IHostApplicationLifetime>();
            // Blocks Configure until the worker has started. ApplicationStopping is passed so that
            // host shutdown cancels it.
            synchronizationWorker.StartAsync(lifetime.ApplicationStopping).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            // Requires ConfigureServices to have built the container first.
            Container.Dispose();
        }

        /// <summary>
        /// Limits the types that $type names may bind to in MVC and SignalR payloads to this
        /// application's own namespaces.
        /// </summary>
        private sealed class ApplicationTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                Type checkedType = type;
                // Unwraps arrays of any depth, so Foo[][] is judged by Foo's namespace.
                while (checkedType.IsArray)
                {
                    checkedType = checkedType.GetElementType();
                }

                // The namespace must start with "QuadeTra", compared case-sensitively. A type in
                // the global namespace has a null namespace, which makes the comparison not true,
                // so it is rejected.
                if (checkedType.Namespace?.StartsWith("QuadeTra", StringComparison.Ordinal) != true)
                {
                    throw new JsonSerializationException($"Type '{typeName}' is not allowed.");
                }

                return type;
            }
        }

    }
}
