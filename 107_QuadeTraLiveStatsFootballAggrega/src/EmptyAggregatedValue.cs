/*
 * An aggregated value that adds no state beyond its AggregatedValueBase base.
 */
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Football.Aggregators
{
    public sealed class EmptyAggregatedValue : AggregatedValueBase
    {
    }
}
