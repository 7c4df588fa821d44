/*
 * Describes the league a match belongs to: local and international names and abbreviations,
 * identifiers, country data and region.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class League
    {
        [DataMember(Name = "leagueName")]
        public string LeagueName { get;  set; }

        [DataMember(Name = "leagueAbbrev")]
        public string LeagueAbbrev { get; set; }

        [DataMember(Name = "leagueNameInternational")]
        public string LeagueNameInternational { get; set; }

        [DataMember(Name = "leagueAbbrevInternational")]
        public string LeagueAbbrevInternational { get; set; }

        [DataMember(Name = "leagueId")]
        public int? LeagueId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Two country codes are kept side by side, each read from its own key. The code does not
        /// convert one into the other.
        /// </summary>
        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        /// <summary>
        /// Nullable enum, so a missing region stays null rather than taking the enum's zero member.
        /// </summary>
        [DataMember(Name = "geographicRegion")]
        public GeographicRegion? GeographicRegion { get; set; }
    }
}
