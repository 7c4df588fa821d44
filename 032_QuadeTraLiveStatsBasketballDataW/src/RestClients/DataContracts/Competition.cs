using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Competition level metadata inside the match information.
    /// </summary>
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

        /// <summary>
        /// Unknown standard values read as null rather than failing the whole fixture.
        /// </summary>
        [DataMember(Name = "standard")]
        [JsonConverter(typeof(EnumSerializer))]
        public CompetitionStandard? Standard { get; set; }

        /// <summary>
        /// More specifically the season id if there is one. e.g. ESP16 - would be something like Spanish Football 2016 Season
        /// while ESP0 is Spanish Football without a season, which could be used for friendlies.
        /// </summary>
        [DataMember(Name = "competitionId")]
        public int CompetitionId { get; set; }

        /// <summary>
        /// The competition id, if a competition id exists a season id will also exist. 
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "twitter")]
        public string Twitter { get; set; }

        /// <summary>
        /// Nullable and read with EnumSerializer, so a gender value this build does not know
        /// becomes null.
        /// </summary>
        [DataMember(Name = "gender")]
        [JsonConverter(typeof(EnumSerializer))]
        public CompetitionGender? Gender { get; set; }

        /// <summary>
        /// Null when the service gives no year.
        /// </summary>
        [DataMember(Name = "year")]
        public int? Year { get; set; }

        /// <summary>
        /// Nullable as well, so an unrecognised age group reads as null rather than a default
        /// member.
        /// </summary>
        [DataMember(Name = "ageGroup")]
        [JsonConverter(typeof(EnumSerializer))]
        public AgeGroup? AgeGroup { get; set; }
    }
}
