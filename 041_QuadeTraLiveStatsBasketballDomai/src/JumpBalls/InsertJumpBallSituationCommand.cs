/*
 * Command that inserts a jump ball situation with a required reason. The relative position and
 * insert time go to the base insert command.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public sealed class InsertJumpBallSituationCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "reason")]
        public JumpBallSituationReason Reason { get; set; }

        public InsertJumpBallSituationCommand()
        {
        }

        /// <summary>
        /// Only the reason is set locally. Position and insert time are handled by
        /// InsertGameActionCommand, and no clock time is part of this command.
        /// </summary>
        public InsertJumpBallSituationCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            GameActionRelativePosition position,
            InsertTime insertTime,
            JumpBallSituationReason reason)
            : base(commandId, correlationId, fixtureId, position, insertTime)
        {
            Reason = reason;
        }
    }
}
