/*
 * Event data carrying a ScoreStatusDto for a fixture, with the shared correlation and fixture ids.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ScoreStatusChangedEventArgs : MatchChangedEventArgs
{
    public ScoreStatusDto Status { get; }

    public ScoreStatusChangedEventArgs(Guid correlationId, string fixtureId, ScoreStatusDto status)
        : base(correlationId, fixtureId)
    {
        Status = status;
    }
}
