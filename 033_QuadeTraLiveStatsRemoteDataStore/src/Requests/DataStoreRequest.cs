/*
 * Non-sealed base record holding the application key, so derived request records can extend it.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

[DataContract]
public record DataStoreRequest
{
	[DataMember(Name = "applicationKey")]
	[JsonPropertyName("applicationKey")]
	public string? ApplicationKey { get; set; }
}
