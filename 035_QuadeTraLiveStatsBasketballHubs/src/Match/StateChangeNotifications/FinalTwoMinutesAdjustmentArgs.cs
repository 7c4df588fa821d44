/*
 * Event with no payload beyond the correlation and fixture ids; raising it is itself the signal.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class FinalTwoMinutesAdjustmentArgs : MatchChangedEventArgs
{
    public FinalTwoMinutesAdjustmentArgs(
        Guid correlationId,
        string fixtureId)
        : base(correlationId, fixtureId)
    {
    }
}
