using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Members are set once, through an initializer or the deserializer. After that, a with-expression
/// is the only way to get a changed copy.
/// </summary>
[DataContract]
public sealed record VenueDto
{
    /// <summary>
    /// Unique identifier of the venue (stadium, arena, etc.).
    /// </summary>
    [DataMember(Name = "id"), JsonPropertyName("id")]
    public required IdDto Id
    {
        get;
        // Deserializing from JSON fails if this key is absent, because the property is required.
        // The data-contract serializer ignores the required modifier, so that path does not
        // enforce it.
        init;
    }

    /// <summary>
    /// Venue / Location full name.
    /// </summary>
    [DataMember(Name = "name"), JsonPropertyName("name")]
    public required string Name
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / location abbreviation, often used by media.
    /// </summary>
    [DataMember(Name = "nickname"), JsonPropertyName("nickname")]
    public required string Nickname
    {
        get;
        init;
    }

    /// <summary>
    /// Venue code. Also refereed to as OptaCourtID.
    /// </summary>
    [DataMember(Name = "venueCode"), JsonPropertyName("venueCode")]
    public required string VenueCode
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / Location full name in international datafeed.
    /// </summary>
    [DataMember(Name = "internationalName"), JsonPropertyName("internationalName")]
    public required string InternationalName
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / location abbreviation, often used by media in international datafeed.
    /// </summary>
    [DataMember(Name = "internationalNickname"), JsonPropertyName("internationalNickname")]
    public required string InternationalNickname
    {
        get;
        init;
    }

    /// <summary>
    /// Venue code in international datafeed. Also refereed to as OptaCourtID.
    /// </summary>
    [DataMember(Name = "internationalVenueCode"), JsonPropertyName("internationalVenueCode")]
    public required string InternationalVenueCode
    {
        get;
        init;
    }

    /// <summary>
    /// Both the team and the venue records use the same CountryDto. Changing its shape affects both
    /// contracts.
    /// </summary>
    [DataMember(Name = "country"), JsonPropertyName("country")]
    public required CountryDto Country
    {
        get;
        init;
    }

    /// <summary>
    /// Venue city full name.
    /// </summary>
    [DataMember(Name = "city"), JsonPropertyName("city")]
    public required string City
    {
        get;
        init;
    }

    /// <summary>
    /// Venue suburb full name.
    /// </summary>
    [DataMember(Name = "suburb"), JsonPropertyName("suburb")]
    public required string Suburb
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / location latitude. Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "latitude"), JsonPropertyName("latitude")]
    public required decimal? Latitude
    {
        get;
        // The decimal keeps the exact digits of the coordinate instead of rounding them through
        // binary floating point.
        init;
    }

    /// <summary>
    /// Venue / location longitude. Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "longitude"), JsonPropertyName("longitude")]
    public required decimal? Longitude
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / location timezone. Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "timezone"), JsonPropertyName("timezone")]
    public required string Timezone
    {
        get;
        init;
    }

    /// <summary>
    /// Location name of where a venue is located. Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "locationName"), JsonPropertyName("locationName")]
    public required string LocationName
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / location seating capacity. Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "seatingCapacity"), JsonPropertyName("seatingCapacity")]
    public required int? SeatingCapacity
    {
        get;
        // The key must always be present, and its value is either null or an integer.
        init;
    }

    /// <summary>
    /// Surface name of where an event was played. Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "surfaceName"), JsonPropertyName("surfaceName")]
    public required string SurfaceName
    {
        get;
        init;
    }

    /// <summary>
    /// Venue / Location name of sub locations (or indoor courts). Empty string if it's unavailable.
    /// </summary>
    [DataMember(Name = "subVenueName"), JsonPropertyName("subVenueName")]
    public required string SubVenueName
    {
        get;
        init;
    }
}
