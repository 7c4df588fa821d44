/*
 * Adds a lateral action, naming its period, drive, play and preceding action and the team
 * involved; it implements the play, drive and game action-added interfaces like the other
 * action-added events.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Lateral
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class LateralAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        [DataMember(Name = "period")]
        public Period Period { get; set; }

        /// <summary>
        /// A non-nullable TeamId, so it always holds a value, set to the type's default by the
        /// parameterless constructor.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        public LateralAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// The parameter order is period, drive, play, previous action, team; the assignments below
        /// run in another order, which has no effect since each sets a separate property.
        /// </summary>
        public LateralAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, TeamId teamId)
        {
            PreviousActionId = previousActionId;
            TeamId = teamId;
            PlayId = playId;
            DriveId = driveId;
            Period = period;
        }

        /// <summary>
        /// Explicit implementation returning the inherited AggregateId, reachable only through
        /// IGameActionAddedEvent.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
