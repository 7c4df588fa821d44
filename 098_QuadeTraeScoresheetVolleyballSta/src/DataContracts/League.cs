/*
 * Holds a league's local and international names and abbreviations, its numeric and external
 * identifiers, and its country in three forms, each mapped to a JSON key by its DataMember name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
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

        [DataMember(Name = "leagueId")]
        public int? LeagueId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// The key spells IOC in capitals while the property uses Ioc; serialization goes by the
        /// key, not the property name.
        /// </summary>
        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }
    }
}
