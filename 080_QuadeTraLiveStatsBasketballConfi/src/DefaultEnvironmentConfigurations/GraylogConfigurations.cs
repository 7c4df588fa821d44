using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// Production and acceptance send logs to the same Graylog server; test has none, so its keys are
/// left out rather than set to null.
/// </summary>
internal static class GraylogConfigurations
{
    public static void Add(EnvironmentType envType, Dictionary<string, object> configStorage)
    {
        switch (envType)
        {
            case EnvironmentType.Production:
            case EnvironmentType.Uat:
                configStorage["GraylogHostName"] = "https://graylog.prod.vendorhost.example";
                configStorage["GraylogPort"] = 12202;
                configStorage["GraylogUserName"] = "admin";
                configStorage["GraylogPassword"] = "<GRAYLOG_PASSWORD>";
                break;

            case EnvironmentType.Test:
                break;

            default:
                throw new NotSupportedException($"Environment '{envType}' is not supported.");
        }
    }
}
