/*
 * Raises match state changes and returns a fixture's aggregated game value, which may be null.
 */
using System;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators;

public interface IGameAggregator
{
    event EventHandler<MatchStateChangedEventArgs> OnMatchStateChanged;

    GameValue? GetAggregatedValue(string fixtureId);
}
