using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Events;

/// <summary>
/// An event for listening when new events are added to a fixture queue in the data store.
/// </summary>
[DataContract]
public sealed record FixtureEvent
{
    /// <summary>
    /// The unique identifier for the application that published the event.
    /// </summary>
    [DataMember(Name = "applicationKey")]
    [JsonPropertyName("applicationKey")]
    public string ApplicationKey { get; set; } = null!;

    /// <summary>
    /// The unique identifier for the fixture that has a new event.
    /// </summary>
    [DataMember(Name = "fixtureId")]
    [JsonPropertyName("fixtureId")]
    public string FixtureId { get; set; } = null!;
}
