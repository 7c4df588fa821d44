/*
 * Describes the venue of a match: names, codes and nicknames, local and international, ids,
 * country data, suburb, coordinates, surface, capacity, time zone and a neutral venue flag.
 * Strings start empty and the neutral flag starts unknown. Update copies six fields from game
 * details and keeps the rest. Clone is shallow, which is enough because every field is a value
 * type, a nullable or an immutable string.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
public class MatchInformationMessageVenue
{
	[DataMember(Name = "venueName")]
	public string VenueName { get; set; }

	[DataMember(Name = "venueCode")]
	public string VenueCode { get; set; }

	[DataMember(Name = "venueNickname")]
	public string VenueNickname { get; set; }

	[DataMember(Name = "venueId")]
	public string VenueId { get; set; }

	[DataMember(Name = "venueNameInternational")]
	public string VenueNameInternational { get; set; }

	[DataMember(Name = "venueCodeInternational")]
	public string VenueCodeInternational { get; set; }

	[DataMember(Name = "venueNicknameInternational")]
	public string VenueNicknameInternational { get; set; }

	[DataMember(Name = "externalId")]
	public string ExternalId { get; set; }

	[DataMember(Name = "countryCode")]
	public string CountryCode { get; set; }

	[DataMember(Name = "countryCodeIOC")]
	public string CountryCodeIoc { get; set; }

	[DataMember(Name = "country")]
	public string Country { get; set; }

	[DataMember(Name = "suburb")]
	public string Suburb { get; set; }

	/// <summary>
	/// Latitude and longitude are decimals that stay 0 until set; Update does not write them.
	/// </summary>
	[DataMember(Name = "latitude")]
	public decimal Latitude { get; set; }

	[DataMember(Name = "longitude")]
	public decimal Longitude { get; set; }

	[DataMember(Name = "surfaceName")]
	public string SurfaceName { get; set; }

	[DataMember(Name = "seatingCapacity")]
	public int SeatingCapacity { get; set; }

	[DataMember(Name = "timezone")]
	public string Timezone { get; set; }

	/// <summary>
	/// The default of a bool? is null, so only an unknown flag is left out; unlike InConference in
	/// the match part, a false value is still written.
	/// </summary>
	[DataMember(Name = "isNeutralVenue", EmitDefaultValue = false)]
	[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
	public bool? IsNeutralVenue { get; set; }

	public MatchInformationMessageVenue()
	{
		VenueName = "";
		VenueCode = "";
		VenueNickname = "";
		VenueId = "";
		VenueNameInternational = "";
		VenueCodeInternational = "";
		VenueNicknameInternational = "";
		ExternalId = "";
		CountryCode = "";
		CountryCodeIoc = "";
		Country = "";
		Suburb = "";
		SurfaceName = "";
		Timezone = "";
		// Null means the neutral-venue status is unknown, so the key is left out until a value
		// arrives.
		IsNeutralVenue = null;
	}

	public MatchInformationMessageVenue Clone()
	{
		return (MatchInformationMessageVenue)MemberwiseClone();
	}

	/// <summary>
	/// gameDetails must not be null. Code, nickname, ids, country codes, coordinates, capacity and
	/// time zone are not touched here and keep their earlier values.
	/// </summary>
	public void Update(GeneralGameInfoDtoV2 gameDetails)
	{
		VenueName = gameDetails.Venue;
		VenueNameInternational = gameDetails.VenueNameInternational;
		Country = gameDetails.Country;
		// The source's city is stored as the suburb, and the next line stores its court as the
		// surface name.
		Suburb = gameDetails.City;
		SurfaceName = gameDetails.Court;
		// A null here sets the flag back to unknown, so the key drops out of the next serialized
		// message.
		IsNeutralVenue = gameDetails.IsNeutralVenue;
	}
}
