/*
 * Starts a test environment for the FIBA league in a fresh temporary folder, calls Use(), and
 * checks the resulting configuration. The checks cover the web host port, the web API address, a
 * local database path under the folder, and that a config file was written to disk.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using EnvironmentConfiguration = QuadeTra.LiveStats.Configuration.Environments.EnvironmentConfiguration;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using Xunit;

namespace Basketball.Services.Tests;

public class ConfigurationTests
{
    [Fact]
    public void TheBasketballConfigurationIsLoadedFromTheLeagueDefaultsAndWrittenOut()
    {
        var folder = Directory.CreateTempSubdirectory("basketball-config-").FullName;
        try
        {
            var metadata = new ApplicationMetadata("basketball", "LiveStats", ApplicationType.LiveStats,
                new VersionInformation("1.0.0", "1.0.0.0", new Version(1, 0, 0, 0), null, "test"), Guid.NewGuid().ToString(),
                LanguageDto.English, [], new Dictionary<LanguageDto, string>(), false, false, "test", "product");
            // The temporary folder is given to the environment as its base folder, which is why
            // the database path in the assert sits under it.
            var environment = new LiveStatsEnvironment<League>([new EnvironmentConfigurationReaderFactory()], new EnvironmentConfiguration(),
                new EnvironmentDetails(EnvironmentType.Test, DateTime.UtcNow), folder, metadata, League.Fiba);

            environment.Use();

            var configuration = environment.Configuration;
            Assert.Equal(8084, configuration.WebHostPortNumber);
            Assert.Equal("https://ci.collection.playbyplay.api.statsfeed.example/", configuration.WebapiUrl);
            Assert.Equal(Path.Combine(folder, "storage", "LocalData.sqlite"), configuration.LocalDataDatabaseName);
            Assert.True(File.Exists(environment.ConfigFilePath));
        }
        finally
        {
            // The recursive delete removes everything the environment wrote, even when an assert
            // failed.
            Directory.Delete(folder, true);
        }
    }
}
