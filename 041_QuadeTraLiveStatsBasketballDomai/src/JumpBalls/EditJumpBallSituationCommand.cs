/*
 * Edit command for a jump ball situation that changes its clock time and reason. It has only the
 * implicit parameterless constructor, so callers fill it by object initializer or deserialization.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class EditJumpBallSituationCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "reason")]
        public JumpBallSituationReason Reason { get; set; }
    }
}
