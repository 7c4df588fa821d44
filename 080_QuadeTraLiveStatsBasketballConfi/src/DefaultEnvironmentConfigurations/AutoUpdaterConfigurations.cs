/*
 * Builds the auto-updater keys for one stage. Updating is switched on, the service URL is passed
 * through unchanged, and the runner URL is a fixed host followed by the stage name.
 */
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// The application feed comes from the league's reader; the runner feed varies only by stage.
/// </summary>
internal static class AutoUpdaterConfigurations
{
    public static Dictionary<string, object> Values(EnvironmentType envType, string autoUpdaterBaseUri)
        => new()
        {
            { "IsAutoUpdaterEnabled", true },
            { "AutoUpdaterServiceBaseUrl", autoUpdaterBaseUri },
            { "AutoUpdaterBootstrapperUrl", GetBootstrapperUrl(envType) },
        };

    private static string GetBootstrapperUrl(EnvironmentType envType)
    {
        // Any type other than Production, Uat or Test throws NotSupportedException, so Values
        // fails for it as well.
        var env = envType switch
        {
            EnvironmentType.Production => "prod",
            EnvironmentType.Uat => "uat",
            EnvironmentType.Test => "test",
            _ => throw new NotSupportedException($"Environment '{envType}' is not supported.")
        };

        return $"http://download.vendorhost.example/MultiSportLiveStats/LiveStats.AutoUpdater.Windows.Runner/{env}.release.json";
    }
}
