/*
 * Edits an existing turnover with its clock reading, location, team, turnover player, subtype and
 * steal player, plus the optional review flag inherited from EditGameActionCommand. Location is
 * the only optional member. The two player ids are nullable but required, so their keys must
 * appear even when null. Every value is read-only after construction, and none is checked for
 * null.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
    [DataContract]
    public class EditTurnoverCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = false, Name = "location")]
        public CourtLocationInfo Location { get; }
        
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }
        
        [DataMember(IsRequired = true, Name = "playerId")]
        public int? PlayerId { get; }
        
        [DataMember(IsRequired = true, Name = "turnoverType")]
        public ActionSubtype TurnoverType { get; }
        
        [DataMember(IsRequired = true, Name = "stealPlayerId")]
        public int? StealPlayerId { get; }

        /// <summary>
        /// The argument order matches InsertTurnoverCommand, except that gameActionId takes the
        /// place of position and isFlaggedForReview comes last.
        /// </summary>
        public EditTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId, 
            int gameActionId, ClockTime clockTime, CourtLocationInfo location, TeamId teamId, 
            int? playerId, ActionSubtype turnoverType, int? stealPlayerId, bool? isFlaggedForReview) 
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            Location = location;
            TeamId = teamId;
            PlayerId = playerId;
            TurnoverType = turnoverType;
            StealPlayerId = stealPlayerId;
        }
    }
}
