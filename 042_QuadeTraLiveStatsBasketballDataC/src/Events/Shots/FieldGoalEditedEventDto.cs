/*
 * Carries the full edited state of a field goal: time, team, optional player, result, fast-break
 * flag, court location, shot type and two optional scoring flags. Unlike the inserted and
 * registered forms, it derives from GameActionEventDto directly and keeps every flag on itself.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FieldGoalEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        /// <summary>
        /// Null is a valid value here, unlike the non-nullable PlayerId on BlockEditedEventDto.
        /// </summary>
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        [DataMember(Name = "succeeded")]
        public bool Succeeded { get; set; }

        [DataMember(Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        [DataMember(Name = "shotType")]
        public ShotTypeDto ShotType { get; set; }

        /// <summary>
        /// Nullable here but plain bool on ShotInsertedEventDto and ShotRegisteredEventDto, so
        /// mapping between them needs a choice for null.
        /// </summary>
        [DataMember(Name = "secondChancePoints")]
        public bool? SecondChancePoints { get; set; }

        [DataMember(Name = "pointsFromTurnover")]
        public bool? PointsFromTurnover { get; set; }

        public FieldGoalEditedEventDto()
        {
        }

        /// <summary>
        /// Every parameter is positional with no defaults. Several adjacent bool and bool?
        /// parameters make named arguments the way to keep them in order.
        /// </summary>
        public FieldGoalEditedEventDto(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            TeamIdDto teamId,
            long? playerId,
            bool succeeded,
            bool isFastBreak,
            CourtLocationInfoDto location,
            ShotTypeDto shotType,
            bool? secondChancePoints,
            bool? pointsFromTurnover) : 
            base(fixtureId, gameActionId)
        {
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            Succeeded = succeeded;
            IsFastBreak = isFastBreak;
            Location = location;
            ShotType = shotType;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
        }
    }
}
