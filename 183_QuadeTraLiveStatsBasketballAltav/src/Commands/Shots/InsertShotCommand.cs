/*
 * Abstract base for inserted shots. It adds the clock time, shooter id, success flag and
 * fast-break flag to the relative position, which it passes on to InsertGameActionCommand. Derived
 * commands such as InsertFieldGoalCommand call this constructor first and then set their own
 * fields.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public abstract class InsertShotCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        public bool Succeeded { get; }

        /// <summary>
        /// This is the only optional member here, so a payload without "isFastBreak" deserializes
        /// with the flag false.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFastBreak")]
        public bool IsFastBreak { get; }

        /// <summary>
        /// Protected, so only derived commands can build one, and each must supply all four shot
        /// values.
        /// </summary>
        protected InsertShotCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            GameActionRelativePosition position,
            ClockTime clockTime,
            int playerId,
            bool succeeded,
            bool isFastBreak) 
            : base(commandId, correlationId, fixtureId, position)
        {
            // The values are stored without checks; a null ClockTime is kept.
            ClockTime = clockTime;
            PlayerId = playerId;
            Succeeded = succeeded;
            IsFastBreak = isFastBreak;
        }
    }
}
