using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;

/// <summary>
/// Represents the state of a connection which is used to notify client side about connection status changes.
/// </summary>
[DataContract]
public sealed class RemoteDataConnectionState
{
    /// <summary>
    /// Gets or sets the connection status.
    /// </summary>
    [DataMember(Name = "status", IsRequired = true)]
    public RemoteDataConnectionStatus Status { get; set; }
}
