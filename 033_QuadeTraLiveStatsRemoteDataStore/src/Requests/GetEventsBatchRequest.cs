using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for getting a batch of events for a fixture or a specific subset of that fixture.
/// </summary>
[DataContract]
public sealed record GetEventsBatchRequest : FixtureRequest
{
    /// <summary>
    /// The maximum number of events to be returned in this batch.
    /// </summary>
    [DataMember(Name = "limit")]
    [JsonPropertyName("limit")]
    public short Limit { get; set; }

    /// <summary>
    /// The offset from the beginning of the fixture to start the batch from.
    /// </summary>
    [DataMember(Name = "offset")]
    [JsonPropertyName("offset")]
    public short Offset { get; set; }
}
