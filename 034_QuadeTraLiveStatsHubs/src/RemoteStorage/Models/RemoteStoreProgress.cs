using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Models;

/// <summary>
/// The progress of the remote storage
/// </summary>
[DataContract]
public class RemoteStoreProgress
{
    /// <summary>
    /// Gets or sets the identifier for the fixture associated with the progress update.
    /// </summary>
    [DataMember(Name = "fixtureId")]
    public string? FixtureId { get; set; }

    /// <summary>
    /// Gets or sets the last sequence number of events that have been successfully published to the remote data store.
    /// </summary>
    [DataMember(Name = "lastPublishedEventSequenceNo")]
    public int LastPublishedEventSequenceNo { get; set; }

    /// <summary>
    /// Gets or sets the last sequence number of events that have been successfully registered within the remote data store.
    /// </summary>
    [DataMember(Name = "lastRegisteredEventSequenceNo")]
    public int LastRegisteredEventSequenceNo { get; set; }
}
