/*
 * Carries a complete replacement description of a field goal that is already recorded. The
 * AltavelCommand layer is reached through EditGameActionCommand: gameActionId and the optional
 * review flag go to that base, and the shot details are stored here. The shot fields match those
 * of InsertFieldGoalCommand, but a shot is addressed here by its id rather than by a relative
 * position. Every value is stored as given, with no guards.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class EditFieldGoalCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        public bool Succeeded { get; }

        /// <summary>
        /// This key is optional, so a payload without it leaves the flag at false in the
        /// deserialized command.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFastBreak")]
        public bool IsFastBreak { get; }

        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = true, Name = "shotType")]
        public ShotType ShotType { get; }

        /// <summary>
        /// With EmitDefaultValue false, a null assist id leaves the "assistPlayerId" key out of
        /// serialized output instead of writing null; the block and rebound members below behave
        /// the same way.
        /// </summary>
        [DataMember(IsRequired = false, Name = "assistPlayerId", EmitDefaultValue = false)]
        public int? AssistPlayerId { get; }

        [DataMember(IsRequired = false, Name = "blockPlayerId", EmitDefaultValue = false)]
        public int? BlockPlayerId { get; }

        /// <summary>
        /// ReboundTime, ReboundTeamId and ReboundPlayerId are independent members. Nothing here
        /// requires them to be set together, so a team can be given with no player or time.
        /// </summary>
        [DataMember(IsRequired = false, Name = "reboundTime", EmitDefaultValue = false)]
        public ClockTime ReboundTime { get; }

        [DataMember(IsRequired = false, Name = "reboundTeamId", EmitDefaultValue = false)]
        public TeamId ReboundTeamId { get; }

        [DataMember(IsRequired = false, Name = "reboundPlayerId", EmitDefaultValue = false)]
        public int? ReboundPlayerId { get; }

        /// <summary>
        /// gameActionId and isFlaggedForReview are the only arguments that go to the base. A null
        /// isFlaggedForReview is passed on as null.
        /// </summary>
        public EditFieldGoalCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int gameActionId,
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
            int? reboundPlayerId,
            bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            // All twelve shot values are assigned here without null or range checks.
            ClockTime = clockTime;
            PlayerId = playerId;
            Succeeded = succeeded;
            IsFastBreak = isFastBreak;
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
