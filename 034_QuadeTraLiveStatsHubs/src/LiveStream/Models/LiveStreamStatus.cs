/*
 * Serializable live stream connection states; Connected is first, so it is the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.LiveStream.Models;

[DataContract]
public enum LiveStreamStatus
{
    [EnumMember]
    Connected,

    [EnumMember]
    Connecting,

    [EnumMember]
    Disconnected,

    [EnumMember]
    ConnectionFailure
}
