using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Sets the spot the stack's penalties are enforced from.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyEnforcementSpotSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "enforcementSpot")] public PenaltyEnforcementSpot? EnforcementSpot { get; set; }
    }
}
