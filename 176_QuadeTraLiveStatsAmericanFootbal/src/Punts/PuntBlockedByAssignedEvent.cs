using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punts
{
    /// <summary>
    /// Assigns the player who blocked the punt; null clears it.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PuntBlockedByAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")] public long? PlayerId { get; set; }
    }
}
