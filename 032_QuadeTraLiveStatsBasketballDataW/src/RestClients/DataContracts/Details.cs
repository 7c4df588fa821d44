/*
 * Holds the team details block of the feed, with each JSON key mapped to a property by the
 * DataMember names. A missing "teamId" leaves TeamId at 0, and a missing "isExhibition" leaves
 * IsExhibition false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Details
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// International reference is the competitor reference registered on the international federation's system. 
        /// e.g. turkish team A has internationalReference A. 
        /// </summary>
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
        /// The JSON key is "countryCodeIOC", in capitals, while the property uses mixed case.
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

        [DataMember(Name = "isExhibition")]
        public bool IsExhibition { get; set; }

        /// <summary>
        /// The logo is read through ImageConverter, so a JSON array in this position comes back as
        /// null rather than an Image.
        /// </summary>
        [DataMember(Name = "logo")]
        public Image Logo { get; set; }
    }
}
