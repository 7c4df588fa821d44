/*
 * Inserted free throw. ShotInsertedEventDto holds time, team, optional player, result and the
 * three flags, and this type adds the foul link, the sequence fields and the set id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FreeThrowInsertedEventDto : ShotInsertedEventDto
    {
        [DataMember(Name = "foulId")]
        public int? FoulId { get; set; }

        [DataMember(Name = "shotSequenceNo")]
        public int ShotSequenceNo { get; set; }

        [DataMember(Name = "sequenceLength")]
        public int SequenceLength { get; set; }

        [DataMember(Name = "setId")]
        public Guid SetId { get; set; }

        public FreeThrowInsertedEventDto() { }

        /// <summary>
        /// After gameTime the parameters run foulId, sequenceLength and shotSequenceNo before
        /// teamId, and the base call reorders them. The trailing flags default to false in the
        /// order secondChancePoints, isFastBreak, pointsFromTurnover.
        /// </summary>
        public FreeThrowInsertedEventDto(
            string fixtureId,
            int gameActionId,
            GameActionRelativePositionDto position,
            GameActionTimeInfoDto gameTime,
            int? foulId,
            int sequenceLength,
            int shotSequenceNo,
            TeamIdDto teamId,
            long? playerId,
            bool succeeded,
            Guid setId,
            bool secondChancePoints = false,
            bool isFastBreak = false,
            bool pointsFromTurnover = false) :
            base(fixtureId, gameActionId, position, gameTime, teamId, playerId, succeeded, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
            FoulId = foulId;
            SequenceLength = sequenceLength;
            ShotSequenceNo = shotSequenceNo;
            SetId = setId;
        }
    }
}
