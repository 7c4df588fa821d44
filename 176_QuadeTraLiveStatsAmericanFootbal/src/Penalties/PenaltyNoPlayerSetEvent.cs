/*
 * A serializable event contract that flags, for one penalty, whether no single player committed
 * it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Marks a penalty that no single player committed.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyNoPlayerSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Which penalty the flag applies to.
        /// </summary>
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        /// <summary>
        /// With the default EmitDefaultValue, false is still written, not omitted.
        /// </summary>
        [DataMember(Name = "noPlayer")] public bool NoPlayer { get; set; }
    }
}
