/*
 * One team's entry in a scheduled match: team id, score strings, home flag, completion status,
 * result placing, draw flag, names, codes and nicknames in local and international forms, and an
 * external id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts 
{
    [DataContract]
    public class ScheduleMatchCompetitor
    {
        /// <summary>
        /// Not nullable, so an absent teamId gives 0.
        /// </summary>
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        /// <summary>
        /// Scores stay strings as sent, so no numeric parsing or arithmetic happens on read.
        /// </summary>
        [DataMember(Name = "scoreString")]
        public string ScoreString { get; set; }

        [DataMember(Name = "scoreSecondaryString")]
        public string ScoreSecondaryString { get; set; }

        /// <summary>
        /// The nullable flags, completion status and placing stay null when the JSON omits them or
        /// sends null, which keeps unknown apart from false or 0.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public bool? IsHomeCompetitor { get; set; }

        [DataMember(Name = "completionStatus")]
        public CompletionStatus? CompletionStatus { get; set; }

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
