/*
 * V2 form of a team's descriptive data: names, nicknames and codes in local and international
 * forms, country fields, website, an exhibition flag, a logo and an Id object.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public sealed class TeamDetails
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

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
        /// Nullable here, so an omitted isExhibition stays null instead of false.
        /// </summary>
        [DataMember(Name = "isExhibition")]
        public bool? IsExhibition { get; set; }

        /// <summary>
        /// Read through ImageConverter; an array value leaves Logo null.
        /// </summary>
        [DataMember(Name = "logo")]
        public Image Logo { get; set; }

        /// <summary>
        /// Starts as a new Id, so it is non-null after normal construction even when the JSON has
        /// no id member.
        /// </summary>
        [DataMember(Name = "id")]
        public Id Id { get; set; } = new Id();
    }
}
