/*
 * Game-action event setting a penalty's non-nullable outcome together with the game time and the
 * actual UTC time at which it was taken.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyOutcomeAssignedEvent : GameActionEvent
{
    [DataMember(Name = "outcome")]
    public PenaltyOutcome Outcome { get; set; }

    [DataMember(Name = "takenGameTime")]
    public GameTime TakenGameTime { get; set; }

    [DataMember(Name = "actualTimeUtc")]
    public DateTime ActualTimeUtc { get; set; }
}
