using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.LiveStream.Models;

/// <summary>
/// Represents the state of a LiveStream connection which is used to notify client side about LiveStream connection status changes.
/// </summary>
[DataContract]
public class LiveStreamConnectionState
{
    /// <summary>
    /// Gets or sets the LiveStream connection status.
    /// </summary>
    [DataMember(Name = "status")]
    public LiveStreamStatus Status { get; set; }

    /// <summary>
    /// Gets or sets message, if any exists.
    /// </summary>
    [DataMember(Name = "message")]
    public string Message { get; set; }
}
