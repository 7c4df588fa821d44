/*
 * Holds a team's descriptive data under its V1 wire keys: local and international names, nicknames
 * and codes, country fields, website, an exhibition flag and a logo. Every property is a plain
 * auto-property, so nothing is derived or checked and values are kept exactly as read.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
{
    [DataContract]
    public class Details
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// Non-nullable, so an absent teamId reads as 0.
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

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string TeamCodeInternational { get; set; }

        /// <summary>
        /// Plain bool, so a missing isExhibition reads as false.
        /// </summary>
        [DataMember(Name = "isExhibition")]
        public bool IsExhibition { get; set; }

        /// <summary>
        /// Image carries its own converter, so an array sent here leaves Logo null.
        /// </summary>
        [DataMember(Name = "logo")]
        public Image Logo { get; set; }
    }
}
