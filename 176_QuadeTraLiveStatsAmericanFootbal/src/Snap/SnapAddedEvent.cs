/*
 * Event recording a snap added to a play, with its position (period, drive, play, preceding
 * action) and an optional formation, huddle flag and QbId. It implements the play, drive and game
 * action-added interfaces.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        /// <summary>
        /// Formation and IsHuddle are nullable here, so a snap can be added without them, while
        /// SnapFormationSetEvent and SnapHuddleSetEvent carry non-null values.
        /// </summary>
        [DataMember(Name = "formation")] public SnapFormation? Formation { get; set; }

        [DataMember(Name = "isHuddle")] public bool? IsHuddle { get; set; }

        [DataMember(Name = "qbId")] public long? QbId { get; set; }

        public SnapAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// The parameters huddle and quarterbackId are stored in IsHuddle and QbId, serialized as
        /// "isHuddle" and "qbId".
        /// </summary>
        public SnapAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId,
            SnapFormation? formation, bool? huddle, long? quarterbackId)
        {
            Period = period;
            DriveId = driveId;
            PreviousActionId = previousActionId;
            PlayId = playId;
            Formation = formation;
            IsHuddle = huddle;
            QbId = quarterbackId;
        }

        /// <summary>
        /// Forwards the interface's AggregateId to the inherited one.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
