/*
 * Records the player assigned to a shot by id. The parameterless form leaves the id at its
 * default, and nothing here checks that the player exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotPlayerAssignedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShotPlayerAssignedEvent()
        {
        }

        public ShotPlayerAssignedEvent(Guid playerId)
        {
            PlayerId = playerId;
        }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }
    }
}
