/*
 * Records a 24-second violation at a clock reading and ties it to a field goal by integer id.
 * Neither value is validated, so a null clockTime is stored as given.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Violations
{
    [DataContract]
    public class Register24SecondViolationCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; }

        public Register24SecondViolationCommand(Guid commandId, Guid correlationId, string fixtureId,
            ClockTime clockTime, int fieldGoalId) : base(commandId, correlationId, fixtureId)
        {
            ClockTime = clockTime;
            FieldGoalId = fieldGoalId;
        }
    }
}
