/*
 * Starts the football desktop application. Main parses the command line and loads the league
 * configuration, using the command-line league when one is given and otherwise the parameterless
 * loader. It then loads the app configuration and runs App until it ends. App answers the shared
 * App<League> base for the loaded league: version, languages, culture map, default language and
 * the bootstrapper. The bootstrapper receives the assemblies to register, a numbered secrets
 * provider and the league, and adds this app's Autofac modules and its Startup. Each language
 * method and CreateBootstrapper reads Config<League>.LeagueConfig, so Main loads it before
 * constructing App.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Football.Configuration;
using QuadeTra.LiveStats.Football.DesktopApp.Extensions;
using QuadeTra.LiveStats.Football.DesktopApp.Modules;

namespace QuadeTra.LiveStats.Football.DesktopApp
{
    /// <summary>
    /// Football-specific application; every league-dependent override switches on the same
    /// Config&lt;League&gt;.LeagueConfig.League value.
    /// </summary>
    public sealed class App : App<League>
    {
        /// <summary>
        /// Each entry names a type only to reach the assembly that contains it, so moving one of
        /// these types to another assembly changes what is passed on; two entries may resolve to
        /// the same assembly.
        /// </summary>
        private readonly Assembly[] _assembliesToRegister =
        {
            typeof (Hubs.Games.GameHub).Assembly,
            typeof (Domain.Fixture).Assembly,
            typeof (Domain.CommandHandlers.FootballCommandHandlerBase<>).Assembly,
            typeof (Domain.Commands.FootballCommandBase).Assembly,
            typeof (Publisher.PublishStatusAggregator).Assembly,
            typeof (RemoteStorage.Services.RemoteDataStoreFixtureService).Assembly
        };

        public App(CommandLineOptions commandLineOptions) : base(commandLineOptions)
        {
        }

        /// <summary>
        /// Version information is taken from the executing assembly, the desktop app's own, rather
        /// than from the shared base library that declares App&lt;League&gt;.
        /// </summary>
        protected override VersionInformation GetVersionInformation()
        {
            var versionInformationProvider = new VersionInformationProvider();
            return versionInformationProvider.GetAssemblyVersionInformation(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Languages offered for the league loaded at startup. Intl offers English and Welsh, Altavan
        /// only its own English variant; any other league value throws, so a new league must be
        /// added here, in GetLanguageMap and in GetDefaultLanguage together.
        /// </summary>
        protected override LanguageConfiguration[] GetSupportedLanguages()
        {
            var league = Config<League>.LeagueConfig.League;
            var languageConfigurations = new List<LanguageConfiguration>();

            // The first boolean is true for both Intl languages, while the second is true only for
            // English, which is also the language GetDefaultLanguage returns for Intl.
            switch (league)
            {
                case League.Intl:
                    languageConfigurations.Add(new LanguageConfiguration(LanguageDto.English, true, true));
                    languageConfigurations.Add(new LanguageConfiguration(LanguageDto.Welsh, true, false));
                    break;

                case League.Altavan:
                    languageConfigurations.Add(new LanguageConfiguration(LanguageDto.EnglishAfl, true, true));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return languageConfigurations.ToArray();
        }

        /// <summary>
        /// The culture of each language GetSupportedLanguages lists for the same league.
        /// </summary>
        protected override IReadOnlyDictionary<LanguageDto, string> GetLanguageMap()
        {
            switch (Config<League>.LeagueConfig.League)
            {
                case League.Intl:
                    return new Dictionary<LanguageDto, string>
                    {
                        { LanguageDto.English, "en" },
                        { LanguageDto.Welsh, "cy-GB" }
                    };

                case League.Altavan:
                    return new Dictionary<LanguageDto, string>
                    {
                        { LanguageDto.EnglishAfl, "en-AU" }
                    };

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Must return one of the languages GetSupportedLanguages lists for the same league:
        /// English for Intl and EnglishAfl for Altavan; any other league throws here too.
        /// </summary>
        protected override LanguageDto GetDefaultLanguage()
        {
            var league = Config<League>.LeagueConfig.League;

            switch (league)
            {
                case League.Intl:
                    return LanguageDto.English;

                case League.Altavan:
                    return LanguageDto.EnglishAfl;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds the settings the base bootstrapper needs from the startup arguments plus the
        /// loaded league; environmentType and webHostPort are nullable and are passed through
        /// unchanged.
        /// </summary>
        protected override BootstrapperBase<League> CreateBootstrapper(IApplicationMetadata applicationMetadata, CancellationTokenSource appCancellation, string profilePath, EnvironmentType? environmentType, int? webHostPort)
        {
            var league = Config<League>.LeagueConfig.League;

            // Each secret is registered as a numbered delegate rather than a value, and every
            // delegate ignores its argument.
            var secretsProvider = new SecretsProvider();

            // Entries 1, 2 and 4 choose a different stored index when the league is Afl; entry 3
            // uses the same index for every league.
            secretsProvider.Add(1, _ => league == League.Afl ? ByteDecrypter.Decrypt(16) : ByteDecrypter.Decrypt(14));
            secretsProvider.Add(2, _ => league == League.Afl ? ByteDecrypter.Decrypt(17) : ByteDecrypter.Decrypt(15));
            secretsProvider.Add(3, _ => (ByteDecrypter.Decrypt(6)));
            secretsProvider.Add(4, _ => league == League.Afl ? ByteDecrypter.Decrypt(19) : ByteDecrypter.Decrypt(18));

            // The executing assembly is passed alongside the registration list, and Bootstrapper
            // later reads it back as BootstrapperSettings.ExecutingAssembly for the reporting
            // module.
            var bootstrapperSettings = new BootstrapperSettings<League>(environmentType, profilePath, _assembliesToRegister, secretsProvider, league, Assembly.GetExecutingAssembly(), webHostPort);
            return new Bootstrapper(bootstrapperSettings, appCancellation, applicationMetadata);
        }
    }

    /// <summary>
    /// Supplies the football registrations to BootstrapperBase&lt;League&gt;, which calls these
    /// overrides; each method only registers modules or creates objects and does no other work.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class Bootstrapper : BootstrapperBase<League>
    {
        public Bootstrapper(BootstrapperSettings<League> bootstrapperSettings, CancellationTokenSource appCancellation, IApplicationMetadata applicationMetadata) :
            base(bootstrapperSettings, appCancellation, applicationMetadata)
        {
        }

        /// <summary>
        /// One Autofac module per feature area. Most need only the environment configuration,
        /// ReportingService also needs the executing assembly and league, and the two DesktopBase
        /// modules take the whole environment plus, for publishing, the assembly list from the
        /// settings.
        /// </summary>
        protected override void ConfigureServices()
        {
            RegisterModule(new AppRegistrationModule(Environment.Configuration, Environment.League));
            RegisterModule(new DataWarehouseRegistrationModule(Environment.Configuration));
            RegisterModule(new InVenueFeedRegistrationModule(Environment.Configuration));
            RegisterModule(new DesktopBase.Modules.PostGameEditRegistrationModule(Environment));
            RegisterModule(new GameLifecycleModule(Environment));
            RegisterModule(new ReleaseNotesRegistrationModule(Environment.Configuration));
            RegisterModule(new ReportingServiceRegistrationModule(BootstrapperSettings.ExecutingAssembly, Environment.League));
            RegisterModule(new StatisticianNetworkRegistrationModule(Environment.Configuration));
            RegisterModule(new DesktopBase.Modules.PublishRegistrationModule(Environment, BootstrapperSettings.LiveStatsAssemblies));
        }

        protected override void ConfigureSignalR()
        {
            RegisterModule(new SignalRHubsRegistrationModule(Environment.Configuration));
        }

        /// <summary>
        /// The profile folder path here is the profilePath that App.CreateBootstrapper placed in
        /// the settings.
        /// </summary>
        protected override void ConfigureGlobalConfigurationManager()
        {
            RegisterModule(new GlobalConfigurationRegistrationModule(Environment.Configuration, BootstrapperSettings.ProfileFolderPath, Environment.ApplicationMetadata));
        }

        /// <summary>
        /// Startup receives the same ContainerBuilder the Configure methods registered into,
        /// together with the environment and its application metadata.
        /// </summary>
        protected override StartupBase CreateStartup()
        {
            return new Startup(ContainerBuilder, Environment, Environment.ApplicationMetadata);
        }

        protected override IEnvironmentConfigurationReaderFactory<League> CreateDefaultEnvironmentConfigurationReader()
        {
            return new EnvironmentConfigurationReaderFactory();
        }
    }

    public static class Program
    {
        /// <summary>
        /// Returns the ExitCode from Run as an int. An ApplicationRunningException raised anywhere
        /// in the try maps to ApplicationAlreadyRunning, while any other exception leaves Main
        /// unhandled.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            try
            {
                var commandLineOptions = CommandLineOptions.Parse(args);

                var leagueOption = commandLineOptions.GetLeague();

                // A null league means none was given on the command line, so the parameterless
                // overload picks the league; otherwise the given value is loaded.
                if (leagueOption == null)
                {
                    Config<League>.LoadLeagueConfig();
                }
                else
                {
                    Config<League>.LoadLeagueConfig(leagueOption.Value);
                }

                // Both configs are loaded before App is constructed, because App's overrides read
                // Config<League>.LeagueConfig.
                Config<League>.LoadAppConfig();

                var application = new App(commandLineOptions);
                var exitCode = await application.Run();
                // Dispose is reached only when Run completes; an exception from Run skips it.
                application.Dispose();
                return (int)exitCode;
            }
            catch (DesktopBase.Exceptions.ApplicationRunningException)
            {
                return (int)ExitCode.ApplicationAlreadyRunning;
            }
        }
    }
}
