/*
 * Data contract for a venue's names, codes, location, surface, capacity and time zone, mapped by
 * JSON member name. None of the members is marked required. Missing strings stay null, and missing
 * numbers stay 0, so a latitude and longitude of 0 can also mean that no coordinates were sent.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClients.DataContracts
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

		[DataMember(Name = "venueId")]
		public int VenueId { get; set; }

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

		/// <summary>
		/// The wire name "countryCodeIOC" maps to the property CountryCodeIoc.
		/// </summary>
		[DataMember(Name = "countryCodeIOC")]
		public string CountryCodeIoc { get; set; }

		[DataMember(Name = "country")]
		public string Country { get; set; }

		[DataMember(Name = "suburb")]
		public string Suburb { get; set; }

		[DataMember(Name = "latitude")]
		public double Latitude { get; set; }

		[DataMember(Name = "longitude")]
		public double Longitude { get; set; }

		[DataMember(Name = "surfaceName")]
		public string SurfaceName { get; set; }

		/// <summary>
		/// This is 0 when the JSON omits seatingCapacity.
		/// </summary>
		[DataMember(Name = "seatingCapacity")]
		public int SeatingCapacity { get; set; }

		/// <summary>
		/// This holds the time zone exactly as sent, as plain text.
		/// </summary>
		[DataMember(Name = "timezone")]
		public string Timezone { get; set; }

		[DataMember(Name = "locationName")]
		public string LocationName { get; set; }
	}
}
