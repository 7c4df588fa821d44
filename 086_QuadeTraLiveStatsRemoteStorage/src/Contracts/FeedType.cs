/*
 * Feed types, each serialized as its camel-case EnumMember string. Renaming a C# member leaves the
 * serialized form unchanged, while editing a Value string changes it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

[DataContract]
public enum FeedType
{
    [EnumMember(Value = "remoteDataStore")]
    RemoteDataStore,

    [EnumMember(Value = "statsEngine")]
    StatsEngine,

    [EnumMember(Value = "remoteDataPublisher")]
    RemoteDataPublisher,

    [EnumMember(Value = "heartbeat")]
    Heartbeat,

    [EnumMember(Value = "dataPlatform")]
    DataPlatform,
}
