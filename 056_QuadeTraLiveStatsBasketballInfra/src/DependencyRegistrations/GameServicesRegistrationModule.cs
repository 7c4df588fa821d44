/*
 * Registers in Autofac the game lifecycle, licensing, sign-in, web API, prematch, connection and
 * reporting services, turning the held environment into the option objects each one needs. Values
 * read inside a registration lambda are taken when that service is first resolved. The feed
 * switches, connection settings, report folder and storage settings are read once, while Load
 * runs. Most services are single instances. The stream key handler, the web API client and the
 * prematch, reports upload and licence clients build on one another through the container, so each
 * needs the service it resolves to be registered by the time it is first built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Settings;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Basketball.Prematch.Settings;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingStorage;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.Connection.Services;
using QuadeTra.LiveStats.Connection.Services.Settings;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Settings;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The services the game manager and the connection state rest on, built as the desktop builds them, from the
    /// values the server's environment configuration holds (stream key sign-in, the feeds, report storage, the sport);
    /// the web API client has no base address here.
    /// </summary>
    public sealed class GameServicesRegistrationModule : Module
    {
        /// <summary>
        /// The server's environment; every setting below comes from it, either directly or through
        /// Configuration.
        /// </summary>
        private readonly LiveStatsEnvironment _environment;

        public GameServicesRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        /// <summary>
        /// Evaluated each time it is read; the lifecycle and delete option lambdas read it on their
        /// first resolve, and only a production environment turns the deletion restriction on.
        /// </summary>
        private bool IsProduction => _environment.Details.Type == EnvironmentType.Production;

        /// <summary>
        /// Goes through the ILiveStatsEnvironment interface on every access rather than caching, so
        /// each use gets whatever configuration object the environment returns then.
        /// </summary>
        private LiveStats.Configuration.Environments.EnvironmentConfiguration Configuration => ((LiveStats.Configuration.Environments.ILiveStatsEnvironment)_environment).Configuration;

        protected override void Load(ContainerBuilder builder)
        {
            // The lifecycle manager and the delete service share the same production check, so
            // deletion is restricted in both or in neither; the remaining flags here are fixed
            // values, and takeover is off in every environment.
            builder.Register(_ => Options.Create(new GameLifecycleManagerSettings { IsGameDeleteRestricted = IsProduction, IsStatisticianIdentityPersisted = false })).SingleInstance();
            builder.Register(_ => Options.Create(new GameDeleteSettings { IsRestricted = IsProduction, IsRemoteDataStoreCheckRequired = true, IsRefereeSignOffRepositoryEnabled = false, IsReportStorePublishStatusRepositoryEnabled = false })).SingleInstance();
            builder.Register(_ => Options.Create(new GameStatusSettings { IsGameTakeoverEnabled = false })).SingleInstance();
            builder.RegisterType<GameLifecycleDeleteService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameLifecycleStatusService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DisabledRemoteDataStoreTracker>().AsImplementedInterfaces().SingleInstance();
            // Built by hand from the local game repository, so resolving the provider fails unless
            // ILocalGameRepository can be resolved from the container.
            builder.Register(context => new SetupDataV1Provider(context.Resolve<LiveStats.LocalStorage.LocalGames.ILocalGameRepository>())).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<Connection.PublishingFixtureIdHelper>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<UserAuthenticationSession>().AsImplementedInterfaces().SingleInstance();

            // The game setup screens read the league from an environment of the desktop's kind, made from the server's.
            builder.Register(_ => new LiveStats.Configuration.Environments.LiveStatsEnvironment<League>(
                    [], Configuration, _environment.Details, _environment.DirectoryPath,
                    _environment.ApplicationMetadata, Enum.Parse<League>(_environment.GetLeague())))
                .AsSelf().SingleInstance();
            // Exposes the generic environment's configuration as a service of its own. Resolving
            // it builds that environment first, and Enum.Parse throws there if the league name is
            // not a League member.
            builder.Register(context => context.Resolve<LiveStats.Configuration.Environments.LiveStatsEnvironment<League>>().Configuration).SingleInstance();
            // The system clock, shared by every service that takes a TimeProvider.
            builder.RegisterInstance(TimeProvider.System).As<TimeProvider>();
            // The HTTP client factory comes from a separate Microsoft DI provider made just for
            // it; as a single instance, that provider is built once, on first resolve.
            builder.Register(_ => new Microsoft.Extensions.DependencyInjection.ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<System.Net.Http.IHttpClientFactory>())
                .As<System.Net.Http.IHttpClientFactory>().SingleInstance();

            // The licence the game manager reads; the league's module gives its LicenseConfig.
            builder.RegisterType<LiveStats.Licensing.Services.ActiveLicenseProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<LiveStats.Licensing.Services.DefaultLicenseProvider>().AsImplementedInterfaces().SingleInstance();
            // The licence data provider, machine id provider, image licence handler and licence
            // data service have no SingleInstance, so Autofac builds a new one for each dependent.
            builder.RegisterType<LiveStats.Licensing.Services.LicenseDataProvider>().AsImplementedInterfaces();
            builder.RegisterType<LiveStats.Configuration.MachineIdProvider>().AsImplementedInterfaces();
            builder.RegisterType<Hubs.GameSetup.GameImagesLicenseHandler>().AsImplementedInterfaces();
            // RegisterInstance makes these licence settings one shared object; the application id
            // is the integer value of the application type.
            builder.RegisterInstance(Options.Create(new LiveStats.Licensing.Settings.LicenseSettings { SportId = _environment.SportId, League = _environment.GetLeague(), ApplicationId = (int)_environment.ApplicationMetadata.ApplicationType }));
            builder.RegisterType<LiveStats.Licensing.Services.LicenseDataService>().AsImplementedInterfaces();

            // The stream key handler gets a fresh default WebapiClientSettings, the shared HTTP
            // client factory and a logger typed on IAuthenticationHandler. It is registered under
            // each interface it implements.
            builder.Register(context => AuthenticationHandlerFactory.CreateStreamKey(WebapiClientSettings(), context.Resolve<System.Net.Http.IHttpClientFactory>(), context.Resolve<ILogger<IAuthenticationHandler>>()))
                .AsImplementedInterfaces().SingleInstance();
            // Enablement, retry interval and the league, sport and application ids are read from
            // the environment when the service is first resolved; it resolves
            // IStreamKeyAuthenticationHandler, so some registration must provide that interface.
            builder.Register(context => new StreamKeyAuthenticationService(
                    Options.Create(new StreamKeyAuthenticationSettings
                    {
                        Enabled = Configuration.IsStreamKeyAuthenticationEnabled, IsSupport = _environment.ApplicationMetadata.IsSupport, RetryInterval = Configuration.StreamKeyAuthenticationRetryInterval,
                        League = _environment.GetLeague(), SportId = _environment.SportId, ApplicationId = (int)_environment.ApplicationMetadata.ApplicationType
                    }),
                    context.Resolve<ILogger<StreamKeyAuthenticationService>>(),
                    context.Resolve<IStreamKeyAuthenticationHandler>()))
                .AsImplementedInterfaces().SingleInstance();
            // The single web API client is given whatever IAuthenticationHandler resolves to; the
            // prematch, reports upload and licence clients below all wrap this same instance.
            builder.Register(context => WebapiClientFactory.Create(WebapiClientSettings(), context.Resolve<IAuthenticationHandler>(), context.Resolve<System.Net.Http.IHttpClientFactory>(), context.Resolve<ILogger<IWebapiClient>>()))
                .AsImplementedInterfaces().SingleInstance();
            builder.Register(context => new LiveStats.Prematch.Client.V1.PrematchClient(context.Resolve<IWebapiClient>())).AsImplementedInterfaces().SingleInstance();
            builder.Register(context => new LiveStats.Reports.Client.V1.ReportsUploadClient(context.Resolve<IWebapiClient>())).AsImplementedInterfaces().SingleInstance();
            builder.Register(context => new LiveStats.License.Client.V1.LicenseClient(context.Resolve<IWebapiClient>())).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<LiveStats.Api.Clients.ImageClient>().AsImplementedInterfaces().SingleInstance();
            // The prematch settings carry the same sport, league and application ids as the
            // licence and stream key settings.
            builder.Register(context => new PrematchService(context.Resolve<LiveStats.Prematch.Client.V1.IPrematchClient>(), context.Resolve<ILogger<PrematchService>>(),
                    Options.Create(new PrematchSettings { SportId = _environment.SportId, League = _environment.GetLeague(), ApplicationId = (int)_environment.ApplicationMetadata.ApplicationType })))
                .AsImplementedInterfaces().SingleInstance();

            // Each feed publishes when its switch is on, and only the data platform subscribes, as the desktop has it.
            var feeds = Enum.GetValues<FeedType>();
            // Maps each feed to its publish switch. Any FeedType missing from this map reads as
            // false through GetValueOrDefault below. Heartbeat is on when either heartbeat flag is
            // set, so IsHeartbeatEnabled false with IsDataPlatformHeartbeatEnabled true still
            // gives true.
            var publishing = new Dictionary<FeedType, bool>
            {
                [FeedType.RemoteDataPublisher] = Configuration.IsPublisherEnabled,
                [FeedType.Heartbeat] = Configuration.IsHeartbeatEnabled || Configuration.IsDataPlatformHeartbeatEnabled,
                [FeedType.RemoteDataStore] = Configuration.IsRemoteDataStoreEnabled,
                [FeedType.LiveStream] = Configuration.IsDataWareHouseLiveStreamEnabled,
                [FeedType.DataPlatform] = Configuration.IsDataPlatformPublisherEnabled,
            };
            // Every FeedType gets an entry in each of the four maps. All feeds share the same
            // publish and subscribe lead times, and subscribing is true only for DataPlatform, and
            // only while its subscriber flag is set.
            var connectionSettings = Options.Create(new ConnectionSettings
            {
                PublishTimesBeforeGameStart = feeds.ToDictionary(feed => feed, _ => Configuration.PublishTimeBeforeGameStart),
                SubscribeTimesBeforeGameStart = feeds.ToDictionary(feed => feed, _ => Configuration.SubscribeTimeBeforeGameStart),
                ArePublishServicesEnabled = feeds.ToDictionary(feed => feed, feed => publishing.GetValueOrDefault(feed)),
                AreSubscriberServicesEnabled = feeds.ToDictionary(feed => feed, feed => feed == FeedType.DataPlatform && Configuration.IsDataPlatformSubscriberEnabled),
            });
            // The aggregator receives this exact options object as a typed parameter rather than
            // resolving IOptions<ConnectionSettings> from the container; one shared instance
            // serves both as itself and as each of its interfaces.
            builder.RegisterType<Connection.ConnectionStateAggregator>().WithParameter(new TypedParameter(typeof(IOptions<ConnectionSettings>), connectionSettings))
                .AsSelf().AsImplementedInterfaces().SingleInstance();

            // Report images and fonts come from the league's folder beside the program, as the desktop finds them.
            var reportAssetsFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "LiveStats", _environment.GetLeague());
            // With a base directory of C:\App\ and league L, both providers are given
            // C:\App\Resources\LiveStats\L; the path is fixed when Load runs.
            builder.RegisterInstance(new LiveStats.Reporting.ReportingDefaultImageProvider(reportAssetsFolder)).AsImplementedInterfaces();
            builder.RegisterInstance(new ReportFontsProvider(reportAssetsFolder)).AsImplementedInterfaces();
            // Reports use the machine's local time zone as it stands when Load runs.
            builder.RegisterInstance(Options.Create(new ReportsManagerSettings { ReportsTimeZone = TimeZoneInfo.Local }));
            builder.RegisterType<ReportsGeneratorFactory>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ReportsCreator>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<SharedAggregators.GameAggregator>().AsAggregator();
            builder.RegisterType<SharedAggregators.States.GameStateAggregator>().AsAggregator();
            builder.RegisterType<SharedAggregators.Setups.GameSetupAggregator>().AsAggregator();
            builder.RegisterType<ReportingService.Scoresheet.ScoresheetService>().AsAggregator();
            builder.RegisterType<LiveStats.Reporting.ReportPdfGenerator>().As<LiveStats.Reporting.IReportPdfGenerator>().SingleInstance();
            // The foul notation calculator is shared within a lifetime scope, while each dependent
            // of the disqualification processor gets a new one.
            builder.RegisterType<Aggregators.Common.FoulTracking.FoulNotationCalculator>().As<Aggregators.Common.FoulTracking.IFoulNotationCalculator>().InstancePerLifetimeScope();
            builder.RegisterType<Aggregators.Common.FoulTracking.DisqualificationProcessor>().As<Aggregators.Common.FoulTracking.IDisqualificationProcessor>();
            builder.RegisterType<LiveStats.Signatures.SignatureService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<SharedAggregators.Services.HeadCoachChallengeCountingService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameSignatureService>().AsImplementedInterfaces().SingleInstance();
            // Built once here and handed to ReportsStorageService as a typed parameter. The upload
            // settings below repeat the same enablement, timeout and retry values and add the size
            // limit and the league, sport and application ids.
            var storageSettings = new Basketball.ReportingStorage.ReportsStorageSettings
            {
                IsReportsStorageEnabled = Configuration.IsReportsStorageEnabled, ReportsStorageTimeout = Configuration.ReportsStorageTimeout,
                MaxRetries = Configuration.ReportsUploadMaxRetries, MaxRetryInterval = Configuration.ReportsUploadMaxRetryInterval, ReportsTimeZone = TimeZoneInfo.Local
            };
            // Resolves the single reports upload client, which wraps the shared web API client.
            builder.Register(context => new ReportsUploadService(
                    Options.Create(new ReportsUploadSettings
                    {
                        IsReportsStorageEnabled = Configuration.IsReportsStorageEnabled, ReportsStorageTimeout = Configuration.ReportsStorageTimeout,
                        MaxRetries = Configuration.ReportsUploadMaxRetries, MaxRetryInterval = Configuration.ReportsUploadMaxRetryInterval,
                        MaxUploadSizeInMegabytes = Configuration.ReportsMaxUploadSizeInMegabytes, League = _environment.GetLeague(), SportId = _environment.SportId,
                        ApplicationId = (int)_environment.ApplicationMetadata.ApplicationType
                    }),
                    context.Resolve<ILogger<ReportsUploadService>>(), context.Resolve<LiveStats.Reports.Client.V1.IReportsUploadClient>(), context.Resolve<System.Net.Http.IHttpClientFactory>()))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ReportsStorageService>().WithParameter(new TypedParameter(typeof(IOptions<Basketball.ReportingStorage.ReportsStorageSettings>), Options.Create(storageSettings)))
                .AsImplementedInterfaces().SingleInstance();
        }

        /// <summary>
        /// Each call makes a new options object with default values, so the stream key handler and
        /// the web API client each hold their own copy.
        /// </summary>
        private static IOptions<WebapiClientSettings> WebapiClientSettings() => Options.Create(new WebapiClientSettings());
    }
}
