/*
 * Carries a full replacement set of details for an existing foul action. The game action id and
 * the optional review flag go to the base edit command. Clock time, court location, team,
 * committing player, foul type, free-throw count and fouled player are held here and are read-only
 * once built.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    [DataContract]
    public class EditFoulCommand : EditGameActionCommand
    {
        /// <summary>
        /// Clock time and location are the only optional members; every other member of this
        /// command is required.
        /// </summary>
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = false, Name = "location")]
        public CourtLocationInfo Location { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        /// <summary>
        /// This member is nullable yet marked required, as foulOnPlayerId is too: it must appear in
        /// the serialized data, though its value may be null.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int? PlayerId { get; }

        [DataMember(IsRequired = true, Name = "foulType")]
        public ActionSubtype FoulType { get; }

        [DataMember(IsRequired = true, Name = "freeThrowCount")]
        public int FreeThrowCount { get; }
        
        [DataMember(IsRequired = true, Name = "foulOnPlayerId")]
        public int? FoulOnPlayerId { get; }

        public EditFoulCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, ClockTime clockTime, CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int freeThrowCount, int? foulOnPlayerId, bool? isFlaggedForReview) : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            Location = location;
            TeamId = teamId;
            PlayerId = playerId;
            FoulType = foulType;
            FreeThrowCount = freeThrowCount;
            FoulOnPlayerId = foulOnPlayerId;
        }
    }
}
