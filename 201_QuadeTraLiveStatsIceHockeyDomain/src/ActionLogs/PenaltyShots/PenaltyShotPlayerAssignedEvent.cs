/*
 * Records the player assigned to a penalty shot by id. The id is not nullable, unlike in the
 * shootout shot player event, so it cannot be null here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotPlayerAssignedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PenaltyShotPlayerAssignedEvent()
        {
        }

        public PenaltyShotPlayerAssignedEvent(Guid playerId)
        {
            PlayerId = playerId;
        }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }
    }
}
