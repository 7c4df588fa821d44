/*
 * Assigns a player to a face-off, pairing the player id with a team.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffPlayerSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        /// <summary>
        /// TeamId selects the side that the player id is recorded for.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [ExcludeFromCodeCoverage]
        public FaceOffPlayerSetEvent()
        {
        }

        public FaceOffPlayerSetEvent(Guid playerId, TeamId teamId)
        {
            PlayerId = playerId;
            TeamId = teamId;
        }
    }
}
