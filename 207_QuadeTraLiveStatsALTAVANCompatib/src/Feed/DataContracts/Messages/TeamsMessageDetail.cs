/*
 * Describes a team's identity for the teams message: names, nicknames, short and long codes in
 * local and international forms, external references, colour, country and whether it is the home
 * competitor.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TeamsMessageDetail
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        /// <summary>
        /// TeamId is the only numeric identifier; ExternalId and InternationalReference are free
        /// text.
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

        /// <summary>
        /// The property name here differs from its key; the DataMember name is what binds it to
        /// "teamCodeLongInternational".
        /// </summary>
        [DataMember(Name = "teamCodeLongInternational")]
        public string TeamCodeongInternational { get; set; }

        [DataMember(Name = "teamColor")]
        public string TeamColor { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        /// <summary>
        /// IsHomeCompetitor is an int, not a bool, so callers compare it to a number rather than
        /// test it directly.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")]
        public int IsHomeCompetitor { get; set; }
    }
}
