/*
 * Describes the league a match belongs to: local and international names and abbreviations, ids,
 * country fields, an enum geographic region and a logo, all bound to fixed JSON keys.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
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
        /// Non-nullable; an absent leagueId reads as 0.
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
        /// Nullable and read through EnumSerializer, so an omitted region stays null.
        /// </summary>
        [DataMember(Name = "geographicRegion")]
        [JsonConverter(typeof(EnumSerializer))]
        public GeographicRegion? GeographicRegion { get; set; }

        /// <summary>
        /// Read through ImageConverter; an array here yields null.
        /// </summary>
        [DataMember(Name = "logo")]
        public Image Logo { get; set; }
    }
}
