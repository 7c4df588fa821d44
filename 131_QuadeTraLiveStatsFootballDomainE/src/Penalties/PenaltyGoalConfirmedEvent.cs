/*
 * Game-action event recording the UTC timestamp at which a penalty goal was confirmed.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyGoalConfirmedEvent : GameActionEvent
{
    [DataMember(Name = "confirmedAtUtc")]
    public DateTime ConfirmedAtUtc { get; set; }
}
