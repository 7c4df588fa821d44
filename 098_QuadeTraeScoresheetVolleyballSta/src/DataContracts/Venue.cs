/*
 * Holds a venue's local and international name, code and nickname, its identifiers, its country in
 * three forms and its suburb. Each property is mapped to a JSON key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Venue
    {
        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        [DataMember(Name = "venueCode")]
        public string VenueCode { get; set; }

        [DataMember(Name = "venueNickname")]
        public string VenueNickname { get; set; }

        /// <summary>
        /// Nullable, so a payload without venueId leaves it null.
        /// </summary>
        [DataMember(Name = "venueId")]
        public int? VenueId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "venueCodeInternational")]
        public string VenueCodeInternational { get; set; }

        [DataMember(Name = "venueNicknameInternational")]
        public string VenueNicknameInternational { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Unlike League and Player, this property keeps the key's capitals as CountryCodeIOC;
        /// renaming it would not change the wire name, which DataMember fixes.
        /// </summary>
        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIOC { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "suburb")]
        public string Suburb { get; set; }
    }
}
