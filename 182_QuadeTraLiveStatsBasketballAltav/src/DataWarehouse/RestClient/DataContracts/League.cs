/*
 * Describes a league's names, identifiers, country and logo as sent by the data warehouse; nothing
 * is derived here.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class League
	{
		[DataMember(Name = "leagueName")]
		public string LeagueName { get; set; }

		[DataMember(Name = "leagueAbbrev")]
		public string LeagueAbbrev { get; set; }

		[DataMember(Name = "leagueNameInternational")]
		public string LeagueNameInternational { get; set; }

		[DataMember(Name = "leagueAbbrevInternational")]
		public string LeagueAbbrevInternational { get; set; }

		/// <summary>
		/// LeagueId is a plain int, so a missing key yields 0 rather than null.
		/// </summary>
		[DataMember(Name = "leagueId")]
		public int LeagueId { get; set; }

		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		[DataMember(Name = "countryCode")]
		public string CountryCode { get; set; }

		[DataMember(Name = "countryCodeIOC")]
		public string CountryCodeIoc { get; set; }

		[DataMember(Name = "country")]
		public string Country { get; set; }

		/// <summary>
		/// Nullable, so an absent region reads as null instead of the enum's first member.
		/// </summary>
		[DataMember(Name = "geographicRegion")]
		public GeographicRegion? GeographicRegion { get; set; }

		/// <summary>
		/// Uses ImageConverter, so an array-shaped logo arrives as null.
		/// </summary>
		[DataMember(Name = "logo")]
		public Image Logo { get; set; }
	}
}
