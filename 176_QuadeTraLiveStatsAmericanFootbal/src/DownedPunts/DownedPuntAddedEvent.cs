/*
 * Serializable event recording a downed punt added within a play, carrying the period, drive,
 * play, preceding action and team. Because it implements IPlayActionAddedEvent, it also counts as
 * a drive-action and game-action event, and DriveId, PlayId and PreviousActionId meet those
 * interfaces implicitly.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.DownedPunts
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class DownedPuntAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent
    {
        public DownedPuntAddedEvent()
        {
            // Gives Period a default instance, so it is not null when this constructor is used.
            Period = new Period();
        }

        public DownedPuntAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, TeamId teamId)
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

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
        /// <summary>
        /// Maps the interface's AggregateId onto the inherited member.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
