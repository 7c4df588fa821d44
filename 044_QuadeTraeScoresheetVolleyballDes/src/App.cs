/*
 * Sets up the volleyball desktop application on the shared LiveStats desktop base. It reports the
 * executing assembly's version, picks the interface and report languages from the league in
 * Config<League>.LeagueConfig, and builds the bootstrapper. Program loads that league
 * configuration before it creates App, and the language and bootstrapper overrides all read it.
 * CreateBootstrapper packs the league, the assemblies to register, a secrets provider and the
 * executing assembly into settings for Bootstrapper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Connection;
using Autofac;
using LanguageConfiguration = QuadeTra.LiveStats.Configuration.Application.LanguageConfiguration;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp;

public sealed class App : LiveStats.DesktopBase.App<League>
{
    /// <summary>
    /// These three assemblies, from the remote data store, the domain and the connection projects,
    /// go to BootstrapperSettings in CreateBootstrapper as the assemblies to register.
    /// </summary>
    private readonly Assembly[] _assembliesToRegister =
    [
        typeof(RemoteDataStoreSendingService).Assembly,
        typeof(VolleyballCommandHandler<>).Assembly,
        typeof(ConnectionStateAggregator).Assembly
    ];
    public App(CommandLineOptions commandLineOptions) : base(commandLineOptions)
    { }

    protected override VersionInformation GetVersionInformation()
    {
        return new VersionInformationProvider().GetAssemblyVersionInformation(Assembly.GetExecutingAssembly());
    }

    protected override LanguageConfiguration[] GetSupportedLanguages()
    {
        // International and Altavan (the leagues the configuration readers serve) are English, as
        // FiVB; any other league throws at startup, so a new league needs an entry here and in
        // GetDefaultLanguage.
        return Config<League>.LeagueConfig.League switch
        {
            League.FiVB or League.International or League.Altavan => new[]
            {
                new LanguageConfiguration(LanguageDto.English, isSupportedInUserInterface: true, isSupportedInReporting: true)
            },
            League.NORCECA => new[]
            {
                new LanguageConfiguration(LanguageDto.Spanish, isSupportedInUserInterface: true, isSupportedInReporting: true)
            },
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    /// <summary>
    /// Builds a new dictionary on each call, with one entry for each of the two LanguageDto values
    /// that GetSupportedLanguages can return.
    /// </summary>
    protected override IReadOnlyDictionary<LanguageDto, string> GetLanguageMap()
    {
        return new Dictionary<LanguageDto, string>
        {
            { LanguageDto.English, "en" },
            { LanguageDto.Spanish, "en" }
        };
    }

    /// <summary>
    /// Matches GetSupportedLanguages arm for arm, so the default is always the one language that
    /// the league supports: English for FiVB, International and Altavan, and Spanish for NORCECA.
    /// </summary>
    protected override LanguageDto GetDefaultLanguage()
    {
        return Config<League>.LeagueConfig.League switch
        {
            League.FiVB or League.International or League.Altavan => LanguageDto.English,
            League.NORCECA => LanguageDto.Spanish,
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    protected override BootstrapperBase<League> CreateBootstrapper(IApplicationMetadata applicationMetadata, CancellationTokenSource appCancellation, string? profilePath, EnvironmentType? environmentType, int? webHostPort)
    {
        // Reads the league once, so the settings carry the same league that the language overrides
        // used.
        var league = Config<League>.LeagueConfig.League;

        var secretsProvider = new SecretsProvider();
        // Secret id 5 is resolved lazily: the web API key is decrypted only when that secret is
        // requested, with the requested type passed through.
        secretsProvider.Add(5, type => ByteDecrypter.Decrypt(Key.Webapi, type));

        // environmentType, profilePath and webHostPort are passed through unchanged, nulls
        // included.
        var bootstrapperSettings = new BootstrapperSettings<League>(environmentType, profilePath, _assembliesToRegister, secretsProvider, league, Assembly.GetExecutingAssembly(), webHostPort);
        return new Bootstrapper(bootstrapperSettings, appCancellation, applicationMetadata);
    }
}
