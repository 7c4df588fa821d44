/*
 * The event carries a new play's full starting state: drive, predecessor, type, offense, down,
 * lines and period.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// A play added to a drive, after PreviousPlayId (null for the drive's first play).
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayAddedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "previousPlayId")] public Guid? PreviousPlayId { get; set; }

        /// <summary>
        /// This is not nullable, so every added play has a type.
        /// </summary>
        [DataMember(Name = "playType")] public PlayType PlayType { get; set; }

        /// <summary>
        /// The team is carried as a TeamId value.
        /// </summary>
        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }

        /// <summary>
        /// This is nullable, so a play may be added without a down number.
        /// </summary>
        [DataMember(Name = "downNumber")] public DownNumber? DownNumber { get; set; }

        /// <summary>
        /// Both yard lines share the YardLine type with LineOfScrimmageSetEvent.
        /// </summary>
        [DataMember(Name = "lineOfScrimmage")] public YardLine LineOfScrimmage { get; set; }

        [DataMember(Name = "firstDownLine")] public YardLine FirstDownLine { get; set; }

        /// <summary>
        /// Unlike the action-added events, no constructor sets this, so it stays null unless
        /// assigned.
        /// </summary>
        [DataMember(Name = "period")] public Period Period { get; set; }
    }
}
