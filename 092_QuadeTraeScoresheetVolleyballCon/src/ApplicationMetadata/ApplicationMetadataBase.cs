/*
 * Works out the running application's identity and build facts, and publishes the startup settings
 * that the rest of the program reads. The constructor first chooses a source for the startup
 * config. On .NET Framework it reads a per-league JSON file; on any other runtime it uses fixed
 * web values. It stores that config in the static AppConfig and then copies the id, display name
 * and upgrade code from it. As a side effect, constructing any subclass replaces
 * AppConfig.AppStartupConfig. So the environment reader must be built after this object, because
 * it reads the published ApplicationId.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata
{
    using System;
    using System.Runtime.InteropServices;

    using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
    using QuadeTra.LiveStats.Core.Versioning;
    using QuadeTra.LiveStats.DataContracts;

    using Microsoft.Extensions.Configuration;

    public abstract class ApplicationMetadataBase
    {
        private static readonly Version DevelopmentVersion = new Version(999, 999, 999, 999);

        public string ApplicationId { get; }
        public string ApplicationDisplayName { get; }
        public Guid UpgradeCode { get; }
        public string ProductGroup => "eScoresheet";
        public VersionInformation VersionInfo { get; }
        public LanguageConfiguration[] SupportedLanguages { get; }
        public LanguageDto DefaultLanguage { get; }
        public bool IsDevelopment => DevelopmentVersion == VersionInfo.BuildVersion;
        /// <summary>
        /// The runtime description holds ".NET Framework" only on the classic framework; on .NET
        /// Core or .NET 5+ it is false, which selects the web startup values.
        /// </summary>
        public bool IsDesktopBuild => RuntimeInformation.FrameworkDescription.Contains(".NET Framework");
        /// <summary>
        /// Needs the exact, case-sensitive value "Docker", and a desktop build is never treated as
        /// Docker.
        /// </summary>
        public bool IsDockerEnvironment => !IsDesktopBuild &&
                                           Environment.GetEnvironmentVariable(
                                               "ASPNETCORE_ENVIRONMENT") == "Docker";

        protected ApplicationMetadataBase(VolleyballLeague league, VersionInformation versionInfo,
                                          LanguageConfiguration[] supportedLanguages, LanguageDto defaultLanguage)
        {
            // Must run before the following reads, which take their values from the static config
            // it stores.
            SetupStartupConfig(league);

            ApplicationId = AppConfig.AppStartupConfig.ApplicationId;
            ApplicationDisplayName = AppConfig.AppStartupConfig.ApplicationDisplayName;
            // A malformed or missing UpgradeCode string makes this Guid constructor throw and
            // aborts construction.
            UpgradeCode = new Guid(AppConfig.AppStartupConfig.UpgradeCode);

            VersionInfo = versionInfo;
            SupportedLanguages = supportedLanguages;
            DefaultLanguage = defaultLanguage;
        }

        private void SetupStartupConfig(VolleyballLeague league)
        {
            AppStartupConfig startupConfig;
            if (!IsDesktopBuild)
            {
                startupConfig = new AppStartupConfig {
                    ApplicationId = "eScoresheet.Volleyball.Web",
                    ApplicationDisplayName = "WEB eScoresheet for Volleyball",
                    UpgradeCode = Guid.Empty.ToString(),
                    AvailableCountries = new(),
                    SupportEmail = "web.support@support.example",
                    SupportUrl = "https://web.support.example"
                };
            }
            else
            {
                // For league International this loads
                // AppStartupConfig/InternationalAppStartupConfig.json from the current working
                // directory. Because the file is not optional, a missing file throws at Build, and
                // Get binds a single snapshot.
                startupConfig = new ConfigurationBuilder()
                                .SetBasePath(Environment.CurrentDirectory)
                                .AddJsonFile($"AppStartupConfig/{league}AppStartupConfig.json",
                                             false,
                                             true)
                                .Build()
                                .Get<AppStartupConfig>();
            }

            AppConfig.AppStartupConfig = startupConfig;
        }
    }
}
