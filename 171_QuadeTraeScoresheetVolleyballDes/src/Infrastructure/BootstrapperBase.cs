/*
 * Starts the application: it reads appsettings.json and environment variables, picks or creates a
 * LiveStats environment in the per-user profile folder, sets up logging and feature toggles, then
 * builds a Kestrel web host and hands it to the subclass. Start is the entry point, and its order
 * matters. Logging, feature toggles and the host port all read Environment, which only
 * TryLoadEnvironment sets. Subclasses supply the environment factory, the startup object, error
 * handling and host initialisation. Dispose stops the host and shuts down LoggerManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.eScoresheet.Volleyball.Infrastructure.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;
using QuadeTra.Logging;
using QuadeTra.Logging.Gelf;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Infrastructure.Networking;
using JetBrains.Annotations;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using EnvironmentConfiguration = QuadeTra.eScoresheet.Volleyball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure
{
    public abstract class BootstrapperBase : IDisposable
    {
        /// <summary>
        /// Static, so every bootstrapper subclass logs through one logger tied to the
        /// BootstrapperBase type.
        /// </summary>
        protected static readonly ILogger Logger = LoggerManager.GetLogger<BootstrapperBase>();

        protected readonly IApplicationMetadata ApplicationMetadata;
        /// <summary>
        /// Resolved once in the constructor. The environment factory uses it to find and create
        /// environments, and it is exported as ESS_PROFILE_PATH before Serilog is built.
        /// </summary>
        protected readonly string ProfileFolderPath;

        /// <summary>
        /// Filled in Start by binding the whole configuration root, including the Cors list.
        /// </summary>
        protected ServerConfig ServerConfig;

        /// <summary>
        /// Null until Start reaches the build step; Dispose null-checks it, so disposing after a
        /// failed or skipped start is allowed.
        /// </summary>
        protected IWebHost WebHost;

        protected BootstrapperBase(IApplicationMetadata applicationMetadata)
        {
            ApplicationMetadata = applicationMetadata;
            ProfileFolderPath = GetProfilePath(ApplicationMetadata);
        }

        /// <summary>
        /// Null until TryLoadEnvironment succeeds. When no environment type is requested, a value
        /// already set here is kept.
        /// </summary>
        [CanBeNull]
        public LiveStatsEnvironment Environment { get; private set; }

        /// <summary>
        /// Waits synchronously for StopAsync so the host is stopped, then disposed, before
        /// LoggerManager is shut down.
        /// </summary>
        public void Dispose()
        {
            WebHost?.StopAsync().GetAwaiter().GetResult();
            WebHost?.Dispose();

            LoggerManager.Shutdown();
        }

        /// <summary>
        /// A null environmentType means keep the current environment or fall back to Production. If
        /// loading fails, the subclass is told and Start returns before logging or the host are set
        /// up.
        /// </summary>
        public async Task Start(EnvironmentType? environmentType)
        {
            var configurationRoot = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                .AddEnvironmentVariables()
                .Build();

            ServerConfig = configurationRoot.Get<ServerConfig>();

            if (!TryLoadEnvironment(environmentType))
            {
                HandleConfigurationLoadError();
                return;
            }

            // Runs only after the environment is loaded, because both loggers and the
            // configuration dump read Environment.
            ConfigureLogging(configurationRoot);
            await SetupFeatureToggle();

            if (Environment.ApplicationMetadata.IsDesktopBuild)
            {
                ShowSplashScreen();
            }

            var missingConfigurationKeys = Environment.Configuration.GetMissingConfigurationKeys().ToArray();
            if (missingConfigurationKeys.Any())
            {
                foreach (var missingConfigurationKey in missingConfigurationKeys)
                {
                    Logger.Notice($"Missing configuration key: {missingConfigurationKey}");
                }

                // Start continues after this call, so whether startup halts on missing keys is up
                // to the subclass.
                HandleMissingConfigurationKeysError(missingConfigurationKeys);
            }

            Logger.Notice("Application starting: {0}", ApplicationMetadata.ApplicationId);

            // The port comes from the environment and may already have been swapped for a free one
            // in TryLoadEnvironment. This configuration is based on the assembly folder, while the
            // first read used the current directory.
            WebHost = Microsoft.AspNetCore.WebHost
                .CreateDefaultBuilder()
                .UseKestrel((options) => { options.ListenAnyIP(Environment.Configuration.GetWebHostPort()); })
                .ConfigureAppConfiguration((builderContext, config) =>
                {
                    config.SetBasePath(
                            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                        )
                        .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                        .AddEnvironmentVariables();
                })
                .ConfigureServices(s => { s.AddSingleton<IStartup>(CreateDesktopStartup()); })
                .Build();

            await InitializeWebHost();
        }

        /// <summary>
        /// Any exception, including a failure to create the profile folder, yields false and leaves
        /// Environment as it was. Example: a Uat request with no existing Uat environment makes the
        /// factory create one.
        /// </summary>
        private bool TryLoadEnvironment(EnvironmentType? desiredEnvironment)
        {
            try
            {
                EnsureDirectoryExists(ProfileFolderPath);

                var factory = CreateEnvironmentFactory();
                var environments = factory.GetExistingEnvironments(ProfileFolderPath);

                if (desiredEnvironment != null)
                {
                    Environment = environments.FirstOrDefault(e => e.Details.Type == desiredEnvironment)
                                  ?? factory.CreateLiveStatsEnvironment(desiredEnvironment.Value, ProfileFolderPath);
                }
                else
                {
                    // Order of preference: the environment already loaded, then an existing
                    // Production one, then a newly created Production one.
                    Environment = Environment ??
                                  environments.FirstOrDefault(e => e.Details.Type == EnvironmentType.Production) ??
                                  factory.CreateLiveStatsEnvironment(EnvironmentType.Production, ProfileFolderPath);
                }

                Environment.Use();

                // The Temporary fallback until we have a freeport or a non-clashing port number
                if (Environment.Configuration.FallbackUiToFreePort)
                {
                    var currentPort = Environment.Configuration.WebHostPortNumber;
                    // The resolved port replaces the configured one, and Start later passes that
                    // port to Kestrel.
                    var freePort = TcpPortResolver.ResolveFreePort(currentPort);
                    Environment.Configuration.UseWebHostPortNumber(freePort);
                }

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        protected abstract Task InitializeWebHost();

        protected abstract void HandleConfigurationLoadError();

        protected abstract void HandleMissingConfigurationKeysError(string[] missingConfigurationKeys);

        protected abstract StartupBase CreateDesktopStartup();

        /// <summary>
        /// Both loggers must be added before LoggerManager.Start.
        /// </summary>
        private void ConfigureLogging(IConfiguration configuration)
        {
            ConfigureSerilogLogger(configuration);
            ConfigureGraylogLogger();

            LoggerManager.Start();

            if (Logger.IsNoticeEnabled)
            {
                // Copied into a new Dictionary before being handed to ConfigurationLogger.
                var allConfigurationValues = Environment.Configuration.GetAllConfigurationValues();
                Infrastructure.Logging.ConfigurationLogger.LogConfigurationValues(
                    new Dictionary<string, string>(allConfigurationValues));
            }
        }

        private void ConfigureSerilogLogger(IConfiguration configuration)
        {
            // Set before the Serilog logger is created, so the profile path is in the process
            // environment while it is built.
            System.Environment.SetEnvironmentVariable(
                "ESS_PROFILE_PATH",
                ProfileFolderPath
            );

            LoggerManager.AddLogger(new Infrastructure.Logging.SerilogImplementation(configuration));
        }

        private void ConfigureGraylogLogger()
        {
            // Runs for each published message and reads Environment and ActiveFixtureId at that
            // moment. FixtureId is added only while a fixture id is non-blank.
            Action<IDictionary<string, object>> OnPublish = message =>
            {
                var metadata = Environment.ApplicationMetadata;
                message.Add("Application", metadata.ApplicationId);
                message.Add("ProductGroup", metadata.ProductGroup);
                message.Add("Version", metadata.VersionInfo.FullVersion);
                message.Add("Env", Environment.Details.ShortCode);
                if (!string.IsNullOrWhiteSpace(GameLifecycleManager.ActiveFixtureId))
                {
                    message.Add("FixtureId", GameLifecycleManager.ActiveFixtureId);
                }
            };

            var config = Environment.Configuration;
            // Graylog is added only when a host name is configured and the build is not a
            // development one. With a blank user name, the credentials are passed as null.
            if (!string.IsNullOrEmpty(config.GraylogHostName) && !ApplicationMetadata.IsDevelopment)
            {
                if (string.IsNullOrWhiteSpace(config.GraylogUserName))
                {
                    LoggerManager
                        .AddLogger(new GelfLoggerImplementation(
                                config.GraylogHostName,
                                config.GraylogPort,
                                null,
                                null,
                                LogLevel.Info,
                                OnPublish
                            )
                        );
                }
                else
                {
                    LoggerManager
                        .AddLogger(new GelfLoggerImplementation
                            (
                                config.GraylogHostName,
                                config.GraylogPort,
                                config.GraylogUserName,
                                config.GraylogPassword,
                                LogLevel.Info,
                                OnPublish
                            )
                        );
                }
            }
        }

        private string GetProfilePath(IApplicationMetadata applicationMetadata)
        {
            var path = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                "QuadeTra",
                applicationMetadata.ApplicationId
            );

            // Example: a value of "C:\Users\A B\…" wrapped in quotes loses its first and last
            // characters. Only a leading quote triggers this, and the last character is dropped
            // unchecked.
            if (path.Length >= 2 && path[0] == '"')
            {
                // It is neccessary to strip quotation marks off the profile path, if it contains spaces, in Windows 7
                // It is not known why this happens
                path = path.Substring(1, path.Length - 2);
            }

            return path;
        }

        protected abstract LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration>
            CreateEnvironmentFactory();

        /// <summary>
        /// A no-op by default; the caller in Start invokes it only for desktop builds.
        /// </summary>
        protected virtual void ShowSplashScreen()
        {
        }

        private static void EnsureDirectoryExists(string directoryName)
        {
            // Null or empty names are skipped rather than passed to CreateDirectory.
            if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
        }

        private async Task SetupFeatureToggle()
        {
            // Development builds skip the remote fetch unless running in Docker. A fetched toggle
            // is stored and saved with the environment, and AppConfig always receives whatever
            // toggle the configuration now holds.
            if (!Environment.ApplicationMetadata.IsDevelopment || Environment.ApplicationMetadata.IsDockerEnvironment)
            {
                var featureToggle = await FeatureToggleProvider.GetFeatureToggle(Environment.Configuration.FeatureToggleUrl);
                Environment.Configuration.SetFeatureToggle(featureToggle);
                Environment.SaveConfiguration();
            }

            AppConfig.FeatureToggle = Environment.Configuration.FeatureToggle;
        }
    }
}
