/*
 * Event data naming only the team concerned, by TeamIdDto; no foul count is included, so handlers
 * get the team's identity but no amounts.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class LastFoulBeforeBonusReachedArgs : MatchChangedEventArgs
{
    public TeamIdDto Team { get; }

    public LastFoulBeforeBonusReachedArgs(
        Guid correlationId,
        string fixtureId,
        TeamIdDto team)
        : base(correlationId, fixtureId)
    {
        Team = team;
    }
}
