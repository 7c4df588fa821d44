/*
 * Command that records who recovered a jump ball and when on the game clock. Both the clock time
 * and the team id are required contract members.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class RegisterJumpBallRecoveryCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public RegisterJumpBallRecoveryCommand()
        {
        }

        public RegisterJumpBallRecoveryCommand(Guid commandId, Guid correlationId, string fixtureId,
            ClockTime clockTime,
            TeamId teamId)
            : base(commandId, correlationId, fixtureId)
        {
            // Only the full constructor runs this Guard call on clockTime. teamId is stored
            // without it, and deserialization or the parameterless constructor skips the call
            // entirely.
            Guard.ArgumentNotNull(clockTime, "clockTime");
            ClockTime = clockTime;
            TeamId = teamId;
        }
    }
}
