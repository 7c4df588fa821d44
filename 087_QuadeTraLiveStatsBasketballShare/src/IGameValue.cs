/*
 * Exposes the latest game time known for a game value.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators;

public interface IGameValue
{
    PeriodTime GetLatestKnownGameTime();
}
