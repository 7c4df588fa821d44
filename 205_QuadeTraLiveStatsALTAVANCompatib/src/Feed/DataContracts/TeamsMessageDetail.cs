/*
 * Gives a team's identifying details: names, id, external and international references, several
 * code and nickname forms, country codes, country, website and a home flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class TeamsMessageDetail
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        /// <summary>
        /// TeamId is the numeric id, while ExternalId and InternationalReference are kept as
        /// strings.
        /// </summary>
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        [DataMember(Name = "teamNickname")]
        public string TeamNickname { get; set; }

        [DataMember(Name = "teamCode")]
        public string TeamCode { get; set; }
        
        [DataMember(Name = "teamCodeLong")]
        public string TeamCodeLong { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string TeamCodeInternational { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// CountryCodeIoc maps to the wire name countryCodeIOC, which keeps the upper-case
        /// spelling.
        /// </summary>
        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        /// <summary>
        /// IsHomeCompetitor is nullable here, unlike the int flag in ScheduleMessageCompetitor. An
        /// absent value therefore stays null instead of reading as 0.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public int? IsHomeCompetitor { get; set; }
    }
}
