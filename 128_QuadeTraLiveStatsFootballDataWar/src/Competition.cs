/*
 * Describes one competition read from JSON. DataContract opts the class in, and each DataMember
 * Name gives the exact JSON key. A C# property can be renamed without changing the JSON, but
 * editing a Name changes the key that is matched.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Competition
    {
        [DataMember(Name = "gsId")]
        public int? GsId { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "competitionAbbrev")]
        public string CompetitionAbbrev { get; set; }

        [DataMember(Name = "competitionNameInternational")]
        public string CompetitionNameInternational { get; set; }

        [DataMember(Name = "competitionAbbrevInternational")]
        public string CompetitionAbbrevInternational { get; set; }

        /// <summary>
        /// The enum fields are nullable, so a missing key leaves null instead of the enum's zero
        /// member, and callers can tell the two apart.
        /// </summary>
        [DataMember(Name = "standard")]
        public CompetitionStandard? Standard { get; set; }

        /// <summary>
        /// Kept separate from GsId. Each is nullable and is null when its own key is absent.
        /// </summary>
        [DataMember(Name = "competitionId")]
        public int? CompetitionId { get; set; }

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
