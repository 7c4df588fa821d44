/*
 * Identity and presentation data for a team: names, codes and nicknames in local and international
 * forms, identifiers, country, website and logo images.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class TeamDetails
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamId")]
        public int? TeamId { get; set; }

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

        /// <summary>
        /// CountryCode and CountryCodeIoc come from separate keys; neither is derived from the
        /// other.
        /// </summary>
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
        /// IsExhibition and IsHomeCompetitor are plain bools, unlike the nullable fields elsewhere.
        /// A missing key reads as false and cannot be told apart from an explicit false.
        /// </summary>
        [DataMember(Name = "isExhibition")]
        public bool IsExhibition { get; set; }

        /// <summary>
        /// Holds the logo's image variants and is null when the key is absent.
        /// </summary>
        [DataMember(Name = "logo")]
        public ImageSet Logo { get; set; }

        [DataMember(Name = "isHomeCompetitor")]
        public bool IsHomeCompetitor { get; set; }
    }
}
