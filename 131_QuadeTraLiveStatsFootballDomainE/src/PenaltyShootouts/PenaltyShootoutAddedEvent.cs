/*
 * Registration event for a shootout attempt, naming the team and a non-nullable player id on top
 * of the registration base fields.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutAddedEvent : GameActionRegistrationEvent
{
    public PenaltyShootoutAddedEvent()
    {
    }

    /// <summary>
    /// Passes game time and actual UTC time to the registration base, then stores the team and
    /// player.
    /// </summary>
    public PenaltyShootoutAddedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameTime gameTime, DateTime actualTimeUtc, TeamId teamId, int playerId)
        : base(fixtureId, utcEventTime, gameActionId, gameTime, actualTimeUtc)
    {
        TeamId = teamId;
        PlayerId = playerId;
    }

    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "playerId")]
    public int PlayerId { get; set; }
}
