/*
 * Command that registers a jump ball situation at a clock time for a given reason. Both values are
 * required contract members. Callers are directed to the parameterless constructor with an object
 * initializer.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class RegisterJumpBallSituationCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "reason")]
        public JumpBallSituationReason Reason { get; set; }

        public RegisterJumpBallSituationCommand()
        {
        }

        /// <summary>
        /// Internal and marked Obsolete, so code outside the assembly cannot call it. This is the
        /// only path that passes clockTime through Guard.ArgumentNotNull.
        /// </summary>
        [Obsolete("Use default constructor with object initializer instead.")]
        internal RegisterJumpBallSituationCommand(Guid commandId, Guid correlationId, string fixtureId,
            ClockTime clockTime, JumpBallSituationReason reason)
            : base(commandId, correlationId, fixtureId)
        {
            Guard.ArgumentNotNull(clockTime, "clockTime");
            ClockTime = clockTime;
            Reason = reason;
        }
    }
}
