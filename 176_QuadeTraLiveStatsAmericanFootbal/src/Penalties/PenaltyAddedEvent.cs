using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// A penalty added to the stack; OffenseTeamId is the team in possession on the play.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyAddedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        [DataMember(Name = "offenseTeamId")] public TeamId OffenseTeamId { get; set; }
    }
}
