/*
 * Describes one competition as read from JSON: its local and international names and
 * abbreviations, an id, an external id, a twitter value, and an optional standard, gender, year
 * and age group.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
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
        /// Nullable, so a missing or null JSON value stays null instead of becoming the enum's zero
        /// value; Gender, Year and AgeGroup behave the same way.
        /// </summary>
        [DataMember(Name = "standard")]
        public CompetitionStandard? Standard { get; set; }

        /// <summary>
        /// Not nullable, so an absent key leaves 0.
        /// </summary>
        [DataMember(Name = "competitionId")]
        public int CompetitionId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "twitter")]
        public string Twitter { get; set; }

        [DataMember(Name = "gender")]
        public CompetitionGender? Gender { get; set; }

        [DataMember(Name = "year")]
        public int? Year { get; set; }

        [DataMember(Name = "ageGroup")]
        public AgeGroup? AgeGroup { get; set; }
    }
}
