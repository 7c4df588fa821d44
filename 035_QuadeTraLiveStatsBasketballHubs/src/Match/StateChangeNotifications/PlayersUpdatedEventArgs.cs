/*
 * Event data listing players of one team; the array holds references to the PlayerViewModel
 * objects, so later changes to those players show through.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class PlayersUpdatedEventArgs : MatchChangedEventArgs
{
    public TeamIdDto Team { get; }
    public PlayerViewModel[] UpdatedPlayers { get; }

    public PlayersUpdatedEventArgs(
        Guid correlationId,
        string fixtureId,
        TeamIdDto team,
        PlayerViewModel[] updatedPlayers)
        : base(correlationId, fixtureId)
    {
        Team = team;
        UpdatedPlayers = updatedPlayers;
    }
}
