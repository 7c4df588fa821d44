namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// Instrumentation is off and StatsD has no host by default.
/// </summary>
internal static class InstrumentationConfigurations
{
    public static Dictionary<string, object> Values
        => new()
        {
            { "IsInstrumentationLoggingEnabled", false },
            { "StatsDHostName", null },
            { "StatsDPort", 8125 },
        };
}
