/*
 * Describes a set of free throws to be placed at a relative position among the recorded game
 * actions. It derives from InsertGameActionCommand directly rather than from InsertShotCommand, so
 * it declares its own ClockTime, PlayerId and IsFastBreak. Results are held as a boolean array
 * instead of a single Succeeded flag. Only the position reaches the base; everything else is
 * copied into get-only properties here, with no checks.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class InsertFreeThrowsCommand : InsertGameActionCommand
    {
        public InsertFreeThrowsCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            GameActionRelativePosition position,
            int? foulId,
            ClockTime clockTime,
            TeamId teamId,
            int playerId,
            bool[] freeThrows,
            bool isFastBreak,
            TeamId reboundTeamId,
            int? reboundPlayerId,
            ClockTime reboundTime,
            int? assistPlayerId)
            : base(commandId, correlationId, fixtureId, position)
        {
            // A null foul id is accepted here, while RegisterFreeThrowCommand needs a non-nullable
            // foul id.
            FoulId = foulId;
            ClockTime = clockTime;
            PlayerId = playerId;
            // The array is assigned by reference, so the command shares it with the caller.
            FreeThrows = freeThrows;
            TeamId = teamId;
            IsFastBreak = isFastBreak;
            ReboundTeamId = reboundTeamId;
            ReboundPlayerId = reboundPlayerId;
            ReboundTime = reboundTime;
            AssistPlayerId = assistPlayerId;
        }

        /// <summary>
        /// Required but nullable: the "foulId" key must appear, and its value may be null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulId")]
        public int? FoulId { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        /// <summary>
        /// Each element is one entry; an empty or null array is not rejected here.
        /// </summary>
        [DataMember(IsRequired = true, Name = "freeThrows")]
        public bool[] FreeThrows { get; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; }
        
        /// <summary>
        /// These optional members leave EmitDefaultValue at its default, so null values are still
        /// serialized.
        /// </summary>
        [DataMember(IsRequired = false, Name = "reboundTeamId")]
        public TeamId ReboundTeamId { get; }
        
        [DataMember(IsRequired = false, Name = "reboundPlayerId")]
        public int? ReboundPlayerId { get; }
        
        [DataMember(IsRequired = false, Name = "reboundTime")]
        public ClockTime ReboundTime { get; }
        
        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public int? AssistPlayerId { get; }
    }
}
