/*
 * Describes one team in a scheduled match: its id, score strings, home flag, completion status,
 * result placing, draw flag and its local and international names, codes and nicknames.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class ScheduleMessageCompetitor
    {
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        /// <summary>
        /// Scores are strings rather than numbers, so they pass through unparsed and may hold any
        /// text the feed sends.
        /// </summary>
        [DataMember(Name = "scoreString")]
        public string ScoreString { get; set; }

        [DataMember(Name = "scoreSecondaryString")]
        public string ScoreSecondaryString { get; set; }

        /// <summary>
        /// IsHomeCompetitor and IsDrawn are non-nullable ints, so they serialize as numbers. A
        /// missing value reads as 0.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public int IsHomeCompetitor { get; set; }

        [DataMember(Name = "completionStatus")]
        public CompletionStatus CompletionStatus { get; set; }

        [DataMember(Name = "resultPlacing")]
        public int ResultPlacing { get; set; }

        [DataMember(Name = "isDrawn")]
        public int IsDrawn { get; set; }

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

        /// <summary>
        /// ExternalId is a string, so an id from another system keeps its exact text.
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }
    }
}
