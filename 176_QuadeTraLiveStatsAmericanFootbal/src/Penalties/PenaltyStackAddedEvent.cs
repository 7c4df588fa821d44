/*
 * The event places a penalty stack in a play, with its drive, its period and the action it
 * follows.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties
{
    /// <summary>
    /// A penalty stack (the penalties action) added to a play; its penalties follow by PenaltyAddedEvent.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyStackAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        /// <summary>
        /// Reads may see this as null only if a deserializer bypasses the constructor.
        /// </summary>
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        /// <summary>
        /// This places the stack after the given action.
        /// </summary>
        [DataMember(Name = "previousActionId")] public Guid PreviousActionId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        /// <summary>
        /// An instance built in code starts with a default Period rather than null.
        /// </summary>
        public PenaltyStackAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// This maps the interface's AggregateId to the inherited one when the event is viewed as a
        /// game action.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
