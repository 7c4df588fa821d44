/*
 * Registers a new foul for a team at a game clock time, with its foul type and an optional court
 * location. No committing person is given here; AllocateFoulCommand is the type that attaches a
 * person to a foul by foul id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public sealed class RegisterFoulCommand : FibaCommand
{
    public RegisterFoulCommand()
    {
    }

    /// <summary>
    /// location is the only optional parameter and defaults to null, which matches its optional
    /// data member.
    /// </summary>
    public RegisterFoulCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, TeamId teamId, ActionSubtype foulType, CourtLocationInfo location = null)
        : base(commandId, correlationId, fixtureId)
    {
        ClockTime = clockTime;
        TeamId = teamId;
        Location = location;
        FoulType = foulType;
    }

    /// <summary>
    /// clockTime and location may be missing from a payload; teamId and foulType may not.
    /// </summary>
    [DataMember(IsRequired = false, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(IsRequired = false, Name = "location")]
    public CourtLocationInfo Location { get; set; }

    [DataMember(IsRequired = true, Name = "foulType")]
    public ActionSubtype FoulType { get; set; }
}
