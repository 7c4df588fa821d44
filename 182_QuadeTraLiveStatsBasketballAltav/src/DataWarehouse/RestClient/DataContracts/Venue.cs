using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    /// <summary>
    /// Venue record with official and international names, location and capacity.
    /// </summary>
    [DataContract]
    public class Venue
    {
        /// <summary>
        /// Name of venue used for official scheduling.
        /// </summary>
        [DataMember(Name = "venueName")]
        public string VenueName { get; set; }

        /// <summary>
        /// Commonly used 3 letter abbreviation of the venue used for official scheduling.
        /// </summary>
        [DataMember(Name = "venueCode")]
        public string VenueCode { get; set; }

        /// <summary>
        /// Commonly used venue nickname used for official scheduling.
        /// </summary>
        [DataMember(Name = "venueNickname")]
        public string VenueNickname { get; set; }

        /// <summary>
        /// Unique identifier of the venue.
        /// </summary>
        [DataMember(Name = "venueId")]
        public int VenueId { get; set; }

        /// <summary>
        /// Name of venue in an internationally-common format.
        /// </summary>
        [DataMember(Name = "venueNameInternational")]
        public string VenueNameInternational { get; set; }

        /// <summary>
        /// Commonly used 3 letter abbreviation of the venue in an internationally-common format.
        /// </summary>
        [DataMember(Name = "venueCodeInternational")]
        public string VenueCodeInternational { get; set; }

        /// <summary>
        /// Commonly used venue's name in an internationally-common format.
        /// </summary>
        [DataMember(Name = "venueNicknameInternational")]
        public string VenueNicknameInternational { get; set; }

        /// <summary>
        /// External system identifier of the venue record.
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Venue's country code. If GridServer 2 API is used, the codes might be presented in one of three different formats over time:
        ///1) ISO 2363 2-character alphabetic codes
        ///2) IOC 3-character alphabetic codes
        ///3) The GridServer veteran format (for a limited period of time), which consisted of 2 characters for leagues associated with ALTAVEL and the IOC, and 3-characters otherwise
        ///4) The fully conformant ISO 2363 2-character codes (ultimate format for all GridServer 2 to be consistent with other codes)
        /// </summary>
        /// <remarks>
        /// WARNING! Deprecated
        /// </remarks>
        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Venue's country code in IOC format. If GridServer 2 API is used, the codes might be presented in one of three different formats over time:
        ///1) ISO 2363 2-character alphabetic codes
        ///2) IOC 3-character alphabetic codes
        ///3) The GridServer veteran format (for a limited period of time), which consisted of 2 characters for leagues associated with ALTAVEL and the IOC, and 3-characters otherwise
        ///4) The fully conformant ISO 2363 2-character codes (ultimate format for all GridServer 2 to be consistent with other codes)
        /// </summary>
        [DataMember(Name = "countryCodeIOC")]
        public string CountryCodeIoc { get; set; }

        /// <summary>
        /// Venue's country
        /// </summary>
        /// <remarks>
        /// WARNING! Deprecated
        /// </remarks>
        [DataMember(Name = "country")]
        public string Country { get; set; }

        /// <summary>
        /// venue's suburb.
        /// </summary>
        [DataMember(Name = "suburb")]
        public string Suburb { get; set; }

        /// <summary>
        /// Latitude, expressed in decimal degrees format, of the venue's exact location.
        /// </summary>
        [DataMember(Name = "latitude")]
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude, expressed in decimal degrees format, of the venue's exact location.
        /// </summary>
        [DataMember(Name = "longitude")]
        public double Longitude { get; set; }

        /// <summary>
        /// Name of surface at venue.
        /// </summary>
        [DataMember(Name = "surfaceName")]
        public string SurfaceName { get; set; }

        /// <summary>
        /// Maximum capacity at venue.
        /// </summary>
        [DataMember(Name = "seatingCapacity")]
        public int SeatingCapacity { get; set; }

        /// <summary>
        /// The timezone associated with the venue.
        /// </summary>
        [DataMember(Name = "timezone")]
        public string Timezone { get; set; }

        /// <summary>
        /// General description of venue's location.
        /// </summary>
        [DataMember(Name = "locationName")]
        public string LocationName { get; set; }
    }
}
