/*
 * Describes the competition a match belongs to as a serialisable record: local and international
 * names and abbreviations, ids, a social handle, a year and enum-valued standard, gender and age
 * group. Each DataMember Name fixes the JSON key, so a property can be renamed freely, but
 * changing a Name string changes the key it reads and writes.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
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

        /// <summary>
        /// Nullable and read through EnumSerializer, so a missing standard stays null instead of
        /// taking the enum's first value.
        /// </summary>
        [DataMember(Name = "standard")]
        [JsonConverter(typeof(EnumSerializer))]
        public CompetitionStandard? Standard { get; set; }

        /// <summary>
        /// Non-nullable: an absent competitionId reads as 0.
        /// </summary>
        [DataMember(Name = "competitionId")]
        public int CompetitionId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "twitter")]
        public string Twitter { get; set; }

        [DataMember(Name = "gender")]
        [JsonConverter(typeof(EnumSerializer))]
        public CompetitionGender? Gender { get; set; }

        [DataMember(Name = "year")]
        public int? Year { get; set; }

        [DataMember(Name = "ageGroup")]
        [JsonConverter(typeof(EnumSerializer))]
        public AgeGroup? AgeGroup { get; set; }
    }
}
