/*
 * Registers a timeout for a team at a game clock time, with a subtype. Unlike the edit and insert
 * timeout commands it has no blood-rule or call-review flags. In the constructor, only clockTime
 * is passed to Guard.ArgumentNotNull.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;

[DataContract]
public class RegisterTimeOutCommand : AltavelCommand
{
    public RegisterTimeOutCommand() { }

    public RegisterTimeOutCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        ClockTime clockTime,
        ActionSubtype subtype,
        TeamId team)
        : base(commandId, correlationId, fixtureId)
    {
        Guard.ArgumentNotNull(clockTime, nameof(clockTime));
        ClockTime = clockTime;
        Subtype = subtype;
        Team = team;
    }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "team")] 
    public TeamId Team { get; set; }

    [DataMember(IsRequired = true, Name = "subtype")]
    public ActionSubtype Subtype { get; set; }
}
