using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;

/// <summary>
/// The data transfer object for a single event resource.
/// </summary>
[DataContract]
public sealed record EventDto
{
    /// <summary>
    /// The unique fixture id that owns the event.
    /// </summary>
    [DataMember(Name = "fixtureId")]
    [JsonPropertyName("fixtureId")]
    public string FixtureId { get; set; } = null!;

    /// <summary>
    /// The sequence ordering number (1 based).
    /// </summary>
    [DataMember(Name = "sequenceNo")]
    [JsonPropertyName("sequenceNo")]
    public int SequenceNo { get; set; }

    /// <summary>
    /// The event data.
    /// </summary>
    [DataMember(Name = "data")]
    [JsonPropertyName("data")]
    public string Data { get; set; } = null!;

    /// <summary>
    /// The data hash.
    /// </summary>
    /// <remarks>
    /// This value is initially known by the data store and is therefore set by it when the object
    /// is saved.
    /// </remarks>
    [DataMember(Name = "dataHash")]
    [JsonPropertyName("dataHash")]
    public string DataHash { get; set; } = null!;
}
