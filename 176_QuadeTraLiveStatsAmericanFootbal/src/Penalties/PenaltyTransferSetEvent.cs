using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Transfers the penalty's enforcement to a later play of the given type (for example the kickoff).
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyTransferSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        [DataMember(Name = "transferredTo")] public PlayType? TransferredTo { get; set; }
    }
}
