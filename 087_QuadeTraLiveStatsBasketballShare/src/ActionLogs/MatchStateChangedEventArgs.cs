/*
 * Event data carrying a fixture's match state alongside the fixture and correlation ids.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public sealed class MatchStateChangedEventArgs : FixtureEventArgsBase
{
    public required MatchStateDto MatchState { get; init; }
}
