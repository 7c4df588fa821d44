/*
 * Serializable event recording an end-of-play action added within a play, with the same fields and
 * interface as the downed-punt event.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.EndOfPlay
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class EndOfPlayAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent
    {
        public EndOfPlayAddedEvent()
        {
            // A default Period instance keeps the property non-null for this constructor.
            Period = new Period();
        }

        public EndOfPlayAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, TeamId teamId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
            TeamId = teamId;
        }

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
        /// This explicit member forwards the interface's AggregateId to the inherited one, while
        /// DriveId, PlayId and PreviousActionId satisfy the play, drive and game action interfaces
        /// implicitly.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
