/*
 * Event recording a rush added to a play, with its period, drive, play and preceding action. It
 * implements the play, drive and game action-added interfaces, and unlike ReturnAddedEvent it
 * carries no team.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RushAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        public RushAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// playId comes before previousActionId, and both are Guid, so a swapped call compiles.
        /// </summary>
        public RushAddedEvent(
            Period period,
            Guid driveId,
            Guid playId,
            Guid previousActionId
        )
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
        }

        /// <summary>
        /// Forwards IGameActionAddedEvent.AggregateId to the inherited AggregateId.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
