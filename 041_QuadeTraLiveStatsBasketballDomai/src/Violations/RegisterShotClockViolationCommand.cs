using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Violations;

/// <summary>
/// Has a DataContract attribute, so its DataMember names and IsRequired flags apply when
/// serialized.
/// </summary>
[DataContract]
public class RegisterShotClockViolationCommand : AltavelCommand
{
    public RegisterShotClockViolationCommand() {}

    public RegisterShotClockViolationCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, int fieldGoalId)
        : base(commandId, correlationId, fixtureId) {
        ClockTime = clockTime;
        FieldGoalId = fieldGoalId;
    }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    /// <summary>
    /// Identifies the field goal the violation is tied to.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fieldGoalId")]
    public int FieldGoalId { get; set; }
}
