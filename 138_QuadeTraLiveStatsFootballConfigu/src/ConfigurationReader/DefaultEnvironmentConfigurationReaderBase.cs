using System.Collections.Generic;
using System.IO;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Football.Configuration.ConfigurationReader;

/// <summary>
/// The football defaults of an environment, used where the stored configuration has no value: the
/// environment's database files and the league's service addresses. Keys it does not hold fall
/// back to the configuration's own defaults.
/// </summary>
public abstract class DefaultEnvironmentConfigurationReaderBase : IConfigurationReader
{
    private readonly Dictionary<string, object?> _defaultValues;

    /// <param name="environment">The environment whose storage directory and type the values use.</param>
    /// <param name="leaguePath">The league's segment in the installer and EULA addresses.</param>
    protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironmentBase environment, string leaguePath)
    {
        var envType = environment.Details.Type;
        var accountHost = $"https://{envType.GetHostnameInfixForFootballAccount()}api.collection.example/";
        var eulaUrl = $"{accountHost}api/v1/applications/livestats/sports/football/leagues/{leaguePath}/eula";
        var installerUrl = $"https://installers.example/football/{leaguePath}/{envType.GetShortName()}.release.json";

        _defaultValues = new Dictionary<string, object?>
        {
            ["EventStoreDatabaseName"] = Path.Combine(environment.StorageDirectoryPath, "EventStore.sqlite"),
            ["LocalDataDatabaseName"] = Path.Combine(environment.StorageDirectoryPath, "LocalData.sqlite"),
            ["DataWareHouseRestServiceHost"] = $"https://stats.{envType.GetHostNameInfix()}football.example/stream/prematch/",
            ["DataWareHouseLiveStreamServiceHost"] = $"stream.{envType.GetHostNameInfix()}football.example",
            ["DataWareHousePreMatchServiceHost"] = $"https://prematch.{envType.GetHostNameInfix()}football.example/",
            ["AutoUpdaterBootstrapperUrl"] = $"https://installers.example/auto-updater-runner/{envType.GetShortName()}.release.json",
            ["AutoUpdaterServiceBaseUrl"] = installerUrl,
            ["AutoUpdaterInternalServiceBaseUrl"] = installerUrl,
            ["WebapiUrl"] = accountHost,
            ["EulaContentUrl"] = eulaUrl,
            ["EulaHashUrl"] = eulaUrl + "/hash",
        };
    }

    public bool TryGetValue<T>(string key, out T? value)
    {
        if (_defaultValues.TryGetValue(key, out var stored))
        {
            value = (T?)stored;
            return true;
        }

        value = default;
        return false;
    }

    public T GetValueOrDefault<T>(string key, T defaultValue) =>
        TryGetValue<T>(key, out var value) ? value! : defaultValue;

    public bool TryGetValue<T>(string section, string key, out T? value) => TryGetValue(key, out value);

    public T GetValueOrDefault<T>(string section, string key, T defaultValue) => GetValueOrDefault(key, defaultValue);
}
