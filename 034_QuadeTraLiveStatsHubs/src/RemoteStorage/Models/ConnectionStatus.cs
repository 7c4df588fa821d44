/*
 * Serializable two-state remote storage connection status, serialized by member name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Models;

[DataContract]
public enum ConnectionStatus
{
    [EnumMember]
    Connected,

    [EnumMember]
    Disconnected
}
