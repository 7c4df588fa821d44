/*
 * Shared base for match event data; the protected constructor means only subclasses create
 * instances, each tied to one fixture.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class MatchChangedEventArgs : EventArgs
{
    public Guid CorrelationId { get; }
    public string FixtureId { get; }

    protected MatchChangedEventArgs(Guid correlationId, string fixtureId)
    {
        CorrelationId = correlationId;
        FixtureId = fixtureId;
    }
}
