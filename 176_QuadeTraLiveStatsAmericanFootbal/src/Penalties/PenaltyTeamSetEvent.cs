/*
 * The event sets the offending team for the penalty with the given id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// Sets the team that committed the penalty.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyTeamSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// The wire name "penaltyId" keys the team to that penalty.
        /// </summary>
        [DataMember(Name = "penaltyId")] public Guid PenaltyId { get; set; }

        /// <summary>
        /// The team is a TeamId value, not a player.
        /// </summary>
        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }
    }
}
