/*
 * Carries a team's identity as read from JSON: id and external id, names, nicknames and codes in
 * local and international forms, country data, a website and a logo image.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Details
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// Not nullable, so a missing key gives 0 and a JSON null makes the read fail.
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

        /// <summary>
        /// The JSON key is spelled countryCodeIOC while the property is CountryCodeIoc; the
        /// DataMember name fixes the wire name, so renaming the property does not change the JSON.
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

        [DataMember(Name = "logo")]
        public Image Logo { get; set; }
    }
}
