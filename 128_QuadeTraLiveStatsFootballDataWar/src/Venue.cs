/*
 * Data contract for the venue block of a warehouse fixture, with every value optional. Each
 * property maps to the key named in its DataMember attribute. A key absent from the payload leaves
 * the property at its default, which is null for every property here. Names, nicknames and codes
 * each come in a plain and an International form, carried as separate keys that this class never
 * links.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
    /// <summary>
    /// Venue block of the match information; all fields are optional.
    /// </summary>
    [DataContract]
    public class Venue
    {
        /// <summary>
        /// Nullable, so an absent id stays null rather than becoming 0.
        /// </summary>
        [DataMember(Name = "venueId")]
        public int? VenueId { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "venueNickname")]
        public string VenueNickname { get; set; }

        [DataMember(Name = "venueNicknameInternational")]
        public string VenueNicknameInternational { get; set; }

        [DataMember(Name = "venueCode")]
        public string VenueCode { get; set; }

        [DataMember(Name = "venueCodeInternational")]
        public string VenueCodeInternational { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIOC { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "suburb")]
        public string Suburb { get; set; }

        [DataMember(Name = "surfaceName")]
        public string SurfaceName { get; set; }
    }
}
