/*
 * Event marking the start of a phase, keeping two obsolete data members.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases;

[DataContract]
public sealed class PhaseStartedEvent : PhaseActionEvent
{
    /// <summary>
    /// Obsolete without the error flag, so reading or writing this property compiles with a
    /// warning.
    /// </summary>
    [DataMember(Name = "isClockRunning")]
    [Obsolete("Clock is controlled by Clock events. Left for compatibility only.")]
    public bool? IsClockRunning { get; set; }

    /// <summary>
    /// Obsolete with error true, so any code referencing this property fails to compile, yet it
    /// remains a data member.
    /// </summary>
    [DataMember(Name = "kickOffTeam")]
    [Obsolete("Should come from kickOff chosen event", error: true)]
    public TeamId KickOffTeam { get; set; }
}
