/*
 * Serializable event recording that a field goal was added to a play, with the period, drive, play
 * and preceding-action ids.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FieldGoalAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent
    {
        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        /// <summary>
        /// Gives Period a fresh instance so that building without arguments does not leave it
        /// unset.
        /// </summary>
        public FieldGoalAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// playId comes before previousActionId here; as both are Guids, the compiler does not
        /// catch a swap.
        /// </summary>
        public FieldGoalAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
        }
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
