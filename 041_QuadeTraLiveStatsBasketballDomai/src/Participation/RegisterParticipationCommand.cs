/*
 * Represents the registration of a participation at a given clock time. The clock time is stored
 * as given, with no null check.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Participation
{
    [DataContract]
    public sealed class RegisterParticipationCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        public RegisterParticipationCommand() { }

        public RegisterParticipationCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime) : base(commandId, correlationId, fixtureId)
        {
            this.ClockTime = clockTime;
        }
    }
}
