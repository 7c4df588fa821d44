/*
 * Adds an injury action, naming the period, drive and play it belongs to and the action it
 * follows; it implements the play, drive and game action-added interfaces, so handlers of any of
 * the three can receive it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Injury
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class InjuryAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        /// <summary>
        /// Links this action to the one before it; it is Guid.Empty after the parameterless
        /// constructor.
        /// </summary>
        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        public InjuryAddedEvent()
        {
            Period = new Period();
        }

        public InjuryAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
        }

        /// <summary>
        /// Explicit implementation that returns the inherited AggregateId, reachable only through
        /// an IGameActionAddedEvent reference.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
