using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;

/// <summary>
/// The request payload for finalizing a game.
/// </summary>
[DataContract]
public sealed record FinalizeGameRequest : LockedFixtureRequest
{
    /// <summary>
    /// The expected count of events in the fixture queue when the request was made.
    /// </summary>
    [DataMember(Name = "eventCount")]
    [JsonPropertyName("eventCount")]
    public int EventCount { get; set; }
}
