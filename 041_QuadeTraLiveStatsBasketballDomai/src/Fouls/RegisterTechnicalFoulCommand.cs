/*
 * Registers a technical foul for a team at a game clock time with its foul type, without a court
 * location or a committing person.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public sealed class RegisterTechnicalFoulCommand : FibaCommand
{
    public RegisterTechnicalFoulCommand()
    {
    }

    /// <summary>
    /// Has the same shape as RegisterFoulCommand without location. foulType takes any
    /// ActionSubtype; the technical members include Technical, BenchTechnical and CoachTechnical.
    /// </summary>
    public RegisterTechnicalFoulCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime,
        TeamId teamId, ActionSubtype foulType) : base(commandId, correlationId, fixtureId)
    {
        ClockTime = clockTime;
        TeamId = teamId;
        FoulType = foulType;
    }

    /// <summary>
    /// May be missing from the payload; teamId and foulType may not.
    /// </summary>
    [DataMember(IsRequired = false, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "foulType")]
    public ActionSubtype FoulType { get; set; }
}
