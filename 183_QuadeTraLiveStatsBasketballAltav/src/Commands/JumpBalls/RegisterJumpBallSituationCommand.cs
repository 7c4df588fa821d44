/*
 * Registers a jump ball situation at a clock time with a reason subtype; both are required
 * members, and the reason is stored exactly as passed.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class RegisterJumpBallSituationCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }
        
        [DataMember(IsRequired = true, Name = "reason")]
        public ActionSubtype Reason { get; }

        public RegisterJumpBallSituationCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, ActionSubtype reason) : base(commandId, correlationId, fixtureId)
        {
            // clockTime goes through Guard.ArgumentNotNull after the base constructor runs and
            // before any property of this command is assigned.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            
            ClockTime = clockTime;
            Reason = reason;
        }
    }
}
