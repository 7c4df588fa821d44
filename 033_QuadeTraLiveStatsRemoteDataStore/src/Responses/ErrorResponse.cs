/*
 * Non-sealed error body pairing a message with an ErrorCode, extended by SequenceErrorResponse to
 * attach append details.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public record ErrorResponse
{
	[DataMember(Name = "message")]
	[JsonPropertyName("message")]
	public string? Message { get; set; }

	[DataMember(Name = "errorCode")]
	[JsonPropertyName("errorCode")]
	public ErrorCode ErrorCode { get; set; }
}
