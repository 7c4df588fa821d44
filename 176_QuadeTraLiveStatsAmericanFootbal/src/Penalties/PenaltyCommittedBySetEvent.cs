using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Sets the player who committed the penalty; null clears it.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyCommittedBySetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        [DataMember(Name = "playerId")] public long? PlayerId { get; set; }
    }
}
