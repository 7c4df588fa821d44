using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Clears the enforcement spot of the stack; its type is the whole message.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyEnforcementSpotClearedEvent : AmericanFootballEvent
    {
    }
}
