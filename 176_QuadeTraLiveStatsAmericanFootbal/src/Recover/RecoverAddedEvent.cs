/*
 * The event places a recovery in a play, carrying its drive, its period and the action it follows.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Recover
{
    /// <summary>
    /// A recovery added to a play.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RecoverAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        /// <summary>
        /// This links the recovery to the preceding action.
        /// </summary>
        [DataMember(Name = "previousActionId")] public Guid PreviousActionId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        /// <summary>
        /// An instance built in code has a default Period, so Period is not null.
        /// </summary>
        public RecoverAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// This exposes the inherited AggregateId through the game-action interface explicitly.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
