using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Models;

/// <summary>
/// Connection state of the remote storage
/// </summary>
[DataContract]
public sealed class RemoteStoreConnectionState
{
    /// <summary>
    /// Gets or sets the current status of the remote data store connection.
    /// </summary>
    [DataMember(Name = "status")]
    public ConnectionStatus Status { get; set; }

    /// <summary>
    /// Gets or sets the type of error associated with the current state of the remote data store connection, if applicable.
    /// </summary>
    [DataMember(Name = "errorType")]
    public ErrorType? ErrorType { get; set; }

    /// <summary>
    /// Gets or sets the error message providing further context about the error encountered during the remote data store connection state, if applicable.
    /// </summary>
    [DataMember(Name = "errorMessage")]
    public string? ErrorMessage { get; set; }
}
