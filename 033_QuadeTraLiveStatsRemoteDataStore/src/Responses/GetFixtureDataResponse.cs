/*
 * Wraps a fixture's data as one nullable string, serialized as the data field.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public sealed record GetFixtureDataResponse
{
	[DataMember(Name = "data")]
	[JsonPropertyName("data")]
	public string? Data { get; set; }
}
