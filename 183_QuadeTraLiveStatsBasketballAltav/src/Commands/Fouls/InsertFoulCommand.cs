/*
 * Describes a foul to insert among the existing game actions. Where it goes is given by a
 * GameActionRelativePosition handed to the base insert command. The foul's own details use the
 * same members and wire names as the foul edit command.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    [DataContract]
    public class InsertFoulCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = false, Name = "location")]
        public CourtLocationInfo Location { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int? PlayerId { get; }

        [DataMember(IsRequired = true, Name = "foulType")]
        public ActionSubtype FoulType { get; }

        [DataMember(IsRequired = true, Name = "freeThrowCount")]
        public int FreeThrowCount { get; }
        
        [DataMember(IsRequired = true, Name = "foulOnPlayerId")]
        public int? FoulOnPlayerId { get; }


        /// <summary>
        /// Unlike the edit command, this takes no action id or review flag, because the position
        /// alone places the new action. Arguments are stored as given with no checks, so a null
        /// clock time or location passes straight through to its property.
        /// </summary>
        public InsertFoulCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position, ClockTime clockTime, CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int freeThrowCount, int? foulOnPlayerId) : base(commandId, correlationId, fixtureId, position)
        {
            ClockTime = clockTime;
            TeamId = teamId;
            PlayerId = playerId;
            FoulType = foulType;
            Location = location;
            FreeThrowCount = freeThrowCount;
            FoulOnPlayerId = foulOnPlayerId;
        }
    }
}
