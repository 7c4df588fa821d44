using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Sets the game clock, in milliseconds, at the play's start.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayStartTimeSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "gameClockMs")] public uint? GameClockMs { get; set; }
    }
}
