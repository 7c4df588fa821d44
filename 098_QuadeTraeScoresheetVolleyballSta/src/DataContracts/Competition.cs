/*
 * Holds one competition's local and international names and abbreviations, plus its numeric and
 * external identifiers and its gender. Each property is bound to a camel-case JSON key by its
 * DataMember name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Competition
    {
        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionAbbrev")]
        public string CompetitionAbbrev { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "competitionAbbrevInternational")]
        public string CompetitionAbbrevInternational { get; set; }

        [DataMember(Name = "competitionId")]
        public int? CompetitionId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Nullable, so a payload without a gender key leaves this null rather than Male, the
        /// enum's first member.
        /// </summary>
        [DataMember(Name = "gender")]
        public Gender? Gender { get; set; }
    }
}
