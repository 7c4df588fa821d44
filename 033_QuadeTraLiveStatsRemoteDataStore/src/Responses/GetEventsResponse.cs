/*
 * Returns a list of EventDto items; the list is nullable, so a missing events field deserializes
 * to null rather than an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

[DataContract]
public sealed record GetEventsResponse
{
	[DataMember(Name = "events")]
	[JsonPropertyName("events")]
	public List<EventDto>? Events { get; set; }
}
