using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// League metadata for the match.
    /// </summary>
    [DataContract]
    public class League
    {
        /// <summary>
        /// Name of the league
        /// </summary>
        [DataMember(Name = "leagueName")]
        public string LeagueName { get; set; }

        /// <summary>
        /// Abbreviation for the league
        /// </summary>
        [DataMember(Name = "leagueAbbrev")]
        public string LeagueAbbrev { get; set; }

        [DataMember(Name = "leagueNameInternational")]
        public string LeagueNameInternational { get; set; }

        [DataMember(Name = "leagueAbbrevInternational")]
        public string LeagueAbbrevInternational { get; set; }

        /// <summary>
        /// Non-nullable, so a missing id reads as 0.
        /// </summary>
        [DataMember(Name = "leagueId")]
        public int LeagueId { get; set; }

        /// <summary>
        /// Held as a string, while LeagueId is the numeric id.
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// 3 letter (capitals) representation of the country
        /// </summary>
        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// 3 letter (capitals) representation of the country in IOC format
        /// </summary>
        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        /// <summary>
        /// Country name of source feed
        /// </summary>
        [DataMember(Name = "country")]
        public string Country { get; set; }

        /// <summary>
        /// Geographic region in which the country belongs
        /// </summary>
        [DataMember(Name = "geographicRegion")]
        [JsonConverter(typeof(EnumSerializer))]
        public GeographicRegion? GeographicRegion { get; set; }

        /// <summary>
        /// Null when absent or when the service sends an array in its place.
        /// </summary>
        [DataMember(Name = "logo")]
        public Image Logo { get; set; }
    }
}
