/*
 * Edits the clock time and reason of an existing jump ball situation. Both are required here,
 * unlike the foul edit command, where clock time is optional. The action id and the review flag go
 * to the base edit command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class EditJumpBallSituationCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }
        
        [DataMember(IsRequired = true, Name = "reason")]
        public ActionSubtype Reason { get; }
        
        public EditJumpBallSituationCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, ClockTime clockTime, ActionSubtype reason, bool? isFlaggedForReview) : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            Reason = reason;
        }
    }
}
