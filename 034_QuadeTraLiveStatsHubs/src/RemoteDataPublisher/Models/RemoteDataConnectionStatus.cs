using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;

/// <summary>
/// EnumMember has no Value here, so the wire form is the member name and renaming a member changes
/// what clients receive. Underlying values follow declaration order, with Connected as 0, so
/// inserting or moving a member renumbers the later ones. Several Ably states map onto Initialized,
/// so the mapping from Ably states to members is not one to one.
/// </summary>
[DataContract]
public enum RemoteDataConnectionStatus
{
    /// <summary>
    /// The connection is active and fully functional
    /// (corresponds to the "CONNECTED" state of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// </summary>
    [EnumMember]
    Connected,

    /// <summary>
    /// Once connected for the first time,
    /// all subsequent connection attempts are shown as "CONNECTING" in the UI
    /// until the connection succeeds
    /// (corresponds to the "INITIALIZED", "DISCONNECTED", "SUSPENDED" and "FAILED" states of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// </summary>
    [EnumMember]
    Initialized,

    /// <summary>
    /// Display that live connection service is in "CONNECTING" state
    /// (corresponds to the "INITIALIZED" state of <see cref="LiveStats.Ably.IConnectionManager"/>)
    /// whenever a connection attempt is underway.
    /// </summary>
    [EnumMember]
    Connecting,

    /// <summary>
    /// Display that live connection service is in "DISCONNECTED" state,
    /// which is the case if the connection gets lost repeatedly, leading to a transition into the suspended state
    /// (corresponds to the "DISCONNECTED" states of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// If the connection is suspended for too long it transitions into a failure state.
    /// </summary>
    [EnumMember]
    Disconnected,

    /// <summary>
    /// Display that live connection service is in "SUSPENDED" state, which is the case if the connection could not
    /// be established for a longer period, but the system retries in longer intervals in case the connection can be
    /// re-established. If the connection is suspended for too long it transitions into a failure state
    /// (corresponds to the "SUSPENDED" state of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// </summary>
    [EnumMember]
    Suspended,

    /// <summary>
    /// Display that live connection service is in "CLOSING" state, which is the case when the connection is being gracefully closed
    /// (corresponds to the "CLOSING" state of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// </summary>
    [EnumMember]
    Closing,

    /// <summary>
    /// Display that live connection service is in "CLOSED" state, which is the case when the connection is being gracefully closed
    /// (corresponds to the "CLOSED" state of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// </summary>
    [EnumMember]
    Closed,

    /// <summary>
    /// Display that live connection service is in "FAILED" state, which is the case when the configuration is invalid
    /// or the connection failed repeatedly or could not be established for too long
    /// (corresponds to the "FAILED" state of <see cref="LiveStats.Ably.IConnectionManager"/>).
    /// </summary>
    [EnumMember]
    Failed,
}
