/*
 * Event data carrying a fixture's scheduled date as a DateTime, whose Kind is kept as supplied.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class MatchSheduledDateChangedEventArgs : MatchChangedEventArgs
{
    public DateTime ScheduledDate { get; }

    public MatchSheduledDateChangedEventArgs(Guid correlationId, string fixtureId, DateTime scheduledDate)
        : base(correlationId, fixtureId)
    {
        ScheduledDate = scheduledDate;
    }
}
