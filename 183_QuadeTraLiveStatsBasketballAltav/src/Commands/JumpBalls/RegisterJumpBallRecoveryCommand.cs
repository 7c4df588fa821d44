/*
 * Records which team recovered a jump ball at a given clock time; both values are required members
 * of the command.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class RegisterJumpBallRecoveryCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        public RegisterJumpBallRecoveryCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, TeamId teamId) : base(commandId, correlationId, fixtureId)
        {
            // This check runs after the base constructor has stored the ids and before either
            // property is set; teamId gets no such check.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            ClockTime = clockTime;
            TeamId = teamId;
        }
    }
}
