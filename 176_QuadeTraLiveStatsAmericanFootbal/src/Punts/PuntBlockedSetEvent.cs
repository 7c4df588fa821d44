/*
 * The event sets the punt's blocked flag.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punts
{
    /// <summary>
    /// Marks whether the punt was blocked.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PuntBlockedSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// This is a plain bool, so the flag is always written, true or false.
        /// </summary>
        [DataMember(Name = "blocked")] public bool Blocked { get; set; }
    }
}
