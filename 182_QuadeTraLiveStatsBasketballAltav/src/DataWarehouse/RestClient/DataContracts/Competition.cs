/*
 * Holds one competition's descriptive fields as received from the data warehouse; each DataMember
 * name fixes the JSON key, so renaming a property leaves the wire format unchanged.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class Competition
	{
		[DataMember(Name = "competitionName")]
		public string CompetitionName { get; set; }

		[DataMember(Name = "competitionAbbrev")]
		public string CompetitionAbbrev { get; set; }

		[DataMember(Name = "competitionNameInternational")]
		public string CompetitionNameInternational { get; set; }

		[DataMember(Name = "competitionAbbrevInternational")]
		public string CompetitionAbbrevInternational { get; set; }

		/// <summary>
		/// Nullable, so an absent or null value reads as null rather than as the enum's first
		/// member; Gender and AgeGroup follow the same rule, while the plain int CompetitionId
		/// reads as 0 when its key is missing.
		/// </summary>
		[DataMember(Name = "standard")]
		public CompetitionStandard? Standard { get; set; }

		[DataMember(Name = "competitionId")]
		public int CompetitionId { get; set; }

		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		[DataMember(Name = "twitter")]
		public string Twitter { get; set; }

		[DataMember(Name = "gender")]
		public CompetitionGender? Gender { get; set; }

		[DataMember(Name = "year")]
		public int? Year { get; set; }

		[DataMember(Name = "ageGroup")]
		public AgeGroup? AgeGroup { get; set; }
	}
}
