using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Marks that the penalties of the stack happened before possession changed.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyBeforePossessionLossSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "beforePossessionLoss")] public bool BeforePossessionLoss { get; set; }
    }
}
