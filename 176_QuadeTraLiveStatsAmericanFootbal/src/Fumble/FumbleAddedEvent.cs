/*
 * Serializable event recording that a fumble was added to a play, with the period, drive, play and
 * preceding-action ids plus the team involved.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FumbleAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent
    {
        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
        
        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }


        /// <summary>
        /// Initializes Period so that an instance built without arguments does not start with it
        /// unset; TeamId keeps its default.
        /// </summary>
        public FumbleAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// teamId comes last and playId precedes previousActionId, unlike the property order; the
        /// two Guids can be swapped without a compiler error.
        /// </summary>
        public FumbleAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, TeamId teamId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
            TeamId = teamId;
        }
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
