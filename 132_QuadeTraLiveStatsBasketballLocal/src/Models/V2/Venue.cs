/*
 * Describes the venue a match is played at: names, codes and nicknames in local and international
 * forms, country, suburb, city and location name, coordinates, surface, seating capacity, time
 * zone and an Id object.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public sealed class Venue
    {
        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        [DataMember(Name = "venueCode")]
        public string VenueCode { get; set; }

        [DataMember(Name = "venueNickname")]
        public string VenueNickname { get; set; }

        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        [DataMember(Name = "venueCodeInternational")]
        public string VenueCodeInternational { get; set; }

        [DataMember(Name = "venueNicknameInternational")]
        public string VenueNicknameInternational { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "suburb")]
        public string Suburb { get; set; }

        /// <summary>
        /// Latitude and longitude are nullable decimals, so a venue without coordinates keeps null
        /// instead of 0, 0.
        /// </summary>
        [DataMember(Name = "latitude")]
        public decimal? Latitude { get; set; }

        [DataMember(Name = "longitude")]
        public decimal? Longitude { get; set; }
        
        [DataMember(Name = "surfaceName")]
        public string SurfaceName { get; set; }

        /// <summary>
        /// Nullable, so an unknown capacity stays null.
        /// </summary>
        [DataMember(Name = "seatingCapacity")]
        public int? SeatingCapacity { get; set; }

        /// <summary>
        /// A plain string that no code here applies to any time.
        /// </summary>
        [DataMember(Name = "timezone")]
        public string Timezone { get; set; }

        [DataMember(Name = "locationName")]
        public string LocationName { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        /// <summary>
        /// Starts as a new Id, so it is non-null after normal construction even when the JSON lacks
        /// id.
        /// </summary>
        [DataMember(Name = "id")]
        public Id Id { get; set; } = new Id();
    }
}
