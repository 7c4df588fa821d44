using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Changes the team that committed the penalty after it was set.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyTeamChangedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }
    }
}
