/*
 * Registered field goal that adds only a court location to ShotRegisteredEventDto. It has no
 * player, shot type or fast-break member; those appear on FieldGoalAllocatedToPlayerEventDto and
 * FieldGoalShotTypeAssignedEventDto.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FieldGoalRegisteredEventDto : ShotRegisteredEventDto
    {
        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        public FieldGoalRegisteredEventDto() { }

        /// <summary>
        /// gameTime passes through the base's guard before Location is set.
        /// </summary>
        public FieldGoalRegisteredEventDto(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            TeamIdDto teamId,
            bool succeeded,
            CourtLocationInfoDto location,
            bool secondChancePoints = false,
            bool pointsFromTurnover = false) : 
            base(fixtureId, gameActionId, gameTime, teamId, succeeded, secondChancePoints, pointsFromTurnover)
        {
            Location = location;
        }
    }
}
