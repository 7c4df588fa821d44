/*
 * Tests configuration loading. The static Config<League> reads leagueConfig.json and then the
 * league's app config from the test's output folder, or from an application-type subfolder when a
 * type is given. Reading AppConfig before any league config is loaded throws. Environments from
 * LiveStatsEnvironmentFactory merge a reader of fixed defaults with a masked remote file, and a
 * stored config file overrides the defaults when the existing environment is found again.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using QuadeTra.LiveStats.Configuration.Remote.Environments;

namespace Storage.Tests;

/// <summary>
/// The JSON "League" value "Meltania" maps to this enum, and its app config is read from
/// meltania.json.
/// </summary>
public enum League { Fiba, Meltania }

public class ConfigurationTests
{
    [Fact]
    public void LeagueAndAppConfigAreLoadedFromJsonFilesNextToTheAssembly()
    {
        var baseDirectory = AppContext.BaseDirectory;
        // The files are written into AppContext.BaseDirectory, where the loaders look for them.
        Directory.CreateDirectory(Path.Combine(baseDirectory, "AppConfig", "LiveStats"));
        File.WriteAllText(Path.Combine(baseDirectory, "leagueConfig.json"), "{ \"League\": \"Meltania\" }");
        File.WriteAllText(Path.Combine(baseDirectory, "AppConfig", "meltania.json"),
            "{ \"ApplicationId\": \"app-1\", \"ApplicationType\": \"LiveStats\", \"ProfileFolder\": \"Meltania\" }");
        File.WriteAllText(Path.Combine(baseDirectory, "AppConfig", "LiveStats", "meltania.json"),
            "{ \"ApplicationId\": \"app-2\" }");

        // The league config is loaded first because the app config file name follows from the
        // league.
        Config<League>.LoadLeagueConfig();
        Config<League>.LoadAppConfig();

        Assert.Equal(League.Meltania, Config<League>.LeagueConfig.League);
        Assert.Equal("app-1", Config<League>.AppConfig.ApplicationId);
        Assert.Equal(ApplicationType.LiveStats, Config<League>.AppConfig.ApplicationType);
        Assert.Equal("Meltania", Config<League>.AppConfig.ProfileFolder);

        // With an application type the loader reads the file in that type's subfolder, so
        // ApplicationId becomes "app-2".
        Config<League>.LoadAppConfig(ApplicationType.LiveStats);
        Assert.Equal("app-2", Config<League>.AppConfig.ApplicationId);
    }

    [Fact]
    public void AppConfigBeforeLeagueConfigThrows()
    {
        // Config<int> is a separate closed generic type with its own statics, none of them loaded,
        // so reading AppConfig hits null.
        Assert.Throws<NullReferenceException>(() => Config<int>.AppConfig);
    }

    private sealed class DefaultsFactory : IEnvironmentConfigurationReaderFactory<League>
    {
        /// <summary>
        /// Every league, environment and metadata gets the same two defaults.
        /// </summary>
        public IConfigurationReader Create(League league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata) =>
            JsonConfigurationReader.FromJson("{ \"webHostPortNumber\": 8000, \"localDataDatabaseName\": \"local.db\" }");
    }

    [Fact]
    public void RemoteConfigurationIsMergedOverTheDefaults()
    {
        using var folder = new TempFolder();
        // Readers are given in order: defaults, then remote. The league is Fiba.
        var factory = new LiveStatsEnvironmentFactory<League>(
            [new DefaultsFactory(), new RemoteConfigurationReaderFactory<League>()], null, League.Fiba);
        var environment = factory.CreateLiveStatsEnvironment(EnvironmentType.Uat, folder.Path);
        Directory.CreateDirectory(Path.Combine(environment.ConfigDirectoryPath));
        // The remote file is stored XOR-masked with 42 (the file format DataFuscator reads).
        var remote = new string("{ \"webHostPortNumber\": 9000 }".Select(c => (char)(c ^ 42)).ToArray());
        // The masked text goes into a file named remoteConfig in the environment's config
        // directory.
        File.WriteAllText(Path.Combine(environment.ConfigDirectoryPath, "remoteConfig"), remote);

        environment.Use();

        // The remote 9000 overrides the default 8000, while "local.db" is kept from the defaults.
        Assert.Equal(9000, environment.Configuration.WebHostPortNumber);
        Assert.Equal("local.db", environment.Configuration.LocalDataDatabaseName);
        // The environment folder is named "UAT" under the folder that was passed in, and its short
        // code is "uat".
        Assert.Equal(Path.Combine(folder.Path, "UAT"), environment.DirectoryPath);
        Assert.Equal("uat", environment.Details.ShortCode);
        Assert.True(File.Exists(environment.ConfigFilePath));
    }

    [Fact]
    public void StoredConfigFileOverridesTheDefaultsOnTheNextUse()
    {
        using var folder = new TempFolder();
        var factory = new LiveStatsEnvironmentFactory<League>([new DefaultsFactory()], null, League.Fiba);
        var environment = factory.CreateLiveStatsEnvironment(EnvironmentType.Test, folder.Path);
        environment.Use();
        // Sets the port explicitly; the stored file is then overwritten with only the database
        // name.
        environment.Configuration.UseWebHostPortNumber(8000);
        File.WriteAllText(environment.ConfigFilePath, "{ \"localDataDatabaseName\": \"mine.db\" }");

        // Finds the environment again from the folder on disk; Single also checks that exactly one
        // was found.
        var reloaded = factory.GetExistingEnvironments(folder.Path).Single();
        reloaded.Use();

        Assert.Equal("mine.db", reloaded.Configuration.LocalDataDatabaseName);
        // 8000 comes from the defaults because the stored file has no port.
        Assert.Equal(8000, reloaded.Configuration.WebHostPortNumber);
        Assert.Equal(EnvironmentType.Test, reloaded.Details.Type);
    }
}
