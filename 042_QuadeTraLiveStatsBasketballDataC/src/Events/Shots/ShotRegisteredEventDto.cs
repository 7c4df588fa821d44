/*
 * Abstract base for registered shots that holds time, team, result and two scoring flags. It has
 * no player or fast-break member, so FreeThrowRegisteredEventDto adds both itself, while
 * FieldGoalRegisteredEventDto adds only a location.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public abstract class ShotRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "succeeded")]
        public bool Succeeded { get; set; }

        [DataMember(Name = "secondChancePoints")]
        public bool SecondChancePoints { get; set; }

        [DataMember(Name = "pointsFromTurnover")]
        public bool PointsFromTurnover { get; set; }

        /// <summary>
        /// Leaves GameTime unset; the guard applies only in the other constructor.
        /// </summary>
        protected ShotRegisteredEventDto()
        {
        }

        protected ShotRegisteredEventDto(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            TeamIdDto teamId,
            bool succeeded,
            bool secondChancePoints,
            bool pointsFromTurnover) : 
            base(fixtureId, gameActionId)
        {
            // Passes gameTime to Guard.ArgumentNotNull before any property is assigned; teamId and
            // the flags are not checked.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            GameTime = gameTime;
            TeamId = teamId;
            Succeeded = succeeded;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
        }
    }
}
