/*
 * Starts the application: it picks or creates a LiveStats environment in the profile folder, sets
 * up logging and features, registers services, then builds a Kestrel web host around the startup
 * object that the subclass supplies. Subclasses supply the startup object, the default
 * configuration reader and their own service registrations, and may override most Configure steps.
 * Start must run before anything reads Environment, because LoadEnvironment is what sets it. After
 * a remote configuration update, startup either ends early with a reload exit code, fails on
 * expired configuration, or runs the host until AppCancellation is signalled.
 */
using Autofac;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Features;
using QuadeTra.LiveStats.Configuration.Remote.Environments;
using QuadeTra.LiveStats.Configuration.Remote.Features;
using QuadeTra.LiveStats.DesktopBase.Exceptions;
using QuadeTra.LiveStats.DesktopBase.Extensions;
using QuadeTra.LiveStats.DesktopBase.Logging;
using QuadeTra.LiveStats.DesktopBase.Properties;
using QuadeTra.LiveStats.Infrastructure.Networking;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.Logging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.DesktopBase
{
    public abstract class BootstrapperBase<T> : IDisposable where T : new()
    {
        /// <summary>
        /// Static in a generic class, so each closed type BootstrapperBase&lt;T&gt; gets its own
        /// logger instance.
        /// </summary>
        private static readonly QuadeTra.Logging.ILogger _logger = LoggerManager.GetLogger<BootstrapperBase<T>>();
        private readonly IApplicationMetadata _applicationMetadata;
        public BootstrapperSettings<T> BootstrapperSettings { get; }
        public CancellationTokenSource AppCancellation { get; }
        public LiveStatsEnvironment<T> Environment { get; private set; }
        protected ContainerBuilder ContainerBuilder { get; }
        protected IWebHost WebHost { get; private set; }

        protected BootstrapperBase(BootstrapperSettings<T> bootstrapperSettings, CancellationTokenSource appCancellation, IApplicationMetadata applicationMetadata)
        {
            // Started first so every later step, including a failing LoadEnvironment, can log;
            // ConfigureLogging later adds the Serilog sink to this same provider.
            LoggerProvider.StartLogger();
            ContainerBuilder = new ContainerBuilder();
            AppCancellation = appCancellation;
            BootstrapperSettings = bootstrapperSettings;
            _applicationMetadata = applicationMetadata;
        }

        /// <summary>
        /// Returns the exit code held by the application exit manager, and rethrows any startup
        /// failure after logging it.
        /// </summary>
        public async Task<ExitCode> Start()
        {
            try
            {
                // Must come first: CreateStartup's consumers, ConfigureLogging,
                // CreateFeatureConfigurationProvider and Configure all read Environment.
                LoadEnvironment();
                var startup = CreateStartup();
                // The method groups are passed rather than resolved services, so the webapi client
                // and authentication service are only resolved when the logger calls the
                // factories.
                ConfigureLogging(startup.ResolveService<IWebapiClient>, startup.ResolveService<IAuthenticationService>);
                ConfigureFeatures(CreateFeatureConfigurationProvider());
                Configure();
                _logger.Info("Application starting: {0}", Environment.ApplicationMetadata.ApplicationId);
                _logger.LogConfigurationValues(Environment.Configuration.GetAllConfigurationValues());
                // Runs before the host is built so that ConfigureKestrelListen reads the
                // overridden port from the configuration.
                SetWebHostPort();
                WebHost = Microsoft.AspNetCore.WebHost.CreateDefaultBuilder()
                                 .UseKestrel(ConfigureKestrelListen)
                                 .ConfigureLogging(builder =>
                                                   {
                                                       // Default ASP.NET Core providers are removed so
                                                       // framework log output goes only through the
                                                       // application's LoggerProvider and Logger<> types.
                                                       builder.ClearProviders();
                                                       builder.Services.TryAddEnumerable(ServiceDescriptor.Singleton<ILoggerProvider, LoggerProvider>());
                                                       builder.Services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(Microsoft.Extensions.Logging.ILogger<>), typeof(Logging.Logger<>)));
                                                   })
                                 .ConfigureServices(s => s.AddSingleton<IStartup>(startup))
                                 .Build();

                // Started before the remote update so its exit code can be set on the reload path
                // below.
                var applicationExitManager = startup.StartApplicationExitManager();
                var result = await startup.GetRemoteConfigurationUpdater().UpdateConfigurationAsync();
                // A configuration change that needs a reload ends startup early with
                // ConfigurationReloadRequired, and the web host is not run.
                if (result.IsConfigurationReloadRequired)
                {
                    applicationExitManager.SetExitCode(ExitCode.ConfigurationReloadRequired);
                    return applicationExitManager.GetExitCode();
                }

                // Only reached when no reload is needed; throws EnvironmentLoadException when the
                // configuration is too old or forced to expire.
                ThrowIfConfigurationExpired(Environment.Configuration, result.LastUpdatedOnUtc);
                await WebHost?.RunAsync(AppCancellation.Token);
                return applicationExitManager.GetExitCode();
            }
            catch (Exception e)
            {
                // Environment may still be null here if LoadEnvironment failed, hence the
                // null-conditional access.
                _logger.Error(e, "Error starting application: {0}", Environment?.ApplicationMetadata.ApplicationId);
                throw;
            }
        }

        protected abstract void ConfigureServices();

        protected abstract StartupBase CreateStartup();

        protected virtual void ConfigureFeatures(IFeatureConfigurationProvider featureConfigurationProvider)
        {
        }

        /// <summary>
        /// Registration order: base services first, then the subclass's ConfigureServices, so with
        /// Autofac any service a subclass registers again becomes the default. The auto-updater is
        /// registered only for non-server applications.
        /// </summary>
        protected virtual void Configure()
        {
            ConfigureLiveStatsEnvironment();
            ConfigureGlobalConfigurationManager();
            ConfigureInfrastructure();
            ConfigureEventStreamSubscribers();
            ConfigureApplicationLifetimeToken();
            ConfigureRemoteDataStore();
            ConfigureLicensing();
            ConfigureFixtures();
            ConfigureSignalR();
            ConfigureCommandHandlers();
            ConfigureRemoteDataPublisher();
            ConfigureErrorReport();
            ConfigureSignatures();
            ConfigureAuthentication();
            ConfigureWebapi();
            ConfigurePrematchTest();
            ConfigureConnection();
            ConfigureEula();

            ConfigureReleaseNotes();

            ConfigureRemoteConfiguration();
            ConfigureSynchronization();
            ConfigureServices();
            if (!Environment.ApplicationMetadata.IsServer)
                ConfigureAutoUpdater();
        }

        protected void ConfigureConnection()
        {
            this.RegisterConnection();
        }

        protected void ConfigurePrematchTest()
        {
            this.RegisterPrematchTest();
        }

        protected void ConfigureWebapi()
        {
            this.RegisterWebapi();
        }

        protected void ConfigureAuthentication()
        {
            this.RegisterAuthentication();
        }

        protected void ConfigureErrorReport()
        {
            this.RegisterErrorReport();
        }

        protected void ConfigureSignatures()
        {
            this.RegisterSignatures();
        }

        protected void ConfigureRemoteDataPublisher()
        {
            this.RegisterAblyRemoteDataPublisher();
        }

        /// <summary>
        /// Builds the logging context from the profile folder and the loaded environment's metadata
        /// (application, product group, full version, environment type) and hands it to
        /// LoggerProvider with the environment configuration.
        /// </summary>
        protected void ConfigureLogging(Func<IWebapiClient> webapiFactory,
                                        Func<IAuthenticationService> authenticationServiceFactory)
        {
            var context = new LoggerContext
                          {
                              ApplicationFolderPath = BootstrapperSettings.ProfileFolderPath,
                              Metadata = new Dictionary<string, object>
                                         {
                                             { "Application", Environment.ApplicationMetadata.ApplicationId },
                                             { "ProductGroup", Environment.ApplicationMetadata.ProductGroup },
                                             { "Version", Environment.ApplicationMetadata.VersionInfo.FullVersion },
                                             { "Environment", Environment.Details.Type.ToString() }
                                         },
                              WebapiFactory = webapiFactory,
                              AuthenticationServiceFactory = authenticationServiceFactory
                          };

            LoggerProvider.AddSerilogLogger(context, Environment.Configuration);
        }

        protected void ConfigureLiveStatsEnvironment()
        {
            this.RegisterLiveStatsEnvironment();
        }

        protected virtual void ConfigureSignalR()
        {
            this.RegisterSignalR();
        }

        protected virtual void ConfigureCommandHandlers()
        {
            this.RegisterCommandHandlers();
        }

        protected void ConfigureEventStreamSubscribers()
        {
            this.RegisterEventStreamSubscribers();
        }

        protected void ConfigureApplicationLifetimeToken()
        {
            this.RegisterApplicationLifetime();
        }

        protected void ConfigureRemoteDataStore()
        {
            this.RegisterRemoteDataStore();
        }

        protected virtual void ConfigureGlobalConfigurationManager()
        {
            this.RegisterGlobalConfigurationManager();
        }

        protected virtual void ConfigureInfrastructure()
        {
            this.RegisterInfrastructure();
        }

        protected virtual void ConfigureLicensing()
        {
            this.RegisterLicensing();
        }

        protected virtual void ConfigureFixtures()
        {
            this.RegisterFixtures();
        }

        protected void ConfigureEula()
        {
            this.RegisterEula();
        }

        protected void ConfigureReleaseNotes()
        {
            this.RegisterReleaseNotes();
        }

        protected virtual void ConfigureAutoUpdater()
        {
            this.RegisterAutoUpdater();
        }

        protected virtual void ConfigureRemoteConfiguration()
        {
            this.RegisterRemoteConfiguration();
        }

        protected void ConfigureSynchronization()
        {
            this.RegisterSynchronization();
        }

        /// <summary>
        /// Default reader factory supplied by the subclass; it is placed before the remote reader
        /// in the array given to the environment factory.
        /// </summary>
        protected abstract IEnvironmentConfigurationReaderFactory<T> CreateDefaultEnvironmentConfigurationReader();

        protected virtual IEnvironmentConfigurationReaderFactory<T> CreateRemoteEnvironmentConfigurationReader()
        {
            return new RemoteConfigurationReaderFactory<T>();
        }

        /// <summary>
        /// Needs Environment, so it is only valid after LoadEnvironment.
        /// </summary>
        protected virtual IFeatureConfigurationProvider CreateFeatureConfigurationProvider()
        {
            return new RemoteFeatureConfigurationProvider<T>(
                Environment,
                CreateRemoteEnvironmentConfigurationReader());
        }

        /// <summary>
        /// Adds an Autofac module to the shared ContainerBuilder.
        /// </summary>
        public void RegisterModule(Module module)
        {
            ContainerBuilder.RegisterModule(module);
        }

        /// <summary>
        /// WebHost is null if Start failed before the host was built, so both calls are skipped;
        /// the host is stopped synchronously before disposal, and the logger is stopped last so
        /// shutdown can still be logged.
        /// </summary>
        public void Dispose()
        {
            WebHost?.StopAsync().GetAwaiter().GetResult();
            WebHost?.Dispose();
            LoggerProvider.StopLogger();
        }

        /// <summary>
        /// Selection: with an environment type given, the first existing environment of that type,
        /// else a new one of that type; with none given, the first existing environment of any
        /// type, else a new Production one. Any failure, including creating the profile folder, is
        /// wrapped in EnvironmentLoadException.
        /// </summary>
        private void LoadEnvironment()
        {
            try
            {
                if (!Directory.Exists(BootstrapperSettings.ProfileFolderPath))
                {
                    Directory.CreateDirectory(BootstrapperSettings.ProfileFolderPath);
                }

                var container = new LiveStatsEnvironmentFactory<T>(
                    CreateEnvironmentConfigurationReaders(),
                    _applicationMetadata,
                    BootstrapperSettings.League);

                var existingEnvironments = container.GetExistingEnvironments(BootstrapperSettings.ProfileFolderPath);
                if (BootstrapperSettings.EnvironmentType.HasValue)
                {
                    Environment =
                        existingEnvironments.FirstOrDefault(e => e.Details.Type == BootstrapperSettings.EnvironmentType.Value) ??
                        container.CreateLiveStatsEnvironment(BootstrapperSettings.EnvironmentType.Value, BootstrapperSettings.ProfileFolderPath);
                }
                else
                {
                    Environment = existingEnvironments.FirstOrDefault() ??
                                  container.CreateLiveStatsEnvironment(EnvironmentType.Production, BootstrapperSettings.ProfileFolderPath);
                }

                Environment.Use();
            }
            catch (Exception e)
            {
                throw new EnvironmentLoadException("Could not load an environment", e);
            }
        }

        private IEnvironmentConfigurationReaderFactory<T>[] CreateEnvironmentConfigurationReaders()
        {
            return new[]
                   {
                       CreateDefaultEnvironmentConfigurationReader(),
                       CreateRemoteEnvironmentConfigurationReader()
                   };
        }

        /// <summary>
        /// Called by Kestrel with its options; the port comes from the configuration, which
        /// SetWebHostPort may have overridden.
        /// </summary>
        private void ConfigureKestrelListen(KestrelServerOptions options)
        {
            KestrelListenConfigurator.Configure(options, Environment.Configuration.GetWebHostPort(), Environment.Configuration.IsBindingOnAnyNetworkInterfaceEnabled);
        }

        /// <summary>
        /// An explicit port must be free at startup or an ArgumentException is thrown; with no
        /// explicit port the configured one is kept untouched.
        /// </summary>
        private void SetWebHostPort()
        {
            if (!BootstrapperSettings.WebHostPort.HasValue)
            {
                return;
            }

            if (!TcpPortResolver.IsPortAvailable(BootstrapperSettings.WebHostPort.Value))
            {
                throw new ArgumentException($"Value of argument {nameof(BootstrapperSettings.WebHostPort.Value)} is invalid. Port is not available");
            }

            Environment.Configuration.UseWebHostPortNumber(BootstrapperSettings.WebHostPort.Value);
        }

        /// <summary>
        /// expireAt = lastUpdatedOn + period: last update 10:00 UTC with a 24-hour period expires
        /// at 10:00 UTC the next day, failing from that moment on. If lastUpdatedOn is null the
        /// lifted sum is null, the comparison is false, and only forceExpire can throw.
        /// </summary>
        private static void ThrowIfConfigurationExpired(EnvironmentConfiguration configuration, DateTime? lastUpdatedOn)
        {
            var expirationPeriod = configuration.RemoteConfigurationExpirationPeriod;
            var forceExpire = configuration.ForceRemoteConfigurationExpire;
            var expireAt = lastUpdatedOn + expirationPeriod;
            if (forceExpire || (expireAt <= DateTime.UtcNow))
            {
                // The user-facing message shows local time, while the log line below keeps the raw
                // UTC value.
                var error = string.Format(Resources.Error_ApplicationConfigurationExpired,
                                          lastUpdatedOn?.ToLocalTime(),
                                          expirationPeriod,
                                          forceExpire);
                _logger.Error("Application Configuration expired (Last Updated On: {0}, Expiration Period: {1}, Force Expire: {2}).", lastUpdatedOn, expirationPeriod, forceExpire);
                throw new EnvironmentLoadException(error);
            }
        }
    }
}
