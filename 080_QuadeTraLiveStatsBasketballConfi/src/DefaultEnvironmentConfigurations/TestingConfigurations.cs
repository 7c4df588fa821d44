/*
 * Exposes testing defaults through a property that builds a new dictionary on each read: the UI is
 * not exposed and the free-port fallback is on.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class TestingConfigurations
{
    public static Dictionary<string, object> Values
        => new()
        {
            { "ExposeUi", false },
            { "FallbackUiToFreePort", true },
        };
}
