using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Sets the yard line the foul was spotted at.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltySpottedAtSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "spottedAt")] public YardLine SpottedAt { get; set; }
    }
}
