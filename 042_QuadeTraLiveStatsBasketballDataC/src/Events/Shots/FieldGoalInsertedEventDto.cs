/*
 * Inserted field goal. ShotInsertedEventDto supplies time, team, player, result and flags, and
 * this type adds court location and shot type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FieldGoalInsertedEventDto : ShotInsertedEventDto
    {
        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        [DataMember(Name = "shotType")]
        public ShotTypeDto ShotType { get; set; }

        public FieldGoalInsertedEventDto() { }

        /// <summary>
        /// Parameter order differs from the base: playerId comes after location here and is moved
        /// back into place in the call to ShotInsertedEventDto. The three trailing flags default to
        /// false.
        /// </summary>
        public FieldGoalInsertedEventDto(
            string fixtureId,
            int gameActionId,
            GameActionRelativePositionDto position,
            GameActionTimeInfoDto gameTime,
            TeamIdDto teamId,
            bool succeeded,
            CourtLocationInfoDto location,
            long? playerId,
            ShotTypeDto shotType,
            bool secondChancePoints = false,
            bool isFastBreak = false,
            bool pointsFromTurnover = false) : 
            base(fixtureId, gameActionId, position, gameTime, teamId, playerId, succeeded, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
            Location = location;
            ShotType = shotType;
        }
    }
}
