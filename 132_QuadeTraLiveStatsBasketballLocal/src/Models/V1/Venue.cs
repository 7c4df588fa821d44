/*
 * Venue details: names and codes in local and international forms, location, surface, capacity and
 * time zone. Only DataMember-marked properties are bound, each under its camel-case key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Venue
{
    [DataMember(Name="venueName")]
    public string VenueName { get; set; }

    [DataMember(Name="venueCode")]
    public string VenueCode { get; set; }

    [DataMember(Name="venueNickname")]
    public string VenueNickname { get; set; }

    /// <summary>
    /// Not nullable here, unlike ScheduleMatch.VenueId, so a missing id reads as zero.
    /// </summary>
    [DataMember(Name="venueId")]
    public int VenueId { get; set; }

    [DataMember(Name="venueNameInternational")]
    public string VenueNameInternational { get; set; }

    [DataMember(Name="venueCodeInternational")]
    public string VenueCodeInternational { get; set; }

    [DataMember(Name="venueNicknameInternational")]
    public string VenueNicknameInternational { get; set; }

    [DataMember(Name="externalId")]
    public string ExternalId { get; set; }

    [DataMember(Name="countryCode")]
    public string CountryCode { get; set; }

    /// <summary>
    /// The key ends in upper-case IOC, unlike the property name.
    /// </summary>
    [DataMember(Name="countryCodeIOC")]
    public string CountryCodeIoc { get; set; }

    [DataMember(Name="country")]
    public string Country { get; set; }

    [DataMember(Name="suburb")]
    public string Suburb { get; set; }

    /// <summary>
    /// Coordinates are doubles that read as zero when absent, which cannot be told apart from a
    /// real zero position.
    /// </summary>
    [DataMember(Name="latitude")]
    public double Latitude { get; set; }
    
    [DataMember(Name="longitude")]
    public double Longitude { get; set; }

    [DataMember(Name="surfaceName")]
    public string SurfaceName { get; set; }

    [DataMember(Name="seatingCapacity")]
    public int SeatingCapacity { get; set; }
    
    /// <summary>
    /// Time zone is kept as a string and never resolved here.
    /// </summary>
    [DataMember(Name="timezone")]
    public string Timezone { get; set; }

    [DataMember(Name="locationName")]
    public string LocationName { get; set; }
}
