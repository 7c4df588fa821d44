/*
 * Returns a fixture together with its archived flag and stream key; the fixture and the key are
 * nullable, while IsArchived defaults to false.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public sealed record GetFixtureResponse
{
	[DataMember(Name = "fixture")]
	[JsonPropertyName("fixture")]
	public FixtureDto? Fixture { get; set; }

	/// <summary>
	/// A plain bool, so it is always present with a value.
	/// </summary>
	[DataMember(Name = "isArchived")]
	[JsonPropertyName("isArchived")]
	public bool IsArchived { get; set; }
	
	[DataMember(Name = "streamKey")]
	[JsonPropertyName("streamKey")]
	public string? StreamKey { get; set; }
}
