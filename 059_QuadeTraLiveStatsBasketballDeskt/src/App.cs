/*
 * Configures the basketball desktop app for the league named by the loaded league config, which
 * must be Fiba or Altavan. The language map, the supported languages and the default language each
 * switch on Config<League>.LeagueConfig.League. The league config therefore has to be loaded
 * before any of them runs, which Program does before it constructs App. CreateBootstrapper gathers
 * the assembly list, a secrets provider, the league and the executing assembly into
 * BootstrapperSettings and hands them to Bootstrapper, which performs the module registration.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Configuration.Decryptors;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DesktopBase;

namespace QuadeTra.LiveStats.Basketball.DesktopApp
{
    public sealed class App : App<League>
    {
        /// <summary>
        /// Each entry is the assembly that contains the named type. The array is passed unchanged
        /// into BootstrapperSettings in CreateBootstrapper.
        /// </summary>
        private readonly Assembly[] _assembliesToRegister =
        {
            typeof(MatchHub).Assembly,                   // Basketball.Hubs
            typeof(Fixture).Assembly,                    // Basketball.Domain
            typeof(AltavelCommand).Assembly,                // Basketball.Domain.Commands
            typeof(Command).Assembly,                    // DataContracts
            typeof(ConnectionStateAggregator).Assembly,  // Basketball.Connection
            typeof(QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.RemoteDataStoreSendingService).Assembly // Basketball.DataTransfer
        };

        public App(CommandLineOptions commandLineOptions) : base(commandLineOptions)
        {
        }

        protected override VersionInformation GetVersionInformation()
        {
            // GetExecutingAssembly returns the assembly that holds App, so the reported version is
            // the desktop app's own and not that of a referenced library.
            var assembly = Assembly.GetExecutingAssembly();
            var versionInformationProvider = new VersionInformationProvider();
            var versionInformation = versionInformationProvider.GetAssemblyVersionInformation(assembly);
            return versionInformation;
        }

        protected override IReadOnlyDictionary<LanguageDto, string> GetLanguageMap()
        {
            // A new dictionary is built on every call. Any League value other than Fiba or Altavan
            // throws ArgumentOutOfRangeException instead of returning an empty map.
            switch (Config<League>.LeagueConfig.League)
            {
                // Fiba keeps both a neutral and a regional culture for Spanish and Portuguese,
                // so "es" and "es-MX" are separate choices.
                case League.Fiba:
                    return new Dictionary<LanguageDto, string>
                    {
                        {LanguageDto.English, "en"},
                        {LanguageDto.Spanish, "es"},
                        {LanguageDto.SpanishLatinAmerican, "es-MX"},
                        {LanguageDto.Portuguese, "pt"},
                        {LanguageDto.PortugueseBrazil, "pt-BR" },
                        {LanguageDto.French, "fr"},
                        {LanguageDto.Chinese, "zh"},
                        {LanguageDto.Italian, "it"},
                        {LanguageDto.German, "de"},
                        {LanguageDto.Polish, "pl"},
                        {LanguageDto.Lithuanian, "lt"},
                        {LanguageDto.Hungarian, "hu"},
                        {LanguageDto.Russian, "ru"},
                        {LanguageDto.Hebrew, "he"},
                        {LanguageDto.Ukraine, "uk" },
                        {LanguageDto.Japanese, "ja" },
                        {LanguageDto.ChineseTraditional, "zh-Hant" },
                        {LanguageDto.Thai, "th" }
                    };
                // Altavan's single entry matches GetDefaultLanguage, which returns EnglishAmerican
                // for this league.
                case League.Altavan:
                    return new Dictionary<LanguageDto, string>
                    {
                        {LanguageDto.EnglishAmerican, "en-US"}
                    };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override LanguageConfiguration[] GetSupportedLanguages()
        {
            // Fiba gets the same eighteen languages that GetLanguageMap maps to cultures, one
            // LanguageConfiguration each. Adding a language to one method and not the other leaves
            // the two out of step.
            var languages = new List<LanguageConfiguration>();
            switch (Config<League>.LeagueConfig.League)
            {
                case League.Fiba:
                    languages.Add(new LanguageConfiguration(LanguageDto.English, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Spanish, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.SpanishLatinAmerican, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Portuguese, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.PortugueseBrazil, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.French, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Chinese, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Italian, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.German, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Polish, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Lithuanian, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Russian, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Japanese, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.ChineseTraditional, true, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Thai, true, true));

                    // Hungarian, Hebrew and Ukraine are the three entries built with false as the
                    // first flag. The other fifteen Fiba entries pass true for both flags.
                    languages.Add(new LanguageConfiguration(LanguageDto.Hungarian, false, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Hebrew, false, true));
                    languages.Add(new LanguageConfiguration(LanguageDto.Ukraine, false, true));
                    break;
                case League.Altavan:
                    languages.Add(new LanguageConfiguration(LanguageDto.EnglishAmerican, true, true));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The list is local to this call, so every call returns a fresh array.
            return languages.ToArray();
        }

        protected override LanguageDto GetDefaultLanguage()
        {
            // Each default is also a key in GetLanguageMap's map for the same league: English for
            // Fiba and EnglishAmerican for Altavan. Unknown leagues throw here just as they do in
            // the other two methods.
            switch (Config<League>.LeagueConfig.League)
            {
                case League.Fiba:
                    return LanguageDto.English;
                case League.Altavan:
                    return LanguageDto.EnglishAmerican;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override BootstrapperBase<League> CreateBootstrapper(IApplicationMetadata applicationMetadata, CancellationTokenSource appCancellation, string profilePath, EnvironmentType? environmentType, int? webHostPort)
        {
            var league = Config<League>.LeagueConfig.League;
            // The lambda captures applicationMetadata and league, so decryption does not happen
            // here. It runs only when the provider invokes the AES callback with a requested type,
            // and that call passes the application type, the league and that type to
            // DecryptCipher.
            var secretsProvider = new SecretsProvider();
            secretsProvider.Add(CipherType.AesEncryption, type => DecryptCipher.Decrypt(CipherType.AesEncryption, applicationMetadata.ApplicationType, league, type));
            // The arguments follow the constructor's order: environment type, profile path,
            // assemblies to register, secrets, league, executing assembly, then the optional web
            // host port.
            var bootstrapperSettings = new BootstrapperSettings<League>(environmentType, profilePath, _assembliesToRegister, secretsProvider, league, Assembly.GetExecutingAssembly(), webHostPort);
            return new Bootstrapper(bootstrapperSettings, appCancellation, applicationMetadata);
        }
    }
}
