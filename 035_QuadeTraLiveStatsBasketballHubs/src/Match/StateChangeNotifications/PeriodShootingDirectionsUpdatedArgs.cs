/*
 * Event data carrying an array of PeriodShootingDirections, such as the snapshot
 * ShootingDirectionsMap returns, stored as passed.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class PeriodShootingDirectionsUpdatedArgs : MatchChangedEventArgs
{
    public PeriodShootingDirections[] ShootingDirections { get; }

    public PeriodShootingDirectionsUpdatedArgs(
        Guid correlationId,
        string fixtureId,
        PeriodShootingDirections[] directions)
        : base(correlationId, fixtureId)
    {
        ShootingDirections = directions;
    }
}
