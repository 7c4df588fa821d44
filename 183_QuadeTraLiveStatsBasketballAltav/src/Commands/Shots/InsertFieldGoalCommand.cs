/*
 * Describes a field goal to be placed among the recorded game actions. The constructor splits its
 * arguments across the inheritance chain: position, clock time, player, success and fast-break
 * flag go to InsertShotCommand, which passes the position on to InsertGameActionCommand. The
 * location, team, shot type and the optional assist, block and rebound data are stored here. No
 * argument is checked at any level shown.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class InsertFieldGoalCommand : InsertShotCommand
    {
        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = true, Name = "shotType")]
        public ShotType ShotType { get; }

        /// <summary>
        /// With EmitDefaultValue false, a null here, or in any of the following optional members,
        /// leaves its key out of serialized output.
        /// </summary>
        [DataMember(IsRequired = false, Name = "assistPlayerId", EmitDefaultValue = false)]
        public int? AssistPlayerId { get; }

        [DataMember(IsRequired = false, Name = "blockPlayerId", EmitDefaultValue = false)]
        public int? BlockPlayerId { get; }

        /// <summary>
        /// ReboundTime, ReboundTeamId and ReboundPlayerId are not tied together, so any one of them
        /// can be set without the others.
        /// </summary>
        [DataMember(IsRequired = false, Name = "reboundTime", EmitDefaultValue = false)]
        public ClockTime ReboundTime { get; }

        [DataMember(IsRequired = false, Name = "reboundTeamId", EmitDefaultValue = false)]
        public TeamId ReboundTeamId { get; }

        [DataMember(IsRequired = false, Name = "reboundPlayerId", EmitDefaultValue = false)]
        public int? ReboundPlayerId { get; }

        /// <summary>
        /// The argument order differs from the base: location and teamId come between clockTime and
        /// playerId, and each is routed by name, so swapping arguments of the same type compiles
        /// silently.
        /// </summary>
        public InsertFieldGoalCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            GameActionRelativePosition position,
            ClockTime clockTime,
            CourtLocationInfo location,
            TeamId teamId,
            int playerId,
            bool succeeded,
            ShotType shotType,
            bool isFastBreak,
            int? assistPlayerId,
            int? blockPlayerId,
            ClockTime reboundTime,
            TeamId reboundTeamId,
            int? reboundPlayerId)
            : base(commandId, correlationId, fixtureId, position, clockTime, playerId, succeeded, isFastBreak)
        {
            // The base constructor has already run, so the shot fields are set before these.
            Location = location;
            TeamId = teamId;
            ShotType = shotType;
            AssistPlayerId = assistPlayerId;
            BlockPlayerId = blockPlayerId;
            ReboundTime = reboundTime;
            ReboundTeamId = reboundTeamId;
            ReboundPlayerId = reboundPlayerId;
        }
    }
}
