/*
 * Starts a desktop-hosted LiveStats application in a fixed sequence: logging, environment
 * configuration, an Autofac container, instrumentation, the game host, and then a self-hosted OWIN
 * web app serving SignalR, Web API and optionally the UI files. Start drives the sequence: it
 * loads or creates an environment from the profile folder, builds the container from the default
 * registrations plus the subclass's, and calls Run only when no configuration keys are missing.
 * Run starts the game host, aggregators and broadcasters before opening the web app, and starts
 * the event-stream subscribers after it. The built container is shared by every later stage and is
 * disposed, after the web app, in Dispose.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http.Formatting;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Web.Http;
using System.Web.Http.Dependencies;
using Autofac;
using Autofac.Core;
using Autofac.Integration.SignalR;
using Autofac.Integration.WebApi;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DesktopBase.AspNet.Logging;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.Infrastructure.Networking;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.InfluxDB;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using QuadeTra.Logging.Log4Net;
using log4net;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Hosting;
using Owin;
using SystemInformation = QuadeTra.LiveStats.Configuration.System.SystemInformation;
namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    /// <summary>
    /// Subclasses supply file names, folder names, UI feedback and container registrations, while
    /// this class fixes the order in which they are used.
    /// </summary>
    public abstract class BootstrapperCore<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel> : IBootstrapper
        where TEnvironment : LiveStatsEnvironment<TEnvironmentConfiguration, TApplicationMetadata>
        where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
        where TApplicationMetadata : IApplicationMetadata
        where TStartupModel : StartupModelBase
    {
        /// <summary>
        /// Because the class is generic, each closed combination of type arguments gets its own
        /// static logger.
        /// </summary>
        protected static readonly ILogger Logger = LoggerManager.GetLogger<BootstrapperCore<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel>>();
        /// <summary>
        /// Read once at construction and used only by GetUiAddress when binding on any network
        /// interface.
        /// </summary>
        private readonly string dnsHostName;
        protected readonly string ProfileFolderPath;
        private bool isRunning;
        /// <summary>
        /// Handle for the running web app, null until Run opens it, and disposed in Dispose before
        /// the container.
        /// </summary>
        private IDisposable webApp;
        /// <summary>
        /// Stays null until the host app callback set in ConfigureSignalR runs. Hub contexts read
        /// it through a delegate at call time, not at registration time.
        /// </summary>
        private IServiceProvider hostServices;

        protected abstract string LogFileName { get; }
        protected abstract string LiveStreamLogFileName { get; }
        protected abstract string ActiveFixtureId { get; }

        /// <summary>
        /// Called by Start instead of throwing when the environment fails to load or configuration
        /// keys are missing.
        /// </summary>
        protected abstract void DisplayStartupError(string errorMessage, string errorDetails);
        protected abstract void DisplayConfigurationError(IEnumerable<string> missingConfigurationKeys);
        protected abstract LiveStatsEnvironmentFactoryBase<TEnvironment, TEnvironmentConfiguration> CreateEnvironmentFactory();
        
        /// <summary>
        /// The hooks below are called in a set order by Start, Run and ConfigureContainerDefault,
        /// so each one can assume only what the earlier steps have set up.
        /// </summary>
        protected abstract void DisplaySplashScreen();
        protected abstract void RegisterEnvironmentSwitcher(ContainerBuilder builder);
        protected abstract void StartGlobalAggregators();
        protected abstract void StartSignalRBroadcasters();
        protected abstract void ExposeUiStaticFiles(IAppBuilder appBuilder);
        protected abstract void ConfigureContainer(ContainerBuilder containerBuilder, TStartupModel model);
        protected abstract void RegisterMetadata(ContainerBuilder containerBuilder);
        protected abstract Autofac.Module GetEventStreamSubscriberRegistrationModule();
        protected abstract string GetProfilePathDirectory();
        protected abstract string GetStaticFilesDirectoryPath();
        
        protected BootstrapperCore(TApplicationMetadata applicationMetadata, CommandLineOptionsBase<TStartupModel> commandLineOptions)
        {
            ApplicationMetadata = applicationMetadata;
            // GetProfilePath calls the abstract GetProfilePathDirectory from the base constructor,
            // before any subclass constructor body runs, so overrides must not rely on subclass
            // fields set there.
            ProfileFolderPath = GetProfilePath(commandLineOptions);
            dnsHostName = Dns.GetHostName();
        }

        /// <summary>
        /// Assigned by TryLoadEnvironment. Members that read it, such as EnvironmentType and
        /// GetUiAddress, are only usable after a successful load.
        /// </summary>
        public TEnvironment Environment { get; private set; }
        protected IContainer Container { get; private set; }
        protected TApplicationMetadata ApplicationMetadata { get; }
        public EnvironmentType EnvironmentType => Environment.Details.Type;

        /// <summary>
        /// RunBeforeApiStart runs after the game host starts and before aggregators and the web
        /// app. RunAfterApiStart runs after the event-stream subscribers start.
        /// OnConfigurationLoaded runs inside TryLoadEnvironment, after the port fallback.
        /// </summary>
        protected virtual void RunAfterApiStart() { }
        protected virtual void RunBeforeApiStart() { }
        protected virtual void OnConfigurationLoaded() { }
        
        public void Start(TStartupModel model)
        {
            try
            {
                // The flag is set before any work is done, so a start that fails or returns early
                // still rejects a second Start call.
                if (isRunning)
                {
                    throw new InvalidOperationException("Bootstrapper is already started.");
                }

                isRunning = true;

                // Log4Net is added before the environment is loaded so that load failures can be
                // logged. Graylog is added only afterwards, because its settings come from the
                // loaded configuration.
                ConfigureLog4NetLogger();
                LoggerManager.Start();

                // A failed load shows an error and returns without throwing, so the container is
                // never built.
                if (!TryLoadEnvironment(model.EnvironmentType))
                {
                    DisplayStartupError("Error loading configuration", "Failed to load configuration for the application, ensure that the configuration file is well formed.");
                    return;
                }

                ConfigureGraylogLogger();
                LogConfigValues();
                DisplaySplashScreen();

                var containerBuilder = new ContainerBuilder();
                // Default registrations go in first and the subclass's ConfigureContainer follows,
                // so the subclass can register over the defaults.
                ConfigureContainerDefault(containerBuilder);
                ConfigureContainer(containerBuilder, model);
                // The lambda reads the Container property when it is resolved, not now. Components
                // can therefore resolve the container itself once Build below has assigned it.
                containerBuilder.Register(c => Container);

                Container = containerBuilder.Build();

                LogSystemInformation();

                // With any key missing, Run is skipped and each key is logged and then shown, but
                // the container stays built and is disposed with the bootstrapper.
                var missingConfigurationKeys = Environment.Configuration.GetMissingConfigurationKeys().ToArray();
                if (!missingConfigurationKeys.Any())
                {
                    Logger.Notice("Application starting: {0}", ApplicationMetadata.ApplicationId);
                    ConfigureInstrumentation();
                    Run();
                    Logger.Notice("Application started: {0}", ApplicationMetadata.ApplicationId);
                }
                else
                {
                    foreach (var missingConfigurationKey in missingConfigurationKeys)
                    {
                        Logger.Notice("Missing configuration key: " + missingConfigurationKey);
                    }

                    DisplayConfigurationError(missingConfigurationKeys);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the application id and rethrown unchanged, so callers
                // still see the original exception.
                Logger.Error(ex, "Error starting application: {0}", ApplicationMetadata.ApplicationId);
                throw;
            }
        }

        public void Dispose()
        {
            // The web app is stopped before the container is disposed, because its middleware
            // resolves from that container.
            webApp?.Dispose();
            Container?.Dispose();
        }

        private void Run()
        {
            // The game host starts first, so aggregators, broadcasters and API requests find it
            // running.
            Container.Resolve<IGameHost>().Start();

            RunBeforeApiStart();
            StartGlobalAggregators();
            StartSignalRBroadcasters();

            var port = Environment.Configuration.GetWebHostPort();

            var options = Environment.Configuration.IsBindingOnAnyNetworkInterfaceEnabled
                ? new StartOptions($"http://*:{port}/")
                : new StartOptions
                {
                    Port = port
                };

            webApp = WebApp.Start(options, appBuilder =>
            {
                // OWIN middleware runs in registration order, so the exception logger wraps the
                // Autofac, CORS, SignalR and Web API stages added after it.
                appBuilder.Use<OwinExceptionLoggingMiddleware>();
                appBuilder.UseAutofacMiddleware(Container);
                appBuilder.UseCors(CorsOptions.AllowAll);

                ConfigureSignalR(appBuilder);
                ConfigureWebApi(appBuilder);

                if (Environment.Configuration.ExposeUi)
                {
                    ExposeUiStaticFiles(appBuilder);
                }
            });

            // Event-stream subscribers start only once the web app is listening.
            StartAggregation();

            RunAfterApiStart();
        }

        private void StartAggregation()
        {
            // Each registered V2 subscriber is started in the order the container enumerates them.
            Container.Resolve<IEnumerable<Aggregation.V2.IEventStreamSubscriber>>().ForEach(stream => stream.Start());
        }

        private void ConfigureSignalR(IAppBuilder appBuilder)
        {
            // Hubs resolve through the Autofac container, wrapped by
            // LoggingAutofacDependencyResolver.
            var config = new HubConfiguration
            {
                EnableDetailedErrors = true,
                EnableJavaScriptProxies = true,
                Resolver = new LoggingAutofacDependencyResolver(Container)
            };
            
            GlobalHost.Configuration.ConnectionTimeout = 10.Seconds();
            GlobalHost.Configuration.KeepAlive = 2.Seconds();
            // GlobalHost is pointed at the same resolver, so code that reaches SignalR through
            // GlobalHost sees the same container as the mapped hubs.
            GlobalHost.DependencyResolver = config.Resolver;

            // In SignalR, null removes the size limit on incoming WebSocket messages.
            GlobalHost.Configuration.MaxIncomingWebSocketMessageSize = null;

            // The error module is added to the pipeline taken from this resolver before
            // MapSignalR, so it applies to hubs from the first request.
            config.Resolver.Resolve<IHubPipeline>().AddModule(new HubErrorPipelineModule());

            appBuilder.MapSignalR(config);
            appBuilder.ConfigureHost(host => host.Services.AddSingleton(new HubContainer(Container)).AddSingleton(typeof(Microsoft.AspNetCore.SignalR.IHubActivator<>), typeof(ContainerHubActivator<>)));
            // This callback is what fills hostServices, which the IHubContext registration made in
            // ConfigureContainerDefault reads later.
            appBuilder.ConfigureApp(app => hostServices = app.Services);
        }

        private void ConfigureWebApi(IAppBuilder appBuilder)
        {
            var config = new HttpConfiguration
            {
                DependencyResolver = new AutofacWebApiDependencyResolver(Container)
            };

            ConfigureMediaTypeFormatters(config.Formatters);

            // Only attribute-routed controllers are reachable, because no convention routes are
            // added.
            config.MapHttpAttributeRoutes();
            appBuilder.UseWebApi(config);
        }

        private static void ConfigureMediaTypeFormatters(MediaTypeFormatterCollection formatters)
        {
            var supportedMediaTypes = formatters.XmlFormatter.SupportedMediaTypes;
            // Removing "application/xml" from the XML formatter means content negotiation no
            // longer picks XML for that media type, which leaves JSON for most requests.
            var defaultMediaType = supportedMediaTypes.FirstOrDefault(item => item.MediaType == "application/xml");

            if (defaultMediaType != null)
            {
                supportedMediaTypes.Remove(defaultMediaType);
            }

            // With TypeNameHandling.None, JSON output carries no type metadata and incoming type
            // metadata is not used to choose types.
            formatters.JsonFormatter.SerializerSettings.TypeNameHandling = Newtonsoft.Json.TypeNameHandling.None;
        }

        protected void ConfigureContainerDefault(ContainerBuilder builder)
        {
            RegisterEnvironmentSwitcher(builder);
            RegisterMetadata(builder);
            builder.RegisterModule(GetEventStreamSubscriberRegistrationModule());
            // Each closed IHubContext<,> maps to one shared HostHubContext. It gets a delegate
            // rather than the provider itself, because hostServices is still null when the
            // container is built.
            builder.RegisterGeneric(typeof(HostHubContext<,>)).As(typeof(Microsoft.AspNetCore.SignalR.IHubContext<,>))
                .WithParameter(new TypedParameter(typeof(Func<IServiceProvider>), (Func<IServiceProvider>)(() => hostServices))).SingleInstance();
            builder.RegisterModule(new RegistrationModules.WebApiRegistrationModule());
        }

        private void ConfigureGraylogLogger()
        {
            var configuration = Environment.Configuration;

            // Graylog logging is added only when a host name is configured.
            if (string.IsNullOrEmpty(configuration.GraylogHostName))
                return;

            LoggerManager.AddLogger(new SerilogGraylogLoggerImplementation(
                configuration.GraylogHostName,
                configuration.GraylogPort,
                configuration.GraylogUserName,
                configuration.GraylogPassword,
                ApplicationMetadata.ApplicationId,
                ApplicationMetadata.VersionInfo.FullVersion,
                Environment.Details.Type.ToString(),
                ApplicationMetadata.ProductGroup));
        }

        private void ConfigureLog4NetLogger()
        {
            // Override the LogFileName to one that will write into the profile folder.
            GlobalContext.Properties["LogFileName"] = Path.Combine(ProfileFolderPath, LogFileName);
            GlobalContext.Properties["LiveStreamLogFileName"] = Path.Combine(ProfileFolderPath, LiveStreamLogFileName);
            // The properties above are set before this logger is created, which is the step that
            // reads the application's .config file.
            LoggerManager.AddLogger(new Log4NetLoggerImplementation(AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE").ToString(), true, true, "Log4Net"));
        }

        private string GetProfilePath(CommandLineOptionsBase<TStartupModel> options)
        {
            var profilePath = options.ProfilePath;

            if (string.IsNullOrWhiteSpace(profilePath))
            {
                profilePath = Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                    "QuadeTra",
                    GetProfilePathDirectory());
            }

            // A value that starts with a double quote has its first and last characters dropped.
            // For example, "\"D:\\Profile\"" becomes D:\Profile.
            if (profilePath.Length >= 2 && profilePath[0] == '"')
            {
                profilePath = profilePath.Substring(1, profilePath.Length - 2);
            }

            return profilePath;
        }

        private bool TryLoadEnvironment(EnvironmentType? desiredEnvironment)
        {
            try
            {
                // The folder is created first so that the factory can read existing environments
                // from it. An empty path is skipped.
                EnsureDirectoryExists(ProfileFolderPath);

                var environmentFactory = CreateEnvironmentFactory();
                var currentEnvironments = environmentFactory.GetExistingEnvironments(ProfileFolderPath);

                // When a type is requested, an existing environment of that type is reused or a
                // new one is created. With no request and no environment loaded, the first
                // existing one is used, or a Production environment is created. An environment
                // that is already loaded is kept.
                if (desiredEnvironment != null)
                {
                    var matchingEnvironment = currentEnvironments.FirstOrDefault(e => e.Details.Type == desiredEnvironment.Value);

                    Environment = matchingEnvironment ??
                                  environmentFactory.CreateLiveStatsEnvironment(desiredEnvironment.Value, ProfileFolderPath);
                }
                else if (Environment == null)
                {
                    Environment = currentEnvironments.FirstOrDefault() ??
                                  environmentFactory.CreateLiveStatsEnvironment(EnvironmentType.Production, ProfileFolderPath);
                }

                Environment.Use();

                // When enabled, the configured web host port is replaced by the port
                // TcpPortResolver returns for it, before the port is logged or used by Run.
                if (Environment.Configuration.FallbackUiToFreePort)
                {
                    var webHostPort = Environment.Configuration.WebHostPortNumber;
                    var availablePort = TcpPortResolver.ResolveFreePort(webHostPort);
                    Environment.Configuration.UseWebHostPortNumber(availablePort);
                }

                OnConfigurationLoaded();

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to load environment");
                return false;
            }
        }

        protected string GetUiAddress(int port)
        {
            var serverAddress = Environment.Configuration.IsBindingOnAnyNetworkInterfaceEnabled
                ? dnsHostName
                : "localhost";

            var uiSiteUrlTemplate = $"http://{serverAddress}:{port}/index.html?webHostPort={port}";

            return uiSiteUrlTemplate;
        }

        private static void EnsureDirectoryExists(string directoryName)
        {
            if(string.IsNullOrEmpty(directoryName) || Directory.Exists(directoryName)) return;
            Directory.CreateDirectory(directoryName);
        }

        private void LogConfigValues()
        {
            // The banner and configuration dump are built only when notice logging is on.
            if (!Logger.IsNoticeEnabled) return;
            var appVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            
            var sb = new StringBuilder()
                .AppendLine()
                .AppendLine()
                .Append('=', 100)
                .AppendLine()
                .AppendLine()
                .Append(' ', 10)
                .Append(ApplicationMetadata.ApplicationDisplayName)
                .AppendFormat(" {0} ({1}-bit)", appVersionInfo.FileVersion, IntPtr.Size * 8)
                .AppendLine()
                .AppendLine()
                .Append('=', 100)
                .AppendLine()
                .AppendLine();

            var configValues = Environment.Configuration.GetAllConfigurationValues();
            // Every key is padded to the longest key length. For example, with keys "Port" (4) and
            // "HostName" (8), "Port" gets five dots and "HostName" one, so all the colons line up.
            var padLength = configValues.Keys.Max(key => key.Length);

            sb.AppendLine("Application Configuration:");
            // Keys are listed case-insensitively with the invariant culture, so the order does not
            // depend on the machine locale.
            foreach (var key in configValues.Keys.OrderBy(k => k, StringComparer.InvariantCultureIgnoreCase))
            {
                sb.Append(key).Append('.', padLength - key.Length + 1).Append(": ").AppendLine(configValues[key]);
            }

            Logger.Notice(sb.ToString());
        }

        private void LogSystemInformation()
        {
            try
            {
                var systemInformationProvider = Container.Resolve<ISystemInformationProvider>();
                var configurationManager = Container.Resolve<IGlobalConfigurationManager>();
                // Only IPv4 addresses of this host are kept, joined with ";".
                var allLocalIPs = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                    .Select(a => a.ToString())
                    .ToArray();

                // The SortedDictionary lists entries by key, and the two entries here keep the
                // padding step below from working on an empty set.
                var systemSpecifications = new SortedDictionary<string, string>
                {
                    { "Application Environment", Environment.Details.Type.ToString() },
                    { "All IP Addresses", string.Join(";", allLocalIPs) }
                };
                // The provider and the global configuration are both null-checked, so each block
                // of entries is simply left out when its source yields nothing.
                var systemInfo = systemInformationProvider?.GetSystemInformation();

                if (systemInfo != null)
                {
                    systemSpecifications.Add("Operating system", systemInfo.OperatingSystemName);
                    systemSpecifications.Add("Device", systemInfo.DeviceName);
                    systemSpecifications.Add("Processor", systemInfo.ProcessorName);
                    // F2 prints sizes with two decimals, for example "512.00 MB".
                    systemSpecifications.Add("Disk Size", $"{systemInfo.DiskSizeMb:F2} MB  (free: {systemInfo.FreeDiskSpaceMb:F2} MB)");
                    systemSpecifications.Add("RAM Size", $"{systemInfo.RamTotalMemoryMb:F2} MB (free: {systemInfo.RamFreeMemoryMb:F2} MB)");
                    systemSpecifications.Add("Screen Size", $"{systemInfo.ScreenWidthPx} X {systemInfo.ScreenHeightPx} px");
                    systemSpecifications.Add("Active IP address", systemInfo.LocalIpAddress);
                    systemSpecifications.Add("System language", systemInfo.Language);
                    systemSpecifications.Add("Region", systemInfo.RegionName);
                    systemSpecifications.Add("Short Date Format", systemInfo.ShortDateFormat);
                    systemSpecifications.Add("Short Time Format", systemInfo.ShortTimeFormat);
                    systemSpecifications.Add("Long Date Format", systemInfo.LongDateFormat);
                    systemSpecifications.Add("Long Time Format", systemInfo.LongTimeFormat);
                }

                var globalConfiguration = configurationManager?.Configuration;

                if (globalConfiguration != null)
                {
                    systemSpecifications.Add("Application Language", globalConfiguration.UiLanguage.ToString());
                }

                var padLength = systemSpecifications.Keys.Max(key => key.Length);
                var sb = new StringBuilder().AppendLine().AppendLine("System Specifications:");

                foreach (var key in systemSpecifications.Keys)
                {
                    sb.Append(key).Append('.', padLength - key.Length + 1).Append(": ").AppendLine(systemSpecifications[key]);
                }

                Logger.Notice(sb.ToString());
            }
            catch (Exception e)
            {
                // Any failure here only logs, so startup continues without the specifications.
                Logger.Error(e, "Error getting system specifications");
                // Fail silently because logging system specification is not a must to function
            }
        }

        private void ConfigureInstrumentation()
        {
            // Metric keys are formatted with the application id. Instrumentation is initialised
            // even when no InfluxDB destination is added.
            var builder = InstrumentationConfigurationBuilder.New(new MetricKeyFormatter(ApplicationMetadata.ApplicationId));

            // InfluxDB publishing is added only when a host name is configured. Its points are
            // tagged "Env" with the environment short code.
            if (!string.IsNullOrWhiteSpace(Environment.Configuration.InfluxDbHostName))
            {
                var influxBuilder = InfluxDBConfigurationBuilder.New()
                                                                .WithDestination(
                                                                    Environment.Configuration.InfluxDbHostName,
                                                                    Environment.Configuration.InfluxDbDatabase,
                                                                    Environment.Configuration.InfluxDbUserName,
                                                                    Environment.Configuration.InfluxDbPassword)
                                                                .WithDirectPublishers()
                                                                .WithTags(
                                                                    new KeyValuePair<string, string>("Env", Environment.Details.ShortCode));

                builder.WithInfluxDB(influxBuilder);
            }

            InstrumentationManager.Initialize(builder.Build());
        }
    }
}
