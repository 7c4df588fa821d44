/*
 * The event carries one penalty's decision, matched to the penalty by its id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Sets whether the penalty is accepted, declined or offset.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyDecisionSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// The wire name "penaltyId" names the penalty that the decision applies to.
        /// </summary>
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        /// <summary>
        /// This is nullable, so an event may carry no decision value at all.
        /// </summary>
        [DataMember(Name = "decision")] public PenaltyDecision? Decision { get; set; }
    }
}
