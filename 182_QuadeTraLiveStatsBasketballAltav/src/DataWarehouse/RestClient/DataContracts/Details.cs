/*
 * Describes one team's identity, naming, country and logo data as sent by the data warehouse;
 * fields map one to one to JSON keys and none are computed.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class Details
	{
		[DataMember(Name = "teamName")]
		public string TeamName { get; set; }

		[DataMember(Name = "teamId")]
		public int TeamId { get; set; }

		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		[DataMember(Name = "internationalReference")]
		public string InternationalReference { get; set; }

		[DataMember(Name = "teamNickname")]
		public string TeamNickname { get; set; }

		[DataMember(Name = "teamCode")]
		public string TeamCode { get; set; }

		[DataMember(Name = "country")]
		public string Country { get; set; }

		[DataMember(Name = "countryCode")]
		public string CountryCode { get; set; }

		/// <summary>
		/// The property is spelled Ioc while the key stays countryCodeIOC; the DataMember name
		/// keeps the two matched.
		/// </summary>
		[DataMember(Name = "countryCodeIOC")]
		public string CountryCodeIoc { get; set; }

		[DataMember(Name = "website")]
		public string Website { get; set; }

		[DataMember(Name = "teamNameInternational")]
		public string TeamNameInternational { get; set; }

		[DataMember(Name = "teamNicknameInternational")]
		public string TeamNicknameInternational { get; set; }

		[DataMember(Name = "teamCodeInternational")]
		public string TeamCodeInternational { get; set; }

		/// <summary>
		/// Read through ImageConverter, so a logo sent as an array instead of an object comes back
		/// as null.
		/// </summary>
		[DataMember(Name = "logo")]
		public Image Logo { get; set; }
	}
}
