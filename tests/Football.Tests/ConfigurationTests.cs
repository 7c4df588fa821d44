using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Football.Configuration;
using Xunit;

namespace Football.Tests;

/// <summary>
/// The league and environment configuration (138): the environment reads its football defaults
/// through the reader factory the desktop app hands it.
/// </summary>
public class ConfigurationTests
{
    [Fact]
    public void An_environment_reads_the_league_defaults_for_its_type()
    {
        var directory = Directory.CreateTempSubdirectory("football-env").FullName;
        try
        {
            var environment = new LiveStatsEnvironment<League>(new[] { new EnvironmentConfigurationReaderFactory() },
                new EnvironmentConfiguration(), new EnvironmentDetails(EnvironmentType.Uat, DateTime.UtcNow), directory, null!, League.Altavan);

            environment.Use();

            var configuration = environment.Configuration;
            Assert.Equal(Path.Combine(environment.StorageDirectoryPath, "EventStore.sqlite"), configuration.EventStoreDatabaseName);
            Assert.Equal("https://stats.uat.football.example/stream/prematch/", configuration.DataWareHouseRestServiceHost);
            Assert.Contains("/leagues/altavan/eula", configuration.EulaContentUrl);
            Assert.True(File.Exists(environment.ConfigFilePath));
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    [Fact]
    public void A_league_without_a_reader_is_refused()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => new EnvironmentConfigurationReaderFactory().Create(League.Nrl, null!, null!));
    }
}
