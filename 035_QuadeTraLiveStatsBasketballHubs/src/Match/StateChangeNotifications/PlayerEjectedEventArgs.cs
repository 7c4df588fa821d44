/*
 * Event data for an ejected player, carrying the team, the PlayerViewModel and the EjectionType.
 * Team is passed separately even though the player also holds a TeamId.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class PlayerEjectedEventArgs : MatchChangedEventArgs
{
    public TeamIdDto Team { get; }
    public PlayerViewModel Player { get; }
    public EjectionType Type { get; }

    public PlayerEjectedEventArgs(
        Guid correlationId,
        string fixtureId,
        TeamIdDto team,
        PlayerViewModel player,
        EjectionType type)
        : base(correlationId, fixtureId)
    {
        Team = team;
        Player = player;
        Type = type;
    }
}
