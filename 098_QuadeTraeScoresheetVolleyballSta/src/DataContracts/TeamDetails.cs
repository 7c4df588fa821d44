/*
 * Holds a team's identity: its local and international name, nickname and code, its identifiers,
 * its country in three forms and two flags. The property names are shorter than their JSON keys.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class TeamDetails
    {
        [DataMember(Name = "teamName")]
        public string Name { get; set; }

        /// <summary>
        /// Non-nullable, so a missing key reads as false rather than null; the same holds for
        /// IsExhibition.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public bool IsHomeCompetitor { get; set; }

        /// <summary>
        /// Maps to teamId and is nullable, unlike the two bool flags.
        /// </summary>
        [DataMember(Name = "teamId")]
        public int? Id { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "teamNickname")]
        public string Nickname { get; set; }

        [DataMember(Name = "teamCode")]
        public string Code { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        /// <summary>
        /// The international variants mirror the local name, nickname and code under keys ending in
        /// International.
        /// </summary>
        [DataMember(Name = "teamNameInternational")]
        public string InternationalName { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string InternationalNickname { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string InternationalCode { get; set; }

        [DataMember(Name = "isExhibition")]
        public bool IsExhibition { get; set; }
    }
}
