/*
 * The event flags, for the penalty with the given id, whether its player is disqualified.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Marks whether the offending player is disqualified.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyPlayerDisqualifiedSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// The penalty is identified by id, as in the other per-penalty events.
        /// </summary>
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        /// <summary>
        /// This is a plain bool, so a false value is always written.
        /// </summary>
        [DataMember(Name = "playerDisqualified")] public bool PlayerDisqualified { get; set; }
    }
}
