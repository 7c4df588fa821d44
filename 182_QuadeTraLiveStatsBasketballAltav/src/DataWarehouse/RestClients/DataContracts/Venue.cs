using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
	/// <summary>
	/// Venue/city/state/country broadcast to be used in the GraphicsTickerScoreBug
	/// </summary>
	[DataContract]
	public class Venue
	{
		/// <summary>
		/// Venue Info Official name
		/// </summary>
		[DataMember(Name = "venueName")]
		public string VenueName { get; set; }

		/// <summary>
		/// Venue Info official abbreviation
		/// </summary>
		[DataMember(Name = "venueCode")]
		public string VenueCode { get; set; }

		/// <summary>
		/// Venue Info nickname
		/// </summary>
		[DataMember(Name = "venueNickname")]
		public string VenueNickname { get; set; }

		/// <summary>
		/// Venue ID
		/// </summary>
		[DataMember(Name = "venueId")]
		public int VenueId { get; set; }

		/// <summary>
		/// Venue Info internationalised name
		/// </summary>
		[DataMember(Name = "venueNameInternational")]
		public string VenueNameInternational { get; set; }

		/// <summary>
		/// Venue Info internationalised abbreviation
		/// </summary>
		[DataMember(Name = "venueCodeInternational")]
		public string VenueCodeInternational { get; set; }

		/// <summary>
		/// Venue Info internationalised nickname
		/// </summary>
		[DataMember(Name = "venueNicknameInternational")]
		public string VenueNicknameInternational { get; set; }

		/// <summary>
		/// Venue Info external agency
		/// </summary>
		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		/// <summary>
		/// Venue Info country code (ISO 3166-1)
		/// </summary>
		[DataMember(Name = "countryCode")]
		public string CountryCode { get; set; }

		/// <summary>
		/// Venue Info country code (IOC)
		/// </summary>
		[DataMember(Name = "countryCodeIOC")]
		public string CountryCodeIoc { get; set; }

		/// <summary>
		/// Venue Info country
		/// </summary>
		[DataMember(Name = "country")]
		public string Country { get; set; }

		/// <summary>
		/// Venue Info suburb
		/// </summary>
		[DataMember(Name = "suburb")]
		public string Suburb { get; set; }

		/// <summary>
		/// Venue Info latitude
		/// </summary>
		[DataMember(Name = "latitude")]
		public double Latitude { get; set; }

		/// <summary>
		/// Venue Info longitude
		/// </summary>
		[DataMember(Name = "longitude")]
		public double Longitude { get; set; }

		/// <summary>
		/// Venue Info SurfaceName
		/// </summary>
		[DataMember(Name = "surfaceName")]
		public string SurfaceName { get; set; }

		/// <summary>
		/// Venue Info SeatingCapacity
		/// </summary>
		[DataMember(Name = "seatingCapacity")]
		public int SeatingCapacity { get; set; }

		/// <summary>
		/// Venue Info time zone
		/// </summary>
		[DataMember(Name = "timezone")]
		public string Timezone { get; set; }

		/// <summary>
		/// Location/City name
		/// </summary>
		[DataMember(Name = "locationName")]
		public string LocationName { get; set; }
	}
}
