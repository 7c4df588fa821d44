/*
 * Full edited state of one free throw: time, optional foul, position in its sequence, team,
 * player, result, fast-break flag, set id and two optional scoring flags. It derives from
 * GameActionEventDto and assigns every member in its own constructor, unlike the inserted and
 * registered forms, which split members with a shot base class.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FreeThrowEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        /// <summary>
        /// Null means no foul id is linked.
        /// </summary>
        [DataMember(Name = "foulId")]
        public int? FoulId { get; set; }

        /// <summary>
        /// Stored as given; nothing here checks ShotSequenceNo against SequenceLength.
        /// </summary>
        [DataMember(Name = "sequenceLength")]
        public int SequenceLength { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        /// <summary>
        /// Non-nullable here, though FreeThrowInsertedEventDto allows a null player.
        /// </summary>
        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        [DataMember(Name = "succeeded")]
        public bool Succeeded { get; set; }

        [DataMember(Name = "shotSequenceNo")]
        public int ShotSequenceNo { get; set; }

        [DataMember(Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        [DataMember(Name = "setId")]
        public Guid SetId { get; set; }

        [DataMember(Name = "secondChancePoints")]
        public bool? SecondChancePoints { get; set; }

        [DataMember(Name = "pointsFromTurnover")]
        public bool? PointsFromTurnover { get; set; }

        public FreeThrowEditedEventDto() { }

        /// <summary>
        /// sequenceLength comes before shotSequenceNo and both are int, so swapped arguments still
        /// compile. Only isFastBreak has a default; the two scoring flags must be passed, and null
        /// is allowed.
        /// </summary>
        public FreeThrowEditedEventDto(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            int? foulId,
            int sequenceLength,
            int shotSequenceNo,
            TeamIdDto teamId,
            long playerId,
            bool succeeded,
            Guid setId,
            bool? secondChancePoints,
            bool? pointsFromTurnover,
            bool isFastBreak = false) : 
            base(fixtureId, gameActionId)
        {
            GameTime = gameTime;
            FoulId = foulId;
            SequenceLength = sequenceLength;
            TeamId = teamId;
            PlayerId = playerId;
            Succeeded = succeeded;
            ShotSequenceNo = shotSequenceNo;
            IsFastBreak = isFastBreak;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
            SetId = setId;
        }
    }
}
