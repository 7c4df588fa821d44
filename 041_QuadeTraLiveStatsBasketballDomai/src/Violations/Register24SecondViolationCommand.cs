/*
 * Carries a 24-second violation's game clock time and field goal id on top of FibaCommand's
 * command, correlation and fixture ids, serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Violations
{
    [DataContract]
    public class Register24SecondViolationCommand : FibaCommand
    {
        public Register24SecondViolationCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, int fieldGoalId)
            : base(commandId, correlationId, fixtureId)

        {
            ClockTime = clockTime;
            FieldGoalId = fieldGoalId;
        }
        /// <summary>
        /// IsRequired makes deserialization fail when this member is missing, and Name fixes the
        /// camelCase wire name separately from the property name.
        /// </summary>
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; private set; }

        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; private set; }
    }
}
