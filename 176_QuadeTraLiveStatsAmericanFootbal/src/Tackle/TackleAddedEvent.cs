/*
 * Event recording a tackle added to a play, with its period, drive, play, preceding action and
 * team. It implements the play, drive and game action-added interfaces, so it can be handled as
 * any of the three.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Tackle
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TackleAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }

        public TackleAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// The parameter order is period, driveId, playId, previousActionId, teamId; the three
        /// Guids can be swapped without a compile error.
        /// </summary>
        public TackleAddedEvent(
            Period period,
            Guid driveId,
            Guid playId,
            Guid previousActionId,
            TeamId teamId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
            TeamId = teamId;
        }

        /// <summary>
        /// Maps the interface's AggregateId onto the inherited one.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
