/*
 * The event opens a replacement of a play in its drive.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Starts replacing OriginalPlayId by a new play built in the sandbox.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayReplacementStartedEvent : AmericanFootballEvent
    {
        /// <summary>
        /// This is the play being replaced; NewPlayId names the play that is built.
        /// </summary>
        [DataMember(Name = "originalPlayId")] public Guid OriginalPlayId { get; set; }

        [DataMember(Name = "newPlayId")] public Guid NewPlayId { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        /// <summary>
        /// This is nullable, while AfterActionId is not, so a position by action is always given.
        /// </summary>
        [DataMember(Name = "afterPlayId")] public Guid? AfterPlayId { get; set; }

        [DataMember(Name = "afterActionId")] public Guid AfterActionId { get; set; }
    }
}
