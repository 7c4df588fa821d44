/*
 * Forms the abstract base for shot insertions. It adds the shooter, the result and a fast-break
 * flag to the position and insert time that InsertGameActionCommand holds.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    /// <summary>
    /// Can be extended to have different inputs for different types of shot attempts.
    /// </summary>
    [DataContract]
    public abstract class InsertShotCommand : InsertGameActionCommand
    {
        /// <summary>
        /// The playerId key is required, but its value may be null because the type is nullable.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public long? PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        public bool Succeeded { get; set; }

        /// <summary>
        /// This member is optional, so a payload without it deserializes with false.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        protected InsertShotCommand() { }

        protected InsertShotCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position, InsertTime insertTime, long? playerId, bool succeeded, bool isFastBreak)
            : base(commandId, correlationId, fixtureId, position, insertTime)
        {
            this.PlayerId = playerId;
            this.Succeeded = succeeded;
            this.IsFastBreak = isFastBreak;
        }
    }
}
