using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Sets the line of scrimmage of a play.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class LineOfScrimmageSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "lineOfScrimmage")] public YardLine LineOfScrimmage { get; set; }
    }
}
