/*
 * Event data carrying a fixture's spectator count as a plain int, with no range check.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class MatchSpectatorsCountChangedEventArgs : MatchChangedEventArgs
{
    public int SpectatorsCount { get; }

    public MatchSpectatorsCountChangedEventArgs(Guid correlationId, string fixtureId, int spectatorsCount)
        : base(correlationId, fixtureId)
    {
        SpectatorsCount = spectatorsCount;
    }
}
