/*
 * Extends ErrorResponse with the append result, so a sequencing error can carry the last valid
 * sequence number and flags.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public sealed record SequenceErrorResponse : ErrorResponse
{
	[DataMember(Name = "response")]
	[JsonPropertyName("response")]
	public AppendEventsResponse? Response { get; set; }
}
