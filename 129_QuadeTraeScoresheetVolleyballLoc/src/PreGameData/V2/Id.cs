/*
 * Holds three optional identifiers for an entity; as a sealed record with init-only properties, it
 * is compared by value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public sealed record Id
	{
		[DataMember(Name = "quadeTraId")]
		public long? QuadeTraId { get; init; }

		[DataMember(Name = "statsEngineId")]
		public long? StatsEngineId { get; init; }

		[DataMember(Name = "statsEngineExternalId")]
		public string? StatsEngineExternalId { get; init; }
	}
}
