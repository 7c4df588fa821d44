/*
 * Registered free throw built on ShotRegisteredEventDto, which has no player or fast-break member,
 * so this type adds PlayerId and IsFastBreak alongside the foul link, the sequence fields and the
 * set id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FreeThrowRegisteredEventDto : ShotRegisteredEventDto
    {
        [DataMember(Name = "foulId")]
        public int? FoulId { get; set; }

        [DataMember(Name = "shotSequenceNo")]
        public int ShotSequenceNo { get; set; }

        [DataMember(Name = "sequenceLength")]
        public int SequenceLength { get; set; }

        /// <summary>
        /// Non-nullable, unlike the nullable player on ShotInsertedEventDto.
        /// </summary>
        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        [DataMember(Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        [DataMember(Name = "setId")]
        public Guid SetId { get; set; }

        public FreeThrowRegisteredEventDto() { }

        /// <summary>
        /// Defaults come in the order secondChancePoints, pointsFromTurnover, isFastBreak, unlike
        /// FreeThrowInsertedEventDto, so a positional true as the twelfth argument sets
        /// pointsFromTurnover. gameTime passes through the base guard first.
        /// </summary>
        public FreeThrowRegisteredEventDto(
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
            bool secondChancePoints = false,
            bool pointsFromTurnover = false,
            bool isFastBreak = false) :
            base(fixtureId, gameActionId, gameTime, teamId, succeeded, secondChancePoints, pointsFromTurnover)
        {
            FoulId = foulId;
            ShotSequenceNo = shotSequenceNo;
            SequenceLength = sequenceLength;
            PlayerId = playerId;
            IsFastBreak = isFastBreak;
            SetId = setId;
        }
    }
}
