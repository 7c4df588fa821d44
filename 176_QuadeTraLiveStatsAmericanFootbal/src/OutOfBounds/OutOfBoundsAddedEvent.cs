/*
 * Records an out-of-bounds action with its period, drive, play, preceding action and team, and
 * acts as a play, drive and game action event. The DataMember names fix the serialized keys, so
 * renaming a property keeps stored events readable, while changing a Name does not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class OutOfBoundsAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")]
        public Period Period { get; set; }

        [DataMember(Name = "driveId")]
        public Guid DriveId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playId")]
        public Guid PlayId { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public OutOfBoundsAddedEvent()
        {
            // Gives Period a default instance, so a parameterless event is not left without one.
            this.Period = new Period();
        }

        /// <summary>
        /// The driveId, playId and previousActionId arguments are all Guids, so the compiler cannot
        /// catch them in the wrong order.
        /// </summary>
        public OutOfBoundsAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, TeamId teamId)
        {
            this.Period = period;
            this.DriveId = driveId;
            this.PlayId = playId;
            this.PreviousActionId = previousActionId;
            this.TeamId = teamId;
        }

        /// <summary>
        /// Maps the game-action interface's AggregateId onto the inherited one.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => this.AggregateId;
    }
}
