/*
 * Describes one team's side of a scheduled match: its score strings, home flag, completion
 * outcome, placing, draw flag, and names and codes in local and international forms.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class ScheduleMatchCompetitor
    {
        /// <summary>
        /// TeamId is a plain int, so it becomes 0 when the key is absent.
        /// </summary>
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        /// <summary>
        /// Scores are kept as strings, not numbers.
        /// </summary>
        [DataMember(Name = "scoreString")]
        public string ScoreString { get; set; }

        [DataMember(Name = "scoreSecondaryString")]
        public string ScoreSecondaryString { get; set; }

        /// <summary>
        /// This nullable flag stays null when the reply leaves it out, instead of reading as false.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public bool? IsHomeCompetitor { get; set; }

        /// <summary>
        /// Nullable, so an omitted completionStatus is null rather than NotComplete.
        /// </summary>
        [DataMember(Name = "completionStatus")]
        public CompletionStatus? CompletionStatus { get; set; }

        /// <summary>
        /// Null when the reply gives no placing.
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
