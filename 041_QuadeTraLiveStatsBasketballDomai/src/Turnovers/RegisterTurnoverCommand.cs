/*
 * Registers a turnover for a team at a game clock time, with an optional court location. Location
 * defaults to null in the constructor and is optional on the wire. clockTime is passed to
 * Guard.ArgumentNotNull before anything is stored.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public class RegisterTurnoverCommand : AltavelCommand
{
    public RegisterTurnoverCommand() {}

    public RegisterTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime,
        TeamId teamId, CourtLocationInfo location = null)
        : base(commandId, correlationId, fixtureId)
    {
        Guard.ArgumentNotNull(clockTime, nameof(clockTime));
        ClockTime = clockTime;
        TeamId = teamId;
        Location = location;
    }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(IsRequired = false, Name = "location")]
    public CourtLocationInfo Location { get; set; }
}
