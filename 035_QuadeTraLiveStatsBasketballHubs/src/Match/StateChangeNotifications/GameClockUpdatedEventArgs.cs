/*
 * Event data carrying the current GameTimeViewModel for a fixture, with correlation and fixture
 * ids.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class GameClockUpdatedEventArgs : MatchChangedEventArgs
{
    public GameTimeViewModel Clock { get; }

    public GameClockUpdatedEventArgs(Guid correlationId, string fixtureId, GameTimeViewModel clock)
        : base(correlationId, fixtureId)
    {
        Clock = clock;
    }
}
