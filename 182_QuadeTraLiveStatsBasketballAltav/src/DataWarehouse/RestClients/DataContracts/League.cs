/*
 * Describes the league a match belongs to, reached through MatchInformation.League: local and
 * international names and abbreviations, an id and external id, country data, an optional
 * geographic region and a logo.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class League
    {
        [DataMember(Name = "leagueName")]
        public string LeagueName { get; set; }

        [DataMember(Name = "leagueAbbrev")]
        public string LeagueAbbrev { get; set; }

        [DataMember(Name = "leagueNameInternational")]
        public string LeagueNameInternational { get; set; }

        [DataMember(Name = "leagueAbbrevInternational")]
        public string LeagueAbbrevInternational { get; set; }

        /// <summary>
        /// Not nullable, so a missing key gives 0.
        /// </summary>
        [DataMember(Name = "leagueId")]
        public int LeagueId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        /// <summary>
        /// Nullable, so an absent or null region stays null; because the read settings include
        /// StringEnumConverter, the region may arrive as an enum name.
        /// </summary>
        [DataMember(Name = "geographicRegion")]
        public GeographicRegion? GeographicRegion { get; set; }

        [DataMember(Name = "logo")]
        public Image Logo { get; set; }
    }
}
