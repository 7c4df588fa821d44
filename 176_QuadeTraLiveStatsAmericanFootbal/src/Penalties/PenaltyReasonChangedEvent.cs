/*
 * The event carries a new reason for an existing penalty, as its own event type separate from the
 * first setting.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Changes the penalty's reason after it was set.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyReasonChangedEvent : AmericanFootballEvent
    {
        /// <summary>
        /// The wire name is "penaltyId", the same as in the set event.
        /// </summary>
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        /// <summary>
        /// This is nullable, like the set event's reason.
        /// </summary>
        [DataMember(Name = "reason")] public PenaltyReason? Reason { get; set; }
    }
}
