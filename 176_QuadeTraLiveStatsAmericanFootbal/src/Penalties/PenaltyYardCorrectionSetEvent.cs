/*
 * The event adjusts one penalty's yardage, keyed by the penalty's id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Corrects the penalty's yardage by the given yards.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyYardCorrectionSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// This is the same "penaltyId" key used by the other penalty events.
        /// </summary>
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        /// <summary>
        /// The value is signed, so the contract allows negative values and zero.
        /// </summary>
        [DataMember(Name = "yardCorrection")] public int YardCorrection { get; set; }
    }
}
