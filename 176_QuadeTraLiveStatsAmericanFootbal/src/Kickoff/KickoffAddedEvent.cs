/*
 * Adds a kickoff action, naming its period, drive, play and preceding action plus an optional
 * kicker; like the other action-added events it implements the play, drive and game interfaces.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickoffAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        /// <summary>
        /// Nullable, so a kickoff can be added with no kicker and one assigned later.
        /// </summary>
        [DataMember(Name = "kickerId")]
        public long? KickerId { get; set; }

        public KickoffAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// DataMember attributes set no Order, so DataContractSerializer writes members
        /// alphabetically by name; the declaration order here does not affect the wire order.
        /// </summary>
        public KickoffAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, long? kickerId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
            KickerId = kickerId;
        }

        /// <summary>
        /// Explicit implementation returning the inherited AggregateId, reachable only through
        /// IGameActionAddedEvent.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
