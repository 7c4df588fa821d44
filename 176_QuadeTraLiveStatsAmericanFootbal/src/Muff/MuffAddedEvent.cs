/*
 * Carries the data recorded when a muff is added: the period, the drive, play and preceding action
 * identifiers, and the team. Through its interfaces it acts as a play, drive and game action
 * event, and it is serialized under a fixed data-contract namespace with explicit member names.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class MuffAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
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
        public MuffAddedEvent()
        {
            // Gives Period a default instance, so an event built without arguments still has one.
            Period = new Period();
        }

        /// <summary>
        /// Three Guid parameters sit side by side, so swapping driveId, playId or previousActionId
        /// still compiles; pass them in this order.
        /// </summary>
        public MuffAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId, TeamId teamId)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
            TeamId = teamId;
        }

        /// <summary>
        /// Exposes the inherited AggregateId through the game-action interface, reachable only
        /// through that interface.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
