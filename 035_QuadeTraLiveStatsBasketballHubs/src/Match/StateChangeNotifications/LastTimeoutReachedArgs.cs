/*
 * Event data naming a team and a TimeOutSubtype for a fixture. No remaining count is carried, so
 * handlers learn only which team and which kind of timeout.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class LastTimeoutReachedArgs : MatchChangedEventArgs
{
    public TeamIdDto Team { get; }

    public TimeOutSubtype TimeoutType { get; }

    public LastTimeoutReachedArgs(
        Guid correlationId,
        string fixtureId,
        TeamIdDto team,
        TimeOutSubtype timeoutType)
        : base(correlationId, fixtureId)
    {
        Team = team;
        TimeoutType = timeoutType;
    }
}
