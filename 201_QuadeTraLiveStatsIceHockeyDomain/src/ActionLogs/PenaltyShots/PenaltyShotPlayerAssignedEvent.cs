using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    /// <summary>
    /// Assigns the shooter of the penalty shot.
    /// </summary>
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

        /// <summary>
        /// With no Name given, the wire name is "PlayerId", not camelCase. Renaming the property
        /// changes the serialized name.
        /// </summary>
        [DataMember]
        public Guid PlayerId { get; set; }
    }
}
