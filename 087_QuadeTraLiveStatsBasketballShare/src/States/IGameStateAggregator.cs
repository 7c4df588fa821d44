/*
 * Contract exposing aggregated game state per fixture and an event raised on match-state changes.
 */
using System;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States;

public interface IGameStateAggregator
{
    event EventHandler<MatchStateChangedEventArgs> OnMatchStateChanged;

    GameStateValue GetAggregatedValue(string fixtureId);
}
