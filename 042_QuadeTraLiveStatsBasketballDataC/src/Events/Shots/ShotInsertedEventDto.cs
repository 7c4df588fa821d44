/*
 * Abstract base for inserted shots. It adds time, team, optional player, result and three scoring
 * flags to GameActionInsertedEventDto, which receives the id and relative position.
 * FieldGoalInsertedEventDto and FreeThrowInsertedEventDto build on it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public abstract class ShotInsertedEventDto : GameActionInsertedEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        /// <summary>
        /// Nullable, so an inserted shot may have no player; FreeThrowRegisteredEventDto and
        /// FreeThrowEditedEventDto use non-nullable player ids.
        /// </summary>
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        [DataMember(Name = "succeeded")]
        public bool Succeeded { get; set; }

        /// <summary>
        /// Plain bool here, while the edited events use bool?, so a null from an edit has no direct
        /// counterpart.
        /// </summary>
        [DataMember(Name = "secondChancePoints")]
        public bool SecondChancePoints { get; set; }

        [DataMember(Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        [DataMember(Name = "pointsFromTurnover")]
        public bool PointsFromTurnover { get; set; }

        protected ShotInsertedEventDto() { }

        /// <summary>
        /// Unlike ShotRegisteredEventDto, this constructor runs no guard on gameTime and stores it
        /// as given.
        /// </summary>
        protected ShotInsertedEventDto(
            string fixtureId,
            int gameActionId,
            GameActionRelativePositionDto position,
            GameActionTimeInfoDto gameTime,
            TeamIdDto teamId,
            long? playerId,
            bool succeeded,
            bool secondChancePoints,
            bool isFastBreak,
            bool pointsFromTurnover) : 
            base(fixtureId, gameActionId, position)
        {
            GameTime = gameTime;
            TeamId = teamId;
            Succeeded = succeeded;
            PlayerId = playerId;
            SecondChancePoints = secondChancePoints;
            IsFastBreak = isFastBreak;
            PointsFromTurnover = pointsFromTurnover;
        }
    }
}
