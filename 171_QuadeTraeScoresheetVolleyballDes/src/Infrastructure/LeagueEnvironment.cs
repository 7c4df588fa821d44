using System;
using System.IO;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using ApplicationMetadata = QuadeTra.LiveStats.Configuration.Application.ApplicationMetadata;
using LanguageConfiguration = QuadeTra.LiveStats.Configuration.Application.LanguageConfiguration;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure
{
    /// <summary>
    /// The league environment of the newer volleyball program, which its hubs and services take. It is made
    /// beside the shell's environment, in a folder of its own named after the league, so its configuration and
    /// local stores are its own files. The program's identity and licensing come from its AppConfig file for the
    /// league, the version and languages from the shell's metadata.
    /// </summary>
    public static class LeagueEnvironment
    {
        public static LiveStatsEnvironment<League> Create(Configuration.LiveStatsEnvironment shell, params IEnvironmentConfigurationReaderFactory<League>[] readerFactories)
        {
            var league = Enum.Parse<League>(shell.GetLeague(), true);
            Config<League>.LoadLeagueConfig(league);
            Config<League>.LoadAppConfig();
            var app = Config<League>.AppConfig;
            var shellMetadata = shell.ApplicationMetadata;
            var metadata = new ApplicationMetadata(app.ApplicationId, app.ApplicationDisplayName, app.ApplicationType,
                shellMetadata.VersionInfo, app.BundleUpgradeCode, shellMetadata.DefaultLanguage,
                shellMetadata.SupportedLanguages.Select(l => new LanguageConfiguration(l.LanguageId, l.IsSupportedInUserInterface, l.IsSupportedInReporting)).ToArray(),
                shellMetadata.SupportedLanguages.ToDictionary(l => l.LanguageId, l => l.LanguageId.ToDotNetCultureName()),
                false, false, app.LicenseSource, app.LicensingProductId);

            var environment = new LiveStatsEnvironmentFactory<League>(readerFactories, metadata, league)
                .CreateLiveStatsEnvironment(shell.Details, Path.Combine(shell.DirectoryPath, league.ToString()));
            environment.Use();
            return environment;
        }
    }
}
