/*
 * Carries a full description of a free-throw set: an optional foul id, the shooter and team, one
 * boolean entry per attempt, fast-break and assist data, optional rebound data and a set Guid. It
 * derives from AltavelCommand directly, not through an edit or insert base, so it carries no game
 * action id or position. The constructor copies every value as given, and the properties are
 * declared after it. Unlike the other shot commands, the class has no DataContract attribute.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    public class EditFreeThrowsCommand : AltavelCommand
    {
        public EditFreeThrowsCommand(
            Guid commandId, 
            Guid correlationId,
            string fixtureId,
            int? foulId,
            ClockTime clockTime,
            TeamId teamId,
            int playerId, 
            bool[] freeThrows,
            bool fastBreak, 
            TeamId reboundTeamId, 
            int? reboundPlayerId, 
            ClockTime reboundTime, 
            int? assistPlayerId,
            Guid setId) 
            : base(commandId,
                correlationId,
                fixtureId)
        {
            // There are no guards, so a null clock time, team or freeThrows array is stored as
            // given.
            FoulId = foulId;
            ClockTime = clockTime;
            TeamId = teamId;
            PlayerId = playerId;
            // The array is a reference type and is assigned, not cloned, so later changes the
            // caller makes to it show through FreeThrows.
            FreeThrows = freeThrows;
            IsFastBreak = fastBreak;
            ReboundTeamId = reboundTeamId;
            ReboundPlayerId = reboundPlayerId;
            ReboundTime = reboundTime;
            AssistPlayerId = assistPlayerId;
            SetId = setId;
        }

        /// <summary>
        /// The key is required but the type is nullable, so "foulId" must be present in the
        /// payload, yet its value may be null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulId")]
        public int? FoulId { get; }

        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        /// <summary>
        /// The number of entries is not limited here; an empty array is accepted.
        /// </summary>
        [DataMember(IsRequired = true, Name = "freeThrows")]
        public bool[] FreeThrows { get; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; }
        
        /// <summary>
        /// These optional members do not set EmitDefaultValue to false, so a null rebound or assist
        /// value is still written out, unlike in the field goal commands.
        /// </summary>
        [DataMember(IsRequired = false, Name = "reboundTeamId")]
        public TeamId ReboundTeamId { get; }
        
        [DataMember(IsRequired = false, Name = "reboundPlayerId")]
        public int? ReboundPlayerId { get; }
        
        [DataMember(IsRequired = false, Name = "reboundTime")]
        public ClockTime ReboundTime { get; }
        
        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public int? AssistPlayerId { get; }
        
        /// <summary>
        /// A Guid, so when no value is given it is Guid.Empty rather than null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "setId")]
        public Guid SetId { get; }
    }
}
