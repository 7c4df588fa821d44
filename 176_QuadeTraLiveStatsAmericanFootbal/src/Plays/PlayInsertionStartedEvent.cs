using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Starts inserting a new play after AfterPlayId; the play is built in the sandbox until the insertion finishes.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayInsertionStartedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "newPlayId")] public Guid NewPlayId { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "afterPlayId")] public Guid? AfterPlayId { get; set; }

        [DataMember(Name = "afterActionId")] public Guid AfterActionId { get; set; }
    }
}
