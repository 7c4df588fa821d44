/*
 * Describes one team's entry in a scheduled match: identifiers, score text, placing, completion
 * status and team names and codes in local and international forms. The constructor sets each
 * string to an empty string and CompletionStatus to Unspecified, leaving TeamId, IsHomeCompetitor
 * and ResultPlacing at 0 and IsDrawn at false. Clone returns a MemberwiseClone copy as a separate
 * object.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class ScheduleMessageCompetitor
    {
        /// <summary>
        /// TeamId is not assigned in the constructor, so it reads 0 until set.
        /// </summary>
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }
        
        [DataMember(Name = "scoreString")]
        public string ScoreString { get; set; }

        [DataMember(Name = "scoreSecondaryString")]
        public string ScoreSecondaryString { get; set; }

        /// <summary>
        /// Stored as an int rather than a bool, so it is written as a plain number without the
        /// BooleanJsonConverter that IsDrawn uses.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public int IsHomeCompetitor { get; set; }

        [DataMember(Name = "completionStatus")]
        public CompletionStatus CompletionStatus { get; set; }

        [DataMember(Name = "resultPlacing")]
        public int ResultPlacing { get; set; }

        [DataMember(Name = "isDrawn")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsDrawn { get; set; }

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

        public ScheduleMessageCompetitor()
        {
            ScoreString = "";
            ScoreSecondaryString = "";
            CompletionStatus = CompletionStatus.Unspecified;
            TeamName = "";
            TeamNameInternational = "";
            TeamCode = "";
            TeamCodeInternational = "";
            TeamNickname = "";
            TeamNicknameInternational = "";
            ExternalId = "";
        }

        public ScheduleMessageCompetitor Clone()
        {
            return (ScheduleMessageCompetitor) MemberwiseClone();
        }
    }
}
