namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// Web host and power supply defaults, as the earlier DefaultEnvironmentConfigurationReader set them.
/// </summary>
internal static class InfrastructureConfigurations
{
    public static Dictionary<string, object> Values
        => new()
        {
            { "WebHostPortNumber", 8084 },
            // Remote debugging is not available by default.
            { "CefRemoteDebuggingPortNumber", null },
            { "IsBindingOnAnyNetworkInterfaceEnabled", false },
            // In seconds.
            { "PowerSupplyStatusQueryInterval", 10 },
            // The origin of the web front end that calls the hubs.
            { "Cors", new[] { "http://localhost:8089" } },
        };
}
