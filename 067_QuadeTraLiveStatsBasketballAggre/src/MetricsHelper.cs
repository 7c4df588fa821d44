/*
 * Builds a metric context whose only entry is the fixture id, stored under the key "FixtureId".
 */
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public static class MetricsHelper
{
    public static MetricContext CreateContextWithFixtureId(string fixtureId)
    {
        return MetricContextBuilder.New()
            .Add("FixtureId", fixtureId)
            .Build();
    }
}
