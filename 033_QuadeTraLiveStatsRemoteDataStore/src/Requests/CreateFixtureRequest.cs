/*
 * Request body for creating a fixture, carrying metadata and a stream key as optional strings
 * under the same names in both serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

[DataContract]
public sealed record CreateFixtureRequest : LockedFixtureRequest
{
	[DataMember(Name = "metadata")]
	[JsonPropertyName("metadata")]
	public string? Metadata { get; set; }

	[DataMember(Name = "streamKey")]
	[JsonPropertyName("streamKey")]
	public string? StreamKey { get; set; }
}
