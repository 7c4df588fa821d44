using System.IO;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Football.Configuration.ConfigurationReader;

/// <summary>
/// The football defaults of an environment, used where the stored configuration has no value: the
/// shared LiveStats defaults, with the environment's database files and the league's service
/// addresses on top. Games are authenticated by their stream key; the data-warehouse live stream,
/// the remote data store, the heartbeat and the scoreboard interface start switched off, the
/// in-venue feed on. The local storage password and the remote data store key are not held here:
/// they come from the stored configuration.
/// </summary>
public abstract class DefaultEnvironmentConfigurationReaderBase : LiveStats.Configuration.Persistence.DefaultEnvironmentConfigurationReaderBase
{
    /// <param name="environment">The environment whose storage directory and type the values use.</param>
    /// <param name="leaguePath">The league's segment in the installer and EULA addresses.</param>
    protected DefaultEnvironmentConfigurationReaderBase(LiveStatsEnvironmentBase environment, string leaguePath)
        : base(environment)
    {
        var envType = environment.Details.Type;
        var accountHost = $"https://{envType.GetHostnameInfixForFootballAccount()}api.collection.example/";
        var eulaUrl = $"{accountHost}api/v1/applications/livestats/sports/football/leagues/{leaguePath}/eula";
        var installerUrl = $"https://installers.example/football/{leaguePath}/{envType.GetShortName()}.release.json";

        DefaultValues["EventStoreDatabaseName"] = Path.Combine(environment.StorageDirectoryPath, "EventStore.sqlite");
        DefaultValues["LocalDataDatabaseName"] = Path.Combine(environment.StorageDirectoryPath, "LocalData.sqlite");
        DefaultValues["DataWareHouseRestServiceHost"] = $"https://stats.{envType.GetHostNameInfix()}football.example/stream/prematch/";
        DefaultValues["DataWareHouseLiveStreamServiceHost"] = $"stream.{envType.GetHostNameInfix()}football.example";
        DefaultValues["DataWareHousePreMatchServiceHost"] = $"https://prematch.{envType.GetHostNameInfix()}football.example/";
        DefaultValues["AutoUpdaterBootstrapperUrl"] = $"https://installers.example/auto-updater-runner/{envType.GetShortName()}.release.json";
        DefaultValues["AutoUpdaterServiceBaseUrl"] = installerUrl;
        DefaultValues["AutoUpdaterInternalServiceBaseUrl"] = installerUrl;
        DefaultValues["WebapiUrl"] = accountHost;
        DefaultValues["EulaContentUrl"] = eulaUrl;
        DefaultValues["EulaHashUrl"] = eulaUrl + "/hash";
    }

    protected override bool IsStreamKeyAuthenticationEnabled() => true;

    protected override bool IsUserAuthenticationEnabled() => false;

    protected override string UserAuthenticationClientId(EnvironmentType envType) => string.Empty;

    protected override string UserAuthenticationOrganization(EnvironmentType envType) => string.Empty;

    protected override bool IsDataWareHouseLiveStreamEnabled() => false;

    protected override int SportId() => global::QuadeTra.Constants.Sports.Football;

    protected override bool IsHeartbeatEnabled() => false;

    /// <summary>
    /// No fixed port: the host takes the one given at start, or a free one.
    /// </summary>
    protected override int WebHostPortNumber() => 0;

    protected override bool IsInVenueFeedEnabled() => true;

    protected override string? LocalStoragePassword() => null;

    protected override bool IsRemoteDataStoreEnabled(EnvironmentType envType) => false;

    protected override string ApplicationKey(EnvironmentType envType) => string.Empty;

    protected override bool IsScoreboardInterfaceEnabled() => false;
}
