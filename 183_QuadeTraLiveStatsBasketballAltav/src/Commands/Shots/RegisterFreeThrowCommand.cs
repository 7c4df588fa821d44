/*
 * Records one free-throw attempt tied to a foul, a shooter and a set Guid, with an optional assist
 * id. Three guards run before any property is set: the clock time is passed to ArgumentNotNull,
 * and the player id and foul id are each passed to ArgumentGreaterThan with 0. Unlike the insert
 * and edit free-throw commands, the foul id here is a non-nullable int.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class RegisterFreeThrowCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        [DataMember(IsRequired = true, Name = "wasMade")]
        public bool WasMade { get; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; }

        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public int? AssistPlayerId { get; }

        /// <summary>
        /// Several attempts can share one set Guid; a default Guid is not rejected here.
        /// </summary>
        [DataMember(IsRequired = true, Name = "setId")]
        public Guid SetId { get; }

        public RegisterFreeThrowCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            ClockTime clockTime,
            int foulId,
            int playerId,
            bool wasMade,
            bool isFastBreak,
            int? assistPlayerId,
            Guid setId)
            : base(commandId, correlationId, fixtureId)
        {
            // Order matters only in which guard reports first: with a null clock time and a player
            // id of 0, the clock time check is the one reached first.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentGreaterThan(playerId, 0, nameof(playerId));
            Guard.ArgumentGreaterThan(foulId, 0, nameof(foulId));

            ClockTime = clockTime;
            FoulId = foulId;
            PlayerId = playerId;
            WasMade = wasMade;
            IsFastBreak = isFastBreak;
            // The assist id is optional and goes through without a guard, so a null or a 0 is
            // stored as given.
            AssistPlayerId = assistPlayerId;
            SetId = setId;
        }
    }
}
