/*
 * Event recording a touchdown added to a play, with its period, drive, play, preceding action and
 * scoring-side team. It implements the play, drive and game action-added interfaces, so it can be
 * handled as any of the three.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchdown
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TouchdownAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        public TouchdownAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// teamId is the last parameter, after the three Guids, whose order (driveId, playId,
        /// previousActionId) the compiler cannot check.
        /// </summary>
        public TouchdownAddedEvent(
            Period period,
            Guid driveId,
            Guid playId,
            Guid previousActionId,
            TeamId teamId
        )
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            TeamId = teamId;
            PreviousActionId = previousActionId;
        }

        /// <summary>
        /// Maps the interface's AggregateId onto the inherited one.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
