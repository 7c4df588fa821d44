/*
 * Sealed event data carrying the fixture's GameState from the shared game models, with correlation
 * and fixture ids.
 */
using System;
using QuadeTra.LiveStats.Hubs.Game.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public sealed class MatchStateChangedEventArgs : MatchChangedEventArgs
{
    public GameState State { get; }

    public MatchStateChangedEventArgs(Guid correlationId, string fixtureId, GameState state)
        : base(correlationId, fixtureId)
    {
        State = state;
    }
}
