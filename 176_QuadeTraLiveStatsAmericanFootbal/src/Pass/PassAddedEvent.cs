/*
 * Records a pass being added with its period and its drive, play and preceding action identifiers.
 * It acts as a play, drive and game action event and carries no team identifier.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public PassAddedEvent()
        {
            // Default Period, so a parameterless instance has one; the other constructor stores
            // whatever it is given.
            Period = new Period();
        }

        /// <summary>
        /// driveId, playId and previousActionId are all Guids, so passing them in the wrong order
        /// still compiles.
        /// </summary>
        public PassAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
        }

        /// <summary>
        /// Exposes the inherited AggregateId through the game-action interface.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
