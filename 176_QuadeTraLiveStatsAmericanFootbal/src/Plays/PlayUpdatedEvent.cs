/*
 * The event carries a play's revised offense, down and lines, with the same wire names as
 * PlayAddedEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Updates the offense, down and lines of a play.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamId")] public TeamId TeamId { get; set; }

        /// <summary>
        /// This is nullable, so an update can leave the play without a down.
        /// </summary>
        [DataMember(Name = "downNumber")] public DownNumber? DownNumber { get; set; }

        /// <summary>
        /// Both lines are YardLine values, like those in PlayAddedEvent.
        /// </summary>
        [DataMember(Name = "lineOfScrimmage")] public YardLine LineOfScrimmage { get; set; }

        [DataMember(Name = "firstDownLine")] public YardLine FirstDownLine { get; set; }
    }
}
