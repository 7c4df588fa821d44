/*
 * Hosts the scoresheet back end on ASP.NET Core. ConfigureServices sets up MVC and SignalR with
 * identical JSON settings (camel case, nulls omitted, enums as strings), plus a health check and
 * CORS. It then builds an Autofac container from those services and the modules added by
 * ConfigureContainer. Configure must run afterwards because it reads Container: it sets the UI
 * culture, builds the middleware pipeline and maps the hubs. It then starts the game host, shared
 * aggregators, event subscribers and hub broadcasters in that order. Subclasses customise it
 * through three virtual hooks, and Dispose releases the container.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Dradenix.AspNetCore.HealthCheck;
using Dradenix.AspNetCore.HealthCheck.Models;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.DependencyRegistrations;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Hubs.ApplicationSupport;
using QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.Hubs.GameActions;
using QuadeTra.eScoresheet.Volleyball.Hubs.Games;
using QuadeTra.eScoresheet.Volleyball.Hubs.Licensing;
using QuadeTra.eScoresheet.Volleyball.Hubs.Reporting;
using QuadeTra.eScoresheet.Volleyball.Hubs.LiveStream;
using QuadeTra.eScoresheet.Volleyball.Hubs.RemoteDataStore;
using QuadeTra.eScoresheet.Volleyball.Infrastructure.Extensions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Remote.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.Infrastructure.V2;
using QuadeTra.Logging;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using ILogger = QuadeTra.Logging.ILogger;
using LogLevel = QuadeTra.Logging.LogLevel;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure
{
    /// <summary>
    /// IStartup lets ConfigureServices return its own IServiceProvider, which is how the Autofac
    /// provider replaces the default one.
    /// </summary>
    public class StartupBase : IStartup, IDisposable
    {
        public readonly ServerConfig Configuration;
        protected readonly LiveStatsEnvironment Environment;
        protected readonly string ProfileFolderPath;
        /// <summary>
        /// Null until ConfigureServices builds it. Configure depends on that order, and Dispose
        /// tolerates the null.
        /// </summary>
        protected IContainer Container;

        /// <summary>
        /// The same name is used by AddPolicy and UseCors; the two must match or no policy applies.
        /// </summary>
        private const string CorsPolicy = "CorsPolicy";
        private const string HealthCheckName = "BE-Health-Check";

        public StartupBase(LiveStatsEnvironment environment, string profilePath, ServerConfig configuration)
        {
            Environment = environment;
            ProfileFolderPath = profilePath;
            Configuration = configuration;
        }

        public void Dispose()
        {
            Container?.Dispose();
        }

        public IServiceProvider ConfigureServices(IServiceCollection services)
        {
            services.AddRouting();
            services.AddHttpClient();

            // Endpoint routing is switched off because UseMvcWithDefaultRoute in Configure
            // requires it. AddApplicationPart makes controllers compiled into StartupBase's
            // assembly discoverable.
            services.AddMvc(options => options.EnableEndpointRouting = false)
                .AddApplicationPart(Assembly.GetAssembly(typeof(StartupBase)))
                .AddNewtonsoftJson(options =>
                {
                    options.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    options.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                    options.SerializerSettings.Converters.Add(new StringEnumConverter());
                });

            // Hub payloads use the same serializer settings as MVC, so an object has the same JSON
            // shape over HTTP and over SignalR.
            services.AddSignalR(options => { options.EnableDetailedErrors = true; })
                .AddNewtonsoftJsonProtocol(options =>
                {
                    options.PayloadSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    options.PayloadSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                    options.PayloadSerializerSettings.Converters.Add(new StringEnumConverter());
                });

            services.AddHealthChecks(checksList =>
            {
                // Always reports UP; it only shows that the process answers on /api/health, not
                // that any dependency works.
                checksList.Add(HealthCheckName, async () =>
                {
                    return await Task.FromResult(new DependancyStatus()
                    {
                        Name = HealthCheckName,
                        Status = StatusType.UP
                    });
                });
            });

            services.AddCors(options =>
            {
                // Origins come from ServerConfig.Cors, and wildcard subdomain entries are
                // honoured. AllowCredentials is only accepted with explicit origins like these,
                // not with AllowAnyOrigin.
                options.AddPolicy(CorsPolicy,
                    builder => builder
                        .WithOrigins(Configuration.Cors)
                        .SetIsOriginAllowedToAllowWildcardSubdomains()
                        .AllowAnyMethod()
                        .AllowAnyHeader()
                        .AllowCredentials());
            });

            ContainerBuilder containerBuilder = new ContainerBuilder();
            // Modules are registered before Populate adds the framework services. For a single
            // resolve, Autofac returns the last registration of a service.
            ConfigureContainer(containerBuilder);

            // Exposes the container as IContainer. The lambda reads the field at resolve time,
            // after Build below has assigned it, so it does not capture null.
            containerBuilder.Register(c => Container);
            containerBuilder.Populate(services);

            Container = containerBuilder.Build();
            return new AutofacServiceProvider(Container);
        }

        public void Configure(IApplicationBuilder app)
        {
            // Comes first in Configure because it resolves configuration from Container.
            InitializeCultures();

            if (Environment.ApplicationMetadata.IsDesktopBuild)
            {
                // Runs before UseCors and MVC, so any middleware the override adds sees requests
                // first.
                InitializeCefSharpAndStaticFiles(app);
            }

            app.UseCors(CorsPolicy);

            app.UseMvcWithDefaultRoute();

            app.UseRouting().UseEndpoints(x =>
            {
                x.MapHub<GameHub>("/hubs/GameHub");
                x.MapHub<GameActionHub>("/hubs/GameActionHub");
                x.MapHub<ExistingGamesHub>("/hubs/ExistingGamesHub");
                x.MapHub<ApplicationSupportHub>("/hubs/ApplicationSupportHub");
                x.MapHub<LiveStreamHub>("/hubs/LiveStreamHub");
                x.MapHub<LicensingHub>("/hubs/LicensingHub");
                x.MapHub<ReportingHub>("/hubs/ReportingHub", con =>
                {
                    // Zero removes the transport and application buffer limits for this hub, so
                    // large report messages are not held back by the default backpressure
                    // thresholds.
                    con.TransportMaxBufferSize = 0;
                    con.ApplicationMaxBufferSize = 0;
                });
                x.MapHub<RemoteDataStoreHub>("/hubs/RemoteDataStoreHub");
            });

            app.UseHealthCheck("/api/health");

            // The game host starts only once the pipeline is built. The calls below then run in a
            // fixed order.
            Container.Resolve<IGameHost>().Start();

            // Handlers are created and registered before StartAggregation starts any subscriber,
            // and broadcasters are created last.
            StartSharedAggregatorInfrastructure();
            StartGlobalAggregators();

            StartAggregation();

            StartSignalRBroadcasters();
        }

        protected virtual void InitializeCefSharpAndStaticFiles(IApplicationBuilder app)
        {
        }

        /// <summary>
        /// An override that skips the base call drops the league, infrastructure and SignalR
        /// registrations.
        /// </summary>
        protected virtual void ConfigureContainer(ContainerBuilder builder)
        {
            builder.RegisterModule(CreateLeagueServicesModule());
            builder.RegisterInfrastructureModules(Environment, ProfileFolderPath);
            builder.RegisterModule(new SignalRRegistrationModule());
        }

        /// <summary>
        /// The newer program's services on its league environment, whose defaults come from that program's reader
        /// for the league and its remote configuration; the web API key is the program's own hidden one.
        /// </summary>
        protected virtual LeagueServicesRegistrationModule CreateLeagueServicesModule()
        {
            var secrets = new SecretsProvider();
            // Nothing is decrypted here; the lambda runs only when the provider invokes it.
            secrets.Add(LiveStats.DesktopBase.Constants.Secret.WebapiKeyIndex, type => ByteDecrypter.Decrypt(Key.Webapi, type));
            var environment = LeagueEnvironment.Create(Environment, new EnvironmentConfigurationReaderFactory(), new RemoteConfigurationReaderFactory<League>());
            return new LeagueServicesRegistrationModule(environment, secrets);
        }

        private void InitializeCultures()
        {
            // GetCultureInfo throws CultureNotFoundException if the converted name is not a known
            // culture. The setting applies to threads that have not set their own UI culture.
            CultureInfo.DefaultThreadCurrentUICulture =
                CultureInfo.GetCultureInfo(Container.Resolve<IGlobalConfigurationManager>().Configuration.UiLanguage
                    .ToDotNetCultureName());
        }

        private void StartSharedAggregatorInfrastructure()
        {
            // The resolved objects are discarded; these calls exist only to make the container
            // create the components at startup.
            Container.Resolve<SharedActionAggregator>();
            // Every IEventHandler gets RegisterEvents called once here.
            Container.Resolve<IEnumerable<IEventHandler>>().ForEach(x => x.RegisterEvents());
            Container.Resolve<ScoreboardService>();
            Container.Resolve<CourtStateService>();
        }

        private void StartGlobalAggregators()
        {
            // Uses the "LiveStream" tag, the same one used for LiveStreamHubBroadcaster.
            Container.ScopedResolve<LiveStreamAggregator>("LiveStream");
            // Autofac builds the whole collection eagerly, so every IProcessManager is
            // instantiated by this call.
            Container.Resolve<IEnumerable<IProcessManager>>();
        }

        private void StartAggregation()
        {
            // Calls Start on every subscriber, after the handlers above have registered.
            Container.Resolve<IEnumerable<IEventStreamSubscriber>>().ForEach(stream => stream.Start());
        }

        private void StartSignalRBroadcasters()
        {
            // Three broadcasters use "UI", one uses "LiveStream" and three are resolved without a
            // tag.
            Container.ScopedResolve<GameHubBroadcaster>("UI");
            Container.ScopedResolve<GameActionHubBroadcaster>("UI");
            Container.ScopedResolve<LiveStreamHubBroadcaster>("LiveStream");
            Container.ScopedResolve<LicensingHubBroadcaster>();
            Container.ScopedResolve<ReportingHubBroadcaster>("UI");
            Container.ScopedResolve<RemoteDataStoreHubBroadcaster>();
            Container.ScopedResolve<ApplicationSupportHubBroadcaster>();
        }
    }
}
