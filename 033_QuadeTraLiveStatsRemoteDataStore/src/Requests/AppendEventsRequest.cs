/*
 * Request body for appending a batch of events, with each property given one wire name shared by
 * DataContract and System.Text.Json serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

[DataContract]
public sealed record AppendEventsRequest : LockedFixtureRequest
{
	[DataMember(Name = "lastEventHash")]
	[JsonPropertyName("lastEventHash")]
	public string? LastEventHash { get; set; }

	/// <summary>
	/// The list is nullable, so a request can arrive with no events field at all.
	/// </summary>
	[DataMember(Name = "events")]
	[JsonPropertyName("events")]
	public List<EventDto>? Events { get; set; }
}
