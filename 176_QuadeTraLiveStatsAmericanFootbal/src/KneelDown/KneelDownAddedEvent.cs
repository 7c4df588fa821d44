/*
 * Adds a kneel-down action, naming its period, drive, play and preceding action; it implements the
 * play, drive and game action-added interfaces so handlers of each can receive it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.KneelDown
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KneelDownAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        public KneelDownAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// The parameter order is period, drive, play, then previous action, which differs from the
        /// declaration order, so positional calls must follow this list.
        /// </summary>
        public KneelDownAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
        }

        /// <summary>
        /// Explicit implementation returning the inherited AggregateId, reachable only through
        /// IGameActionAddedEvent.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
