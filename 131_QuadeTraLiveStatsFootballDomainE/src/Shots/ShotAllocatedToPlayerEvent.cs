/*
 * Allocates a shot already in the log to the player named by PlayerId.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    [DataContract]
    public class ShotAllocatedToPlayerEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        public ShotAllocatedToPlayerEvent()
        {
        }

        /// <summary>
        /// Only PlayerId is set here; the fixture, event time and action id go to
        /// GameActionWorkflowStepEvent.
        /// </summary>
        public ShotAllocatedToPlayerEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }
    }
}
