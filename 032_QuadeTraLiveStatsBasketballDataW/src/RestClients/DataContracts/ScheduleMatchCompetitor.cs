/*
 * Maps one competitor inside a scheduled match, pairing a team id with its score text, result and
 * name variants.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class ScheduleMatchCompetitor
    {
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        /// <summary>
        /// Scores are held as text exactly as the feed sends them, so they are never parsed to
        /// numbers here.
        /// </summary>
        [DataMember(Name = "scoreString")]
        public string ScoreString { get; set; }

        [DataMember(Name = "scoreSecondaryString")]
        public string ScoreSecondaryString { get; set; }

        /// <summary>
        /// A nullable bool tells a missing flag apart from false. Without a value in the feed, the
        /// property is null.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public bool? IsHomeCompetitor { get; set; }

        /// <summary>
        /// EnumSerializer returns null for an unrecognised status because the property is nullable.
        /// </summary>
        [DataMember(Name = "completionStatus")]
        [JsonConverter(typeof(EnumSerializer))]
        public CompletionStatus? CompletionStatus { get; set; }

        /// <summary>
        /// ResultPlacing, like IsDrawn, stays null when the feed gives no result.
        /// </summary>
        [DataMember(Name = "resultPlacing")]
        public int? ResultPlacing { get; set; }

        [DataMember(Name = "isDrawn")]
        public bool? IsDrawn { get; set; }

        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        [DataMember(Name = "teamCode")]
        public string TeamCode { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string TeamCodeInternational { get; set; }

        [DataMember(Name = "teamNickname")]
        public string TeamNickname { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }
    }
}
