/*
 * Supplies default prematch API settings, with prematch refresh turned off.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;
internal static class PrematchApiConfigurations
{
    /// <summary>
    /// Each call builds a new dictionary, so changes never carry over.
    /// </summary>
    public static Dictionary<string, object> Values() {
        return new Dictionary<string, object>() {
            { "IsPrematchRefreshEnabled", false}
        };
    }
}
