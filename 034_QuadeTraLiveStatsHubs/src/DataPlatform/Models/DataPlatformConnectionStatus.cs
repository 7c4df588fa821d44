/*
 * Serializable three-state connection status; Disconnected comes first and is the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Models;

[DataContract]
public enum DataPlatformConnectionStatus
{
    [EnumMember]
    Disconnected,

    [EnumMember]
    Connecting,

    [EnumMember]
    Connected
}
