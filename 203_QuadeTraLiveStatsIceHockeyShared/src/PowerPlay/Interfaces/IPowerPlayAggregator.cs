/*
 * Marker interface for an aggregator whose value is PowerPlayValue; it adds no members.
 */
using QuadeTra.LiveStats.Aggregation.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Interfaces
{
    public interface IPowerPlayAggregator : IAggregator<PowerPlayValue>
    {
    }
}
