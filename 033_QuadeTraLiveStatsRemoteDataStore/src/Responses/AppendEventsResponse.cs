/*
 * Reports the outcome of appending events as a sequence number and two boolean flags, each a value
 * type that defaults to 0 or false.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public sealed record AppendEventsResponse
{
	/// <summary>
	/// Being a non-nullable int, it is written as 0 when never set.
	/// </summary>
	[DataMember(Name = "lastValidSequenceNo")]
	[JsonPropertyName("lastValidSequenceNo")]
	public int LastValidSequenceNo { get; set; }

	[DataMember(Name = "wrongStartSequence")]
	[JsonPropertyName("wrongStartSequence")]
	public bool WrongStartSequence { get; set; }

	[DataMember(Name = "gapInSequence")]
	[JsonPropertyName("gapInSequence")]
	public bool GapInSequence { get; set; }
}
