/*
 * Records the player assigned as the blocker of a shot, carrying only that player's id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotBlockingPlayerAssignedEvent : IceHockeyEvent
    {
        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        /// <summary>
        /// The empty constructor leaves PlayerId at its default until the setter assigns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ShotBlockingPlayerAssignedEvent()
        {
        }

        public ShotBlockingPlayerAssignedEvent(Guid playerId)
        {
            PlayerId = playerId;
        }
    }
}
