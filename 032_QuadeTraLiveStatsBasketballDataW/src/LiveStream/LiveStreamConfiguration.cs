/*
 * Holds a process-wide flag that ActionMessage.ActionNumber reads. Load copies it from a feature
 * configuration, and until then it is false.
 */
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;

public static class LiveStreamConfiguration
{
    public static bool UseOrderNumberAsActionNumberForStatsEngine { get; set; }

    public static void Load(FeatureConfiguration configuration)
    {
        UseOrderNumberAsActionNumberForStatsEngine = configuration.UseOrderNumberAsActionNumberForStatsEngine;
    }
}
