/*
 * Feed sources, serialized as the EnumMember strings "liveStats" and "isd".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

[DataContract]
public enum FeedSource
{
    [EnumMember(Value = "liveStats")]
    LiveStats,

    [EnumMember(Value = "isd")]
    Isd,
}
