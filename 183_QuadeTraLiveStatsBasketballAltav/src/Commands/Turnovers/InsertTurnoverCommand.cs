/*
 * Inserts a turnover at a relative position with the same values that EditTurnoverCommand edits,
 * apart from the review flag. Only PlayerId has a public setter, so the turnover player can be
 * assigned after construction while the other values stay fixed.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
	[DataContract]
    public class InsertTurnoverCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        /// <summary>
        /// This member is optional in payloads, unlike the others, so a turnover can be inserted
        /// without a court location.
        /// </summary>
        [DataMember(IsRequired = false, Name = "location")]
        public CourtLocationInfo Location { get; }
        
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }
        
        [DataMember(IsRequired = true, Name = "playerId")]
        public int? PlayerId { get; set; }
        
        [DataMember(IsRequired = true, Name = "turnoverType")]
        public ActionSubtype TurnoverType { get; }
        
        /// <summary>
        /// This is nullable but required, so the key must be present even when no steal player is
        /// given.
        /// </summary>
        [DataMember(IsRequired = true, Name = "stealPlayerId")]
        public int? StealPlayerId { get; }

        public InsertTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId, 
            GameActionRelativePosition position, ClockTime clockTime, CourtLocationInfo location, TeamId teamId, int? playerId, 
            ActionSubtype turnoverType, int? stealPlayerId) 
            : base(commandId, correlationId, fixtureId, position)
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
